/*
 * Loads a native overlay library from the game folder at run time and exposes each of its exports
 * as an ordinary method. Load gets a module handle from the Windows loader, then Bind turns each
 * named export into a typed delegate kept in a field, and every public setter forwards straight to
 * its delegate. Load and Free share the module handle and the libraryLoaded flag. The setters need
 * a successful Load first, since until then their delegate fields are null and calling one throws
 * NullReferenceException.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace d3d8_proxy
{
    /// <summary>
    /// The game's overlay library, d3d8.dll in the game's folder, loaded with the Windows loader;
    /// each method calls the export of the same name.
    /// </summary>
    public class GfxOutput
    {
        #region Windows loader
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr module, string procName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr module);
        #endregion

        #region Exports
        /// <summary>
        /// None of these delegates has an UnmanagedFunctionPointer attribute, so the platform
        /// default calling convention applies to each export, which is stdcall on 32-bit Windows.
        /// </summary>
        private delegate void HwndProc(IntPtr hWnd);
        /// <summary>
        /// A StringBuilder is marshalled as a writable character buffer (ANSI by default), so the
        /// caller must give it enough Capacity for whatever the export writes into it.
        /// </summary>
        private delegate void PathProc(StringBuilder path);
        private delegate void IntProc(int val);
        /// <summary>
        /// By default a bool argument is marshalled as a 4-byte Win32 BOOL, so the export receives
        /// 0 or 1 as an int.
        /// </summary>
        private delegate void BoolProc(bool visible);
        private delegate void Int3Proc(int a, int b, int c);
        private delegate void VoidProc();

        private HwndProc setHwnd;
        private PathProc getFilePath;
        private IntProc setSpeed, setGear, setLed, setRpm;
        private BoolProc setSpeedVisible, setGearVisible, setLedVisible, setRpmVisible;
        private Int3Proc setSpeedPosSize, setGearPosSize, setLedPosSize, setRpmPosSize, setDigitsColor;
        private VoidProc resetOG;
        #endregion

        private IntPtr library = IntPtr.Zero;
        private bool libraryLoaded = false;

        public bool LibraryLoaded { get { return libraryLoaded; } }

        public void Load(string gameDir)
        {
            try
            {
                // A full path makes the loader take this exact file rather than search the usual
                // places for a d3d8.dll, such as the system folder; if it fails, the handle is
                // zero and no exception is thrown.
                library = LoadLibrary(gameDir + "\\d3d8.dll");
                if (library == IntPtr.Zero)
                {
                    Tools.Log.Error("GfxOutput: d3d8.dll not loaded from " + gameDir);
                    return;
                }

                // If any export is missing, Bind throws and the exports after it stay unbound, so
                // libraryLoaded stays false; the handle is still set, so Free still releases the
                // module.
                setHwnd = (HwndProc)Bind("SetHwnd", typeof(HwndProc));
                getFilePath = (PathProc)Bind("GetFilePath", typeof(PathProc));
                setSpeed = (IntProc)Bind("SetSpeed", typeof(IntProc));
                setGear = (IntProc)Bind("SetGear", typeof(IntProc));
                setLed = (IntProc)Bind("SetLed", typeof(IntProc));
                setRpm = (IntProc)Bind("SetRpm", typeof(IntProc));
                setSpeedVisible = (BoolProc)Bind("SetSpeedVisible", typeof(BoolProc));
                setGearVisible = (BoolProc)Bind("SetGearVisible", typeof(BoolProc));
                setLedVisible = (BoolProc)Bind("SetLedVisible", typeof(BoolProc));
                setRpmVisible = (BoolProc)Bind("SetRpmVisible", typeof(BoolProc));
                setSpeedPosSize = (Int3Proc)Bind("SetSpeedPosSize", typeof(Int3Proc));
                setGearPosSize = (Int3Proc)Bind("SetGearPosSize", typeof(Int3Proc));
                setLedPosSize = (Int3Proc)Bind("SetLedPosSize", typeof(Int3Proc));
                setRpmPosSize = (Int3Proc)Bind("SetRpmPosSize", typeof(Int3Proc));
                setDigitsColor = (Int3Proc)Bind("SetDigitsColor", typeof(Int3Proc));
                resetOG = (VoidProc)Bind("ResetOG", typeof(VoidProc));

                // This is reached only after all sixteen exports are bound.
                libraryLoaded = true;
            }
            catch (Exception e)
            {
                // A missing loader or export leaves the library unused.
                Tools.Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// GetProcAddress looks the export up by its exact, case-sensitive name, and the caller
        /// casts the returned delegate to the type it asked for.
        /// </summary>
        private Delegate Bind(string name, Type type)
        {
            IntPtr proc = GetProcAddress(library, name);
            if (proc == IntPtr.Zero)
            {
                throw new EntryPointNotFoundException("d3d8.dll: " + name);
            }

            return Marshal.GetDelegateForFunctionPointer(proc, type);
        }

        /// <summary>
        /// The flag is cleared before the handle is released, and the handle is zeroed afterwards,
        /// so a second Free does nothing and a later Load can start again.
        /// </summary>
        public void Free()
        {
            libraryLoaded = false;
            if (library != IntPtr.Zero)
            {
                FreeLibrary(library);
                library = IntPtr.Zero;
            }
        }

        /// <summary>
        /// None of these wrappers checks LibraryLoaded themselves.
        /// </summary>
        public void SetHwnd(IntPtr hWnd) { setHwnd(hWnd); }
        public void GetFilePath(StringBuilder path) { getFilePath(path); }
        public void SetSpeed(int speed) { setSpeed(speed); }
        public void SetGear(int gear) { setGear(gear); }
        public void SetLed(int led) { setLed(led); }
        public void SetRpm(int rpm) { setRpm(rpm); }
        public void SetSpeedVisible(bool visible) { setSpeedVisible(visible); }
        public void SetGearVisible(bool visible) { setGearVisible(visible); }
        public void SetLedVisible(bool visible) { setLedVisible(visible); }
        public void SetRpmVisible(bool visible) { setRpmVisible(visible); }
        public void SetSpeedPosSize(int x, int y, int size) { setSpeedPosSize(x, y, size); }
        public void SetGearPosSize(int x, int y, int size) { setGearPosSize(x, y, size); }
        public void SetLedPosSize(int x, int y, int size) { setLedPosSize(x, y, size); }
        public void SetRpmPosSize(int x, int y, int size) { setRpmPosSize(x, y, size); }
        public void SetDigitsColor(int r, int g, int b) { setDigitsColor(r, g, b); }
        public void ResetOG() { resetOG(); }
    }
}
