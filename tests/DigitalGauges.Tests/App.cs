using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DigitalGauges.Tests
{
    /// <summary>
    /// The program's window on its own UI thread, started as Program.Main starts it, with a copy of
    /// stubs/game as the game folder, a socket on the game's InSim port, and what the process
    /// prints on standard output (the overlay stand-in's lines and Tools.Log's) caught in a file.
    /// </summary>
    public class App : IDisposable
    {
        public static readonly string Root = FindRoot();
        public static readonly string ExeDir = Path.GetDirectoryName(Application.ExecutablePath);
        // the settings file as Tools.XmlConfig names it from the executable's path
        public static readonly string CfgFile = Path.ChangeExtension(Application.ExecutablePath, "cfg");
        public static readonly string PitlaneFile = Path.Combine(ExeDir, "pitlane.cfg");

        public readonly string GameDir;
        public MainForm Form;
        public UdpClient Game;
        readonly string outFile = Path.GetTempFileName();
        readonly int savedOut;
        readonly Thread ui;

        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>
        /// settings: the elements of DigitalGauges.cfg beside app_version and lfs_path (the game
        /// folder's LFS.exe), a whole file when it starts with "!", or null for no file at all;
        /// "{game}" in it stands for the game folder. prepare gets the game folder before the start.
        /// </summary>
        public App(string settings = "", Action<string> prepare = null, bool waitStart = true)
        {
            GameDir = Path.Combine(Path.GetTempPath(), "game" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(GameDir);
            foreach (string f in Directory.GetFiles(Path.Combine(Root, "stubs", "game")))
                File.Copy(f, Path.Combine(GameDir, Path.GetFileName(f)));
            if (prepare != null)
                prepare(GameDir);

            File.Delete(CfgFile);
            File.Delete(PitlaneFile);
            if (settings != null)
                File.WriteAllText(CfgFile, (settings.StartsWith("!") ? settings.Substring(1) : "<settings><app_version>1.0.0.0</app_version><lfs_path>{game}/LFS.exe</lfs_path>"
                    + settings + "</settings>").Replace("{game}", GameDir));

            Game = new UdpClient(new IPEndPoint(IPAddress.Loopback, 29999));
            Game.Client.ReceiveTimeout = 5000;

            Console.Out.Flush();
            savedOut = dup(1);
            int fd = open(outFile, 1);
            dup2(fd, 1);
            close(fd);

            ui = new Thread(() =>
            {
                Form = new MainForm();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (waitStart)
                WaitFor(() => Form != null && Form.IsHandleCreated && Get("pitlane") != null);
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public static void WaitFor(Func<bool> cond, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!cond())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// What the process printed since the window was created.
        /// </summary>
        public string Out
        {
            get
            {
                using (var r = new StreamReader(new FileStream(outFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    return r.ReadToEnd();
            }
        }

        public void WaitOut(string text)
        {
            WaitFor(() => Out.Contains(text));
        }

        public void Ui(Action a)
        {
            Form.Invoke(a);
        }

        public object Get(string field)
        {
            return Form.Invoke(new Func<object>(() => Field(field).GetValue(Form)));
        }

        public T Get<T>(string field)
        {
            return (T)Get(field);
        }

        public void Set(string field, object value)
        {
            Ui(() => Field(field).SetValue(Form, value));
        }

        static FieldInfo Field(string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        }

        public object Call(string method, params object[] args)
        {
            return Form.Invoke(new Func<object>(() => typeof(MainForm).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(Form, args)));
        }

        public string Status { get { return (string)Form.Invoke(new Func<string>(() => Get<ToolStripStatusLabel>("tsConnectState").Text)); } }

        public GaugeState State { get { return Get<GaugeState>("gaugeState"); } }

        /// <summary>
        /// The next packet of this type (and subtype) that the program sent to the game.
        /// </summary>
        public byte[] Expect(byte type, int subT = -1)
        {
            return Until(type, subT).Last();
        }

        /// <summary>
        /// The packets that the program sent to the game up to the next one of this type (and
        /// subtype), that one last.
        /// </summary>
        public List<byte[]> Until(byte type, int subT = -1)
        {
            var got = new List<byte[]>();
            while (true)
            {
                IPEndPoint from = null;
                byte[] d = Game.Receive(ref from);
                got.Add(d);
                if (d[1] == type && (subT < 0 || d[3] == subT))
                    return got;
            }
        }

        public void Click(string button)
        {
            Ui(() => Get<Button>(button).PerformClick());
        }

        /// <summary>
        /// Closes the message boxes that the window shows.
        /// </summary>
        public void CloseMessageBoxes()
        {
            Ui(() => Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList().ForEach(f => f.Close()));
        }

        public void Send(byte[] packet, int port = 30011)
        {
            Game.Send(packet, packet.Length, new IPEndPoint(IPAddress.Loopback, port));
        }

        /// <summary>
        /// Answers the program's IS_ISI with IS_VER and waits for "connected".
        /// </summary>
        public void Connect()
        {
            Expect(1);
            Send(Packets.Ver());
            Expect(3, 7);
            WaitFor(() => Status.StartsWith("connected"));
        }

        /// <summary>
        /// Connected, a local player 1 in XRT on the feed, then in game and racing: the gauges shown.
        /// </summary>
        public void Drive(int port = 30011)
        {
            Connect();
            Send(Packets.Npl(1, 0));
            Send(Packets.OutGauge("XRT", 10, 3000, 2, 0, 0), port);
            Expect(3, 7);
            Send(Packets.Sta(1, 1, 1));
            WaitFor(() => State.gearVisible);
        }

        public void Close()
        {
            if (ui.IsAlive && !Form.IsDisposed)
                Ui(() => Form.Close());
            ui.Join(5000);
        }

        public void Dispose()
        {
            Close();
            Console.Out.Flush();
            dup2(savedOut, 1);
            close(savedOut);
            Game.Close();
            File.Delete(CfgFile);
            File.Delete(PitlaneFile);
            Directory.Delete(GameDir, true);
        }
    }
}
