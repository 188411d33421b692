/*
 * Starts the main window only if no other process has this one's name; otherwise it logs and exits
 * with code 0. If the process lookup fails, it logs the error and start-up goes on.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Tools;

namespace DigitalGauges
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            try
            {
                Process[] instances = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
                // The list includes this process, so a length above one means another copy is
                // running.
                if (instances.Length > 1)
                {
                    Log.Error("Only one instance of program is allowed...");
                    Environment.Exit(0);
                }
            }
            catch (Exception e)
            {
                Log.Error(e.ToString());
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
