using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using InSim.Structs;
using InSim.Enums;
using InSim;

namespace DigitalGauges
{
    public partial class MainForm : Form
    {
        #region Static Members
        /// <summary>
        /// Used as the window title, as the name sent in the InSim init packet, and as the caption
        /// of port-conflict message boxes.
        /// </summary>
        private const string appName = "Digital Speedo";
        /// <summary>
        /// Imports the Win32 PostMessage call; StartPrograms uses it to post a minimize or maximize
        /// system command to a launched program's main window without waiting for that window to
        /// handle it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Win32 message and command values that StartPrograms posts once a launched program first
        /// becomes idle for input.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        #endregion

        #region Nested types
        /// <summary>
        /// Window-state names shown in cbWindowState, stored as the third column of each program
        /// row, saved as wnd_state and matched by the switch in StartPrograms, so a changed string
        /// no longer matches rows saved with the old one.
        /// </summary>
        struct WndState
        {
            /// <summary>
            /// Default and Fullscreen are offered only when the chosen program path is the LFS path
            /// (see ProgramPath_AddLfsOptions); Default matches no case in StartPrograms, so it
            /// leaves the window mode untouched.
            /// </summary>
            public const string Default = "Default";
            public const string Minimized = "Minimized";
            public const string Normal = "Normal";
            public const string Maximized = "Maximized";
            public const string Fullscreen = "Fullscreen";
        }
        #endregion

        #region Network
        /// <summary>
        /// The applied network settings; the Connection page controls may hold newer unsaved values
        /// until btnSave_Click copies them here. The port defaults are the same as those set in
        /// LoadDefaultSettings and in the designer.
        /// </summary>
        private string lfsPath = string.Empty;
        private string adminPass = string.Empty;
        private int isSendPort = 29999;
        private int isRecvPort = 30011;
        private int ogRecvPort = 30003;
        /// <summary>
        /// Null while stopped: created in Start and nulled in Stop, which is why each Request
        /// method checks for null before sending.
        /// </summary>
        private InSimWriter isWriter;
        private InSimReader isReader;
        /// <summary>
        /// Set whenever the link drops or the player is spectating or out of both game and replay,
        /// and cleared once isReader_StateEvent has asked for OutGauge, so that request goes out
        /// once per such period.
        /// </summary>
        private bool ogNeedRequest = true;
        #endregion

        #region Data
        /// <summary>
        /// Null until Start first runs; calls that draw check LibraryLoaded before touching the
        /// library.
        /// </summary>
        private d3d8_proxy.GfxOutput gfxOutput;
        /// <summary>
        /// Car code from the last OutGauge packet; empty means none has arrived since Stop, which
        /// makes SetSettings ask for a fresh state.
        /// </summary>
        private string currCar = string.Empty;
        /// <summary>
        /// Cached position of the viewed player's entry inside IS_MCI packets, -1 until found;
        /// isReader_MultiCarInfoEvent re-scans when it stops pointing at viewPLID.
        /// </summary>
        private int mciIndex = -1;
        /// <summary>
        /// Created in Start and loaded with the track from each state packet; answers whether a
        /// car's X, Y lies inside the pit lane.
        /// </summary>
        private LFS.Pitlane pitlane;
        /// <summary>
        /// Exists only when OutGauge arrives indirectly on its own port (ogDirect false and a port
        /// different from isRecvPort); null otherwise.
        /// </summary>
        OutGauge.OutGaugeReader ogReader;
        #endregion

        #region Gauges
        /// <summary>
        /// Colors as six lowercase hex digits rrggbb: colorLfs is read from the clock text line of
        /// cfg.txt, colorCustom is picked in the color dialog and saved as color.
        /// </summary>
        private string colorLfs = "ffffff";
        private string colorCustom = "ffffff";
        #endregion

        #region Flags
        /// <summary>
        /// True from isReader_InitialRequestEvent until the next SetConnected(false); gates the
        /// watchdog check and the closing packets sent by Stop.
        /// </summary>
        private bool lfsConnected = false;
        /// <summary>
        /// When true, every gauge is hidden while the viewed player is not the local player
        /// recorded in playerPLID.
        /// </summary>
        public bool specHide = false;
        private bool customColor = false;
        private bool startMinimized = false;
        /// <summary>
        /// Whether gauges may show at all, as last decided by isReader_StateEvent; the MCI handler
        /// returns at once while it is false.
        /// </summary>
        private bool visibleState = false;
        /// <summary>
        /// playerPLID is the last local, non-AI player id seen in a join packet; viewPLID is the
        /// player the view follows, taken from the last state packet.
        /// </summary>
        private byte playerPLID = 0;
        private byte viewPLID = 0;
        /// <summary>
        /// Delegate type used only to pass SetConnected through Invoke.
        /// </summary>
        private delegate void ConnectedEvent(bool connected);
        #endregion

        #region Settings
        /// <summary>
        /// ogDirect and ogAutoCfg take control values only in btnSave_Click (or from cfg.txt in
        /// GetLfsOutGaugeConfig); autoClose and closePrograms follow their checkboxes as soon as
        /// they change.
        /// </summary>
        private bool ogDirect = true;
        private bool ogAutoCfg = true;
        private bool autoClose = false;
        private bool closePrograms = false;
        #endregion

        #region Custom settings
        /// <summary>
        /// Maps car code strings to GaugeSettings; filled with defaults for 20 cars, then
        /// overridden or extended by saved gauges entries, and kept in step with the codes listed
        /// in lbCars.
        /// </summary>
        SortedList customSettings = new SortedList();
        /// <summary>
        /// currCarSettings drives the overlay for the car in the OutGauge stream; currWndSettings
        /// is the set shown on the Gauges page. Edit handlers push changes to the overlay only when
        /// both refer to the same settings.
        /// </summary>
        private GaugeSettings currCarSettings = new GaugeSettings();
        private GaugeSettings currWndSettings = new GaugeSettings();
        #endregion

        #region Gauge state
        /// <summary>
        /// Last visibility and last value sent to the overlay for each gauge, plus whether the car
        /// is in the pits; comparing against it keeps repeated packets from redrawing.
        /// </summary>
        GaugeState gaugeState = new GaugeState();
        #endregion

        #region OutGauge clients
        SortedList ogClients = new SortedList();
        #endregion

        #region Form part
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Answers the reader's keep-alive by sending the same IS_TINY straight back through the
        /// writer, the reply the InSim protocol expects.
        /// </summary>
        private void isReader_KeepAliveEvent(IS_TINY packet)
        {
            isWriter.Send(packet);
        }

        /// <summary>
        /// Runs when the reader sees the reply to the init packet. SetConnected and the timer
        /// change go through Invoke so they run on the thread that owns the form; then requests for
        /// player records and for state are sent, whose answers arrive as join and state events.
        /// </summary>
        private void isReader_InitialRequestEvent()
        {
            Invoke(new ConnectedEvent(SetConnected), new object[] { true });
            Invoke(new MethodInvoker(() =>
                {
                    timerConnect.Enabled = false;
                }));
            RequestPlayers();

            RequestState();
        }

        /// <summary>
        /// OutGauge packets come through the InSim reader when no separate ogReader exists, or
        /// through ogReader in indirect mode; both handlers funnel into OutGaugeEvent.
        /// </summary>
        private void isReader_OutGaugeEvent(OutGaugePack packet)
        {
            OutGaugeEvent(packet);
        }

        private void ogReader_OutGaugeEvent(OutGaugePack packet)
        {
            OutGaugeEvent(packet);
        }

        /// <summary>
        /// Uses car-position packets only to show or hide the speed gauge in pitlane-only mode as
        /// the viewed car enters or leaves the pit lane.
        /// </summary>
        private void isReader_MultiCarInfoEvent(IS_MCI packet)
        {
            if (visibleState == false)
            {
                return;
            }

            if (currCarSettings.speedVisibleType != CfgVisibleVal.PITLANE_ONLY)
            {
                return;
            }
            

            // Re-scans only when the cached index is unset, beyond this packet's car count, or
            // points at another player. Example: viewPLID 7 cached at index 2; if a packet now
            // holds PLID 4 there and 7 at index 0, the loop moves mciIndex to 0.
            if (mciIndex == -1 || mciIndex >= packet.NumC || packet.Info[mciIndex].PLID != viewPLID)
            {
                for (int i = 0; i < packet.NumC; ++i)
                {
                    if (packet.Info[i].PLID == viewPLID)
                    {
                        mciIndex = i;
                        break;
                    }
                }
            }

            // A scan that finds nothing leaves the old index in place, so these two checks catch
            // both an unset index and one that still names another player.
            if (mciIndex == -1 || mciIndex >= packet.NumC)
            {
                return;
            }

            if (packet.Info[mciIndex].PLID != viewPLID)
            {
                return;
            }

            CompCar car = packet.Info[mciIndex];
            bool inPits = pitlane.Contains(car.X, car.Y);

            // Acts only on a change of pit state, so a car sitting in the pits does not resend the
            // gauge with every packet.
            if (inPits == gaugeState.inPits)
            {
                return;
            }

            gaugeState.inPits = inPits;

            // Entering the pits places the speed gauge before showing it; leaving zeroes its value
            // so a stale speed is not shown the next time it appears.
            if (gfxOutput.LibraryLoaded)
            {
                if (inPits != gaugeState.speedVisible)
                {
                    if (inPits)
                    {
                        gfxOutput.SetSpeedPosSize(currCarSettings.speedPosSize.x,
                            currCarSettings.speedPosSize.y, currCarSettings.speedPosSize.size);
                    }
                    else
                    {
                        gaugeState.speed = 0;
                        gfxOutput.SetSpeed(0);
                    }

                    gfxOutput.SetSpeedVisible(inPits);
                    gaugeState.speedVisible = inPits;
                }
            }
        }

        /// <summary>
        /// Recomputes which gauges should be visible from a state packet and sends only the
        /// differences to the overlay, then decides whether OutGauge must be requested again.
        /// </summary>
        private void isReader_StateEvent(IS_STA packet)
        {
            // The pit lane is reloaded for the track named in every state packet, so the MCI
            // handler always tests against the current track.
            pitlane.Load(packet.Track);

            viewPLID = packet.ViewPLID;
            Tools.Log.Trace("plid {0}", viewPLID);


            // Starts true and each following test can only turn it off: neither game nor replay,
            // special view, loading, paused, no race in progress, speed, gear and LED all set to
            // NO (RPM is not part of that test), or spectating another player while specHide is
            // on.
            visibleState = true;

            if ((packet.Flags & IS_STA_Flags.ISS_GAME) == 0 &&
                (packet.Flags & IS_STA_Flags.ISS_REPLAY) == 0)
            {
                visibleState = false; // not in game
            }

            if ((packet.Flags & IS_STA_Flags.ISS_VIEW_SPECIAL) != 0)
            {
                visibleState = false;
            }

            if ((packet.Flags & IS_STA_Flags.ISS_LOADING) != 0)
            {
                visibleState = false;
            }

            if ((packet.Flags & IS_STA_Flags.ISS_PAUSED) != 0)
            {
                visibleState = false; // paused
            }

            if (packet.RaceInProg == 0)
            {
                visibleState = false; // not racing
            }

            if (currCarSettings.speedVisibleType == CfgVisibleVal.NO &&
                currCarSettings.gearVisibleType == CfgVisibleVal.NO &&
                currCarSettings.ledVisibleType == CfgVisibleVal.NO)
            {
                visibleState = false; // all hidden
            }

            // Example: with playerPLID 3 and a state packet whose ViewPLID is 8, everything hides
            // when specHide is on; with ViewPLID 3 the other tests decide.
            if (specHide == true && packet.ViewPLID != playerPLID)
            {
                visibleState = false; // spectating another player
            }

            bool speedVisible = false;

            if (visibleState == true && currCarSettings.speedVisibleType != CfgVisibleVal.NO)
            {
                speedVisible = true;

                // Pitlane-only speed stays hidden here unless the last MCI check put the car in
                // the pits; later pit changes are handled by isReader_MultiCarInfoEvent.
                if (currCarSettings.speedVisibleType == CfgVisibleVal.PITLANE_ONLY && gaugeState.inPits == false)
                {
                    speedVisible = false;
                }
            }

            bool gearVisible = false;

            // Gear, LED and RPM have no pit mode: any setting other than NO shows them whenever
            // visibleState allows.
            if (visibleState == true && currCarSettings.gearVisibleType != CfgVisibleVal.NO)
            {
                gearVisible = true;
            }

            bool ledVisible = false;

            if (visibleState == true && currCarSettings.ledVisibleType != CfgVisibleVal.NO)
            {
                ledVisible = true;
            }

            bool rpmVisible = false;

            if (visibleState == true && currCarSettings.rpmVisibleType != CfgVisibleVal.NO)
            {
                rpmVisible = true;
            }

            // For each gauge, a newly shown one gets its position and size before the visibility
            // call, and a newly hidden one is reset first (speed, LED and RPM to 0, gear to 1);
            // gaugeState then records the new visibility.
            if (gfxOutput.LibraryLoaded)
            {
                if (speedVisible != gaugeState.speedVisible)
                {
                    if (speedVisible)
                    {
                        gfxOutput.SetSpeedPosSize(currCarSettings.speedPosSize.x,
                            currCarSettings.speedPosSize.y, currCarSettings.speedPosSize.size);
                    }
                    else
                    {
                        gaugeState.speed = 0;
                        gfxOutput.SetSpeed(0);
                    }

                    gfxOutput.SetSpeedVisible(speedVisible);
                    gaugeState.speedVisible = speedVisible;
                }

                if (gearVisible != gaugeState.gearVisible)
                {
                    if (gearVisible)
                    {
                        gfxOutput.SetGearPosSize(currCarSettings.gearPosSize.x,
                            currCarSettings.gearPosSize.y, currCarSettings.gearPosSize.size);
                    }
                    else
                    {
                        gaugeState.gear = 1;
                        gfxOutput.SetGear(1);
                    }

                    gfxOutput.SetGearVisible(gearVisible);
                    gaugeState.gearVisible = gearVisible;
                }

                if (ledVisible != gaugeState.ledVisible)
                {
                    if (ledVisible)
                    {
                        gfxOutput.SetLedPosSize(currCarSettings.ledPosSize.x,
                            currCarSettings.ledPosSize.y, currCarSettings.ledPosSize.size);
                    }
                    else
                    {
                        gaugeState.led = 0;
                        gfxOutput.SetLed(0);
                    }

                    gfxOutput.SetLedVisible(ledVisible);
                    gaugeState.ledVisible = ledVisible;
                }

                if (rpmVisible != gaugeState.rpmVisible)
                {
                    if (rpmVisible)
                    {
                        gfxOutput.SetRpmPosSize(currCarSettings.rpmPosSize.x,
                            currCarSettings.rpmPosSize.y, currCarSettings.rpmPosSize.size);
                    }
                    else
                    {
                        gaugeState.rpm = 0;
                        gfxOutput.SetRpm(0);
                    }
                    
                    gfxOutput.SetRpmVisible(rpmVisible);
                    gaugeState.rpmVisible = rpmVisible;
                }
            }


            // Spectating, or being in neither game nor replay, arms a fresh OutGauge request for
            // when play resumes.
            if ((packet.Flags & IS_STA_Flags.ISS_SPECTATE) != 0 ||
                ((packet.Flags & IS_STA_Flags.ISS_GAME) == 0 && (packet.Flags & IS_STA_Flags.ISS_REPLAY) == 0))
            {
                ogNeedRequest = true;
            }

            // In direct mode, entering game or replay sends the OutGauge request with a value of 1
            // once; ogNeedRequest holds back repeats on later state packets.
            if ((ogDirect == true) &&
                ((packet.Flags & IS_STA_Flags.ISS_GAME) != 0 || (packet.Flags & IS_STA_Flags.ISS_REPLAY) != 0))
            {
                if (ogNeedRequest == true)
                {
                    RequestOutGauge(1);
                    ogNeedRequest = false;
                    Tools.Log.Trace("request OutGauge");
                }
            }            
        }

        private void isReader_PlayerJoinEvent(IS_NPL packet)
        {
            // Records the PLID of a join packet without the REMOTE or AI flag;
            // specHide compares the viewed PLID against it.
            if ((packet.PType & PTYPE.REMOTE) == 0 && (packet.PType & PTYPE.AI) == 0)
            {
                playerPLID = packet.PLID;
            }
        }

        /// <summary>
        /// Fills the window-state choices before LoadDefaultSettings selects index 1 among them
        /// (Normal), then lays the saved settings over the defaults.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Both pages are selected in turn, leaving the Connection page as the one shown.
            tcPages.SelectedTab = tabPageStartup;
            tcPages.SelectedTab = tabPageConnection;

            cbWindowState.Items.Add(WndState.Minimized);
            cbWindowState.Items.Add(WndState.Normal);
            cbWindowState.Items.Add(WndState.Maximized);

            LoadDefaultSettings();
            LoadSettings();

            if (startMinimized)
            {
                WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Hooks Application.Idle after the base load, so MainForm_Loaded runs when the message
        /// queue first goes idle after loading.
        /// </summary>
        protected override void OnLoad(EventArgs args)
        {
            base.OnLoad(args);

            Application.Idle += new EventHandler(MainForm_Loaded);
        }

        private void MainForm_Loaded(object sender, EventArgs args)
        {
            // Unsubscribes first so the handler runs a single time; a new delegate for the same
            // method and target compares equal, so this removes the one added in OnLoad.
            Application.Idle -= new EventHandler(MainForm_Loaded);

            // Writes pitlane.cfg beside the executable if absent, then selects the first car in
            // the sorted list, which fills the Gauges page through lbCars_SelectedIndexChanged;
            // with an empty list that assignment throws and is only logged.
            try
            {
                ExtractResource("pitlane.cfg", false);
                lbCars.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }

            // Programs on the Startup list are launched before Start opens the InSim link.
            StartPrograms();
            Start();
        }

        /// <summary>
        /// Stop sends its closing packets and frees the overlay before any listed programs are
        /// asked to close.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Stop();
            StopPrograms();
        }

        private void timerConnectLfs_Tick(object sender, EventArgs e)
        {
            InitLfsConnection();
        }

        /// <summary>
        /// Watchdog run every 10 seconds while connected: if no packet has arrived for more than 45
        /// seconds, the link is marked down and the init retry timer restarts. Example: last packet
        /// 50 s ago, disconnected; 30 s ago, left alone.
        /// </summary>
        private void timerIsConnected_Tick(object sender, EventArgs e)
        {
            if (lfsConnected == false)
            {
                return;
            }


            if (Math.Abs((DateTime.Now - isReader.LastPacket).TotalSeconds) > 45)
            {
                SetConnected(false);
                timerConnect.Enabled = true;
            }

        }

        /// <summary>
        /// Copies each Connection-page value into its field and notes whether any network value
        /// changed; only then are the links torn down and rebuilt. Gauge edits already live in
        /// customSettings, so the save itself runs either way.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            bool restart = false;

            // check Network

            if (((int)nbIsSendPort.Value) != isSendPort)
            {
                isSendPort = (int)nbIsSendPort.Value;
                restart = true;
            }

            if (((int)nbIsRecvPort.Value) != isRecvPort)
            {
                isRecvPort = (int)nbIsRecvPort.Value;
                restart = true;
            }

            if (((int)nbOgRecvPort.Value) != ogRecvPort)
            {
                ogRecvPort = (int)nbOgRecvPort.Value;
                restart = true;
            }

            if (adminPass.CompareTo(tbAdminPass.Text) != 0)
            {
                adminPass = tbAdminPass.Text;
                restart = true;
            }

            if (lfsPath.CompareTo(tbLfsPath.Text) != 0)
            {
                lfsPath = tbLfsPath.Text;
                restart = true;
            }


            // When leaving direct mode, the stop request (value 0) goes out over the old link
            // before Stop closes it.
            if (ogDirect != rbOgDirect.Checked)
            {
                if (ogDirect == true)
                {
                    RequestOutGauge(0);
                }

                ogDirect = rbOgDirect.Checked;
                restart = true;
            }

            if (ogAutoCfg != cbOgAutoCfg.Checked)
            {
                ogAutoCfg = cbOgAutoCfg.Checked;
                restart = true;
            }

            // The gateway list forces a restart if its size differs from the open clients or any
            // listed port has no client. Example: clients {30000}, list {30001}: equal counts, but
            // 30001 is missing, so restart.
            if (lbOgPorts.Items.Count != ogClients.Count)
            {
                restart = true;
            }
            else
            {
                foreach (int port in lbOgPorts.Items)
                {
                    if (ogClients.ContainsKey(port) == false)
                    {
                        restart = true;
                        break;
                    }
                }
            }

            // Stop then Start rebuilds every socket with the new values; ValidatePorts inside
            // Start may refuse them and leave the link down.
            if (restart == true)
            {
                Stop();
                Start();
            }

            // Disabling the button afterwards marks the form as saved.
            SaveSettings();
            EnableBtnSave(false);
        }

        // close according to LFS path
        protected override void WndProc(ref Message m)
        {
            // On window message 1530, with auto-close on and the overlay loaded, asks the library
            // for a file path through a 512-character buffer and closes the form when it equals
            // lfsPath ignoring case; every message still goes on to base.WndProc.
            if (m.Msg == 1530 && autoClose == true && gfxOutput.LibraryLoaded == true)
            {
                StringBuilder fp = new StringBuilder(512);
                gfxOutput.GetFilePath(fp);
                if (lfsPath.ToLower().CompareTo(fp.ToString().ToLower()) == 0)
                {
                    Close();
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Starts browsing in the folder of the current LFS path, or c:\ when none is set; the
        /// chosen file reaches lfsPath only on Save.
        /// </summary>
        private void btnLfsPath_Click(object sender, EventArgs e)
        {
            ofDlg.InitialDirectory = (lfsPath.Length > 0 ? Path.GetDirectoryName(lfsPath) : "c:\\");
            ofDlg.Filter = "LFS.exe|LFS.exe|Executables|*.exe";
            if (ofDlg.ShowDialog(this) == DialogResult.OK)
            {
                tbLfsPath.Text = ofDlg.FileName;
                EnableBtnSave(true);
            }
        }

        /// <summary>
        /// The Remove button is enabled only while an entry is selected
        /// (lbOgPorts_SelectedIndexChanged), so SelectedIndex is a valid position here.
        /// </summary>
        private void btnOgPortRemove_Click(object sender, EventArgs e)
        {
            lbOgPorts.Items.RemoveAt(lbOgPorts.SelectedIndex);
            EnableBtnSave(true);
        }

        /// <summary>
        /// These handlers only mark the form dirty; btnSave_Click reads the control values back
        /// later.
        /// </summary>
        private void tbAdminPass_TextChanged(object sender, EventArgs e)
        {
            EnableBtnSave(true);
        }

        private void nbIsSendPort_ValueChanged(object sender, EventArgs e)
        {
            EnableBtnSave(true);
        }

        private void nbIsRecvPort_ValueChanged(object sender, EventArgs e)
        {
            EnableBtnSave(true);
        }

        private void nbOgRecvPort_ValueChanged(object sender, EventArgs e)
        {
            EnableBtnSave(true);
        }

        /// <summary>
        /// Wired to the indirect button only; since the two radio buttons flip together, it fires
        /// on every mode change and makes the receive port editable only in indirect mode.
        /// </summary>
        private void rbOgIndirect_CheckedChanged(object sender, EventArgs e)
        {
            nbOgRecvPort.Enabled = !rbOgDirect.Checked;
            EnableBtnSave(true);
        }

        /// <summary>
        /// With auto-config on, the OutGauge mode and port come from cfg.txt at Start, so the
        /// manual group is disabled.
        /// </summary>
        private void cbOgAutoCfg_CheckedChanged(object sender, EventArgs e)
        {
            gbOutGauge.Enabled = !cbOgAutoCfg.Checked;
            EnableBtnSave(true);
        }

        /// <summary>
        /// Silently ignores a duplicate, a port equal to either applied InSim port, or the OutGauge
        /// receive port while in indirect mode. These checks use the applied fields, not unsaved
        /// control values; ValidatePorts checks again at Start. Example: with isSendPort 29999,
        /// adding 29999 does nothing.
        /// </summary>
        private void btnOgPortAdd_Click(object sender, EventArgs e)
        {
            int port = (int)nbOgNewPort.Value;
            if (lbOgPorts.Items.Contains(port) == true)
            {
                return;
            }

            if (port == isSendPort)
            {
                return;
            }

            if (port == isRecvPort)
            {
                return;
            }

            if (port == ogRecvPort && ogDirect == false)
            {
                return;
            }

            lbOgPorts.Items.Add(port);
            EnableBtnSave(true);
        }

        private void lbOgPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOgPortRemove.Enabled = (lbOgPorts.SelectedIndex >= 0);
        }

        /// <summary>
        /// Speed has three choices, so its position panel stays enabled for both Yes and Pitlane
        /// only and is disabled only for NO.
        /// </summary>
        private void cbSpeedVisible_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbSpeedVisible.SelectedIndex == CfgVisibleVal.NO)
            {
                pnlSpeedPosSize.Enabled = false;
            }
            else
            {
                pnlSpeedPosSize.Enabled = true;
            }

            // Returns when the value already matches, as happens when lbCars_SelectedIndexChanged
            // fills the combo from these same settings, so loading a car does not mark the form
            // dirty.
            if (currWndSettings.speedVisibleType == cbSpeedVisible.SelectedIndex)
            {
                return;
            }

            // A change to the active car's settings asks for a fresh state so isReader_StateEvent
            // reapplies visibility with it.
            currWndSettings.speedVisibleType = cbSpeedVisible.SelectedIndex;
            if (currWndSettings == currCarSettings)
            {
                RequestState();
            }

            EnableBtnSave(true);
        }

        /// <summary>
        /// All position and size handlers follow one pattern: skip when equal to the stored value,
        /// store the new value, and move the overlay gauge at once if these are the active car's
        /// settings and the library is loaded.
        /// </summary>
        private void nbSpeedX_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.speedPosSize.x == nbSpeedX.Value)
            {
                return;
            }

            currWndSettings.speedPosSize.x = (int)nbSpeedX.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetSpeedPosSize(currCarSettings.speedPosSize.x,
                            currCarSettings.speedPosSize.y, currCarSettings.speedPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void nbSpeedY_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.speedPosSize.y == nbSpeedY.Value)
            {
                return;
            }

            currWndSettings.speedPosSize.y = (int)nbSpeedY.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetSpeedPosSize(currCarSettings.speedPosSize.x,
                            currCarSettings.speedPosSize.y, currCarSettings.speedPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void nbSpeedSize_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.speedPosSize.size == nbSpeedSize.Value)
            {
                return;
            }

            currWndSettings.speedPosSize.size = (int)nbSpeedSize.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetSpeedPosSize(currCarSettings.speedPosSize.x,
                            currCarSettings.speedPosSize.y, currCarSettings.speedPosSize.size);
            }
            EnableBtnSave(true);
        }

        /// <summary>
        /// Gear, LED and RPM have only Yes and No, so their panels are enabled only on YES. The
        /// combo index is stored as the visibility type, so CfgVisibleVal values must equal the
        /// item positions.
        /// </summary>
        private void cbGearVisible_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbGearVisible.SelectedIndex == CfgVisibleVal.YES)
            {
                pnlGearPosSize.Enabled = true;
            }
            else
            {
                pnlGearPosSize.Enabled = false;
            }

            if (currWndSettings.gearVisibleType == cbGearVisible.SelectedIndex)
            {
                return;
            }

            currWndSettings.gearVisibleType = cbGearVisible.SelectedIndex;
            if (currWndSettings == currCarSettings)
            {
                RequestState();
            }

            EnableBtnSave(true);
        }

        private void nbGearX_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.gearPosSize.x == nbGearX.Value)
            {
                return;
            }

            currWndSettings.gearPosSize.x = (int)nbGearX.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetGearPosSize(currCarSettings.gearPosSize.x,
                            currCarSettings.gearPosSize.y, currCarSettings.gearPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void nbGearY_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.gearPosSize.y == nbGearY.Value)
            {
                return;
            }

            currWndSettings.gearPosSize.y = (int)nbGearY.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetGearPosSize(currCarSettings.gearPosSize.x,
                            currCarSettings.gearPosSize.y, currCarSettings.gearPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void nbGearSize_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.gearPosSize.size == nbGearSize.Value)
            {
                return;
            }

            currWndSettings.gearPosSize.size = (int)nbGearSize.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetGearPosSize(currCarSettings.gearPosSize.x,
                            currCarSettings.gearPosSize.y, currCarSettings.gearPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void cbLedVisible_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbLedVisible.SelectedIndex == CfgVisibleVal.YES)
            {
                pnlLedPosSize.Enabled = true;
            }
            else
            {
                pnlLedPosSize.Enabled = false;
            }

            if (currWndSettings.ledVisibleType == cbLedVisible.SelectedIndex)
            {
                return;
            }

            // Same store-then-request-state order as the speed and gear handlers; state is only
            // requested for the active car's settings.
            currWndSettings.ledVisibleType = cbLedVisible.SelectedIndex;
            if (currWndSettings == currCarSettings)
            {
                RequestState();
            }
            EnableBtnSave(true);
        }

        private void nbLedX_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.ledPosSize.x == nbLedX.Value)
            {
                return;
            }

            currWndSettings.ledPosSize.x = (int)nbLedX.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetLedPosSize(currCarSettings.ledPosSize.x,
                            currCarSettings.ledPosSize.y, currCarSettings.ledPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void nbLedY_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.ledPosSize.y == nbLedY.Value)
            {
                return;
            }

            currWndSettings.ledPosSize.y = (int)nbLedY.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetLedPosSize(currCarSettings.ledPosSize.x,
                            currCarSettings.ledPosSize.y, currCarSettings.ledPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void nbLedSize_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.ledPosSize.size == nbLedSize.Value)
            {
                return;
            }

            currWndSettings.ledPosSize.size = (int)nbLedSize.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetLedPosSize(currCarSettings.ledPosSize.x,
                            currCarSettings.ledPosSize.y, currCarSettings.ledPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void cbRpmVisible_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbRpmVisible.SelectedIndex == CfgVisibleVal.YES)
            {
                pnlRpmPosSize.Enabled = true;
            }
            else
            {
                pnlRpmPosSize.Enabled = false;
            }

            if (currWndSettings.rpmVisibleType == cbRpmVisible.SelectedIndex)
            {
                return;
            }

            currWndSettings.rpmVisibleType = cbRpmVisible.SelectedIndex;
            if (currWndSettings == currCarSettings)
            {
                RequestState();
            }
            EnableBtnSave(true);
        }

        private void nbRpmX_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.rpmPosSize.x == nbRpmX.Value)
            {
                return;
            }

            currWndSettings.rpmPosSize.x = (int)nbRpmX.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetRpmPosSize(currCarSettings.rpmPosSize.x,
                            currCarSettings.rpmPosSize.y, currCarSettings.rpmPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void nbRpmY_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.rpmPosSize.y == nbRpmY.Value)
            {
                return;
            }

            currWndSettings.rpmPosSize.y = (int)nbRpmY.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetRpmPosSize(currCarSettings.rpmPosSize.x,
                            currCarSettings.rpmPosSize.y, currCarSettings.rpmPosSize.size);
            }
            EnableBtnSave(true);
        }

        private void nbRpmSize_ValueChanged(object sender, EventArgs e)
        {
            if (currWndSettings.rpmPosSize.size == nbRpmSize.Value)
            {
                return;
            }

            currWndSettings.rpmPosSize.size = (int)nbRpmSize.Value;
            if (currWndSettings == currCarSettings && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetRpmPosSize(currCarSettings.rpmPosSize.x,
                            currCarSettings.rpmPosSize.y, currCarSettings.rpmPosSize.size);
            }
            EnableBtnSave(true);
        }

        /// <summary>
        /// Wired to the custom button only; the radio pair makes it fire both ways. Returning to
        /// LFS colors greys the preview and re-reads the clock color from cfg.txt beside lfsPath;
        /// the preview panel is repainted only for a custom color.
        /// </summary>
        private void rbColorCustom_CheckedChanged(object sender, EventArgs e)
        {
            customColor = rbColorCustom.Checked;
            btnColor.Enabled = customColor;

            if (customColor == false)
            {
                pnlColor.BackColor = Color.LightGray;
                if (lfsPath.Length > 0)
                {
                    colorLfs = GetLfsClockColor(Path.GetDirectoryName(lfsPath));
                }
            }

            string color = (customColor == true) ? colorCustom : colorLfs;
            SetDigitsColor(color, customColor);

            EnableBtnSave(true);
        }

        /// <summary>
        /// Opens the dialog on the current custom color and stores the result as hex. Example: R
        /// 255, G 128, B 0 gives ff8000.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            clrDlg.FullOpen = true;
            clrDlg.Color = ParseColor(colorCustom);
            if (clrDlg.ShowDialog() == DialogResult.OK)
            {
                Color c = clrDlg.Color;
                colorCustom = String.Format("{0:x2}{1:x2}{2:x2}", c.R, c.G, c.B);
                SetDigitsColor(colorCustom, true);

                EnableBtnSave(true);
            }
        }

        /// <summary>
        /// Asks for a fresh state so the spectating check applies at once rather than at the next
        /// state packet.
        /// </summary>
        private void cbSpecHide_CheckedChanged(object sender, EventArgs e)
        {
            specHide = cbSpecHide.Checked;
            RequestState();
            EnableBtnSave(true);
        }

        /// <summary>
        /// Makes the selected car's settings the edited set and copies them into the controls,
        /// clamping each into the control's range. Setting a control fires its handler, which
        /// returns early for an unchanged value; a clamped value differs and is written back.
        /// Example: a saved size of 120, on a control whose maximum stays at the default 100,
        /// becomes 100 and marks the form dirty.
        /// </summary>
        private void lbCars_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                currWndSettings = customSettings[lbCars.SelectedItem.ToString()] as GaugeSettings;

                cbSpeedVisible.SelectedIndex = ValidateValue(0, cbSpeedVisible.Items.Count - 1,
                    currWndSettings.speedVisibleType);
                nbSpeedX.Value = ValidateValue(nbSpeedX.Minimum, nbSpeedX.Maximum, currWndSettings.speedPosSize.x);
                nbSpeedY.Value = ValidateValue(nbSpeedY.Minimum, nbSpeedY.Maximum, currWndSettings.speedPosSize.y);
                nbSpeedSize.Value = ValidateValue(nbSpeedSize.Minimum, nbSpeedSize.Maximum, currWndSettings.speedPosSize.size);

                cbGearVisible.SelectedIndex = ValidateValue(0, cbGearVisible.Items.Count - 1,
                    currWndSettings.gearVisibleType);
                nbGearX.Value = ValidateValue(nbGearX.Minimum, nbGearX.Maximum, currWndSettings.gearPosSize.x);
                nbGearY.Value = ValidateValue(nbGearY.Minimum, nbGearY.Maximum, currWndSettings.gearPosSize.y);
                nbGearSize.Value = ValidateValue(nbGearSize.Minimum, nbGearSize.Maximum, currWndSettings.gearPosSize.size);

                cbLedVisible.SelectedIndex = ValidateValue(0, cbLedVisible.Items.Count - 1,
                    currWndSettings.ledVisibleType);
                nbLedX.Value = ValidateValue(nbLedX.Minimum, nbLedX.Maximum, currWndSettings.ledPosSize.x);
                nbLedY.Value = ValidateValue(nbLedY.Minimum, nbLedY.Maximum, currWndSettings.ledPosSize.y);
                nbLedSize.Value = ValidateValue(nbLedSize.Minimum, nbLedSize.Maximum, currWndSettings.ledPosSize.size);

                cbRpmVisible.SelectedIndex = ValidateValue(0, cbRpmVisible.Items.Count - 1,
                    currWndSettings.rpmVisibleType);
                nbRpmX.Value = ValidateValue(nbRpmX.Minimum, nbRpmX.Maximum, currWndSettings.rpmPosSize.x);
                nbRpmY.Value = ValidateValue(nbRpmY.Minimum, nbRpmY.Maximum, currWndSettings.rpmPosSize.y);
                nbRpmSize.Value = ValidateValue(nbRpmSize.Minimum, nbRpmSize.Maximum, currWndSettings.rpmPosSize.size);
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        private void cbStartMinimized_CheckedChanged(object sender, EventArgs e)
        {
            startMinimized = cbStartMinimized.Checked;
            EnableBtnSave(true);
        }

        /// <summary>
        /// Offers .bat, .cmd, .com and .exe files; a chosen file enables the editor with empty
        /// parameters and index 1 in the window-state list, then adds or removes the LFS-only
        /// states.
        /// </summary>
        private void btnProgramPath_Click(object sender, EventArgs e)
        {
            ofDlg.InitialDirectory = (lfsPath.Length > 0 ? Path.GetDirectoryName(lfsPath) : "c:\\");
            ofDlg.Filter = "Executables|*.bat;*.cmd;*.com;*.exe";
            if (ofDlg.ShowDialog(this) == DialogResult.OK)
            {
                tbProgramPath.Text = ofDlg.FileName;

                
                tbProgramParameters.Enabled = true;
                cbWindowState.Enabled = true;
                btnProgramAdd.Enabled = true;

                tbProgramParameters.Text = string.Empty;
                cbWindowState.SelectedIndex = 1;

                ProgramPath_AddLfsOptions();
            }
        }

        /// <summary>
        /// Rows are keyed by full path in Name and show only the file name. An existing path
        /// updates its row in place; a new one is appended already checked. Either way the editor
        /// is cleared and disabled afterwards.
        /// </summary>
        private void btnProgramAdd_Click(object sender, EventArgs e)
        {
            ListViewItem item = null;

            if (lvPrograms.Items.ContainsKey(tbProgramPath.Text))
            {
                ListViewItem[] items = lvPrograms.Items.Find(tbProgramPath.Text, false);
                if (items.Length == 0)
                {
                    return;
                }

                item = items[0];
                item.SubItems[1].Text = tbProgramParameters.Text;
                item.SubItems[2].Text = cbWindowState.Text;
            }
            else
            {
                item = new ListViewItem();
                item.Name = tbProgramPath.Text;
                item.Text = Path.GetFileName(tbProgramPath.Text);
                item.Checked = true;
                item.SubItems.Add(tbProgramParameters.Text);
                item.SubItems.Add(cbWindowState.Text);

                lvPrograms.Items.Add(item);
            }

            if (item == null)
            {
                return;
            }

            tbProgramPath.Text = string.Empty;
            tbProgramParameters.Text = string.Empty;
            tbProgramParameters.Enabled = false;
            cbWindowState.Enabled = false;
            cbWindowState.SelectedIndex = 1;
            btnProgramAdd.Enabled = false;

            EnableBtnSave(true);
            lvPrograms.SelectedItems.Clear();
        }

        private void lvPrograms_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            EnableBtnSave(true);
        }

        /// <summary>
        /// Selecting a row loads it into the editor. Move Up and Move Down are enabled only when a
        /// row exists above or below. LFS-only states are added before the stored state text is
        /// set, so that text can match an item in the drop-down list.
        /// </summary>
        private void lvPrograms_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvPrograms.SelectedItems.Count == 0)
            {
                btnProgramRemove.Enabled = false;
                btnProgramMoveUp.Enabled = false;
                btnProgramMoveDown.Enabled = false;
                return;
            }

            try
            {
                ListViewItem item = lvPrograms.SelectedItems[0];
                btnProgramRemove.Enabled = true;
                btnProgramMoveUp.Enabled = (item.Index > 0);
                btnProgramMoveDown.Enabled = (item.Index < lvPrograms.Items.Count - 1);

                tbProgramPath.Text = item.Name;
                tbProgramParameters.Text = item.SubItems[1].Text;
                ProgramPath_AddLfsOptions();
                cbWindowState.Text = item.SubItems[2].Text;

                tbProgramParameters.Enabled = true;
                cbWindowState.Enabled = true;
                btnProgramAdd.Enabled = true;
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Removes the selected row and resets the editor the same way btnProgramAdd_Click does.
        /// </summary>
        private void btnProgramRemove_Click(object sender, EventArgs e)
        {
            if (lvPrograms.SelectedItems.Count == 0)
            {
                return;
            }

            lvPrograms.Items.Remove(lvPrograms.SelectedItems[0]);

            tbProgramPath.Text = string.Empty;
            tbProgramParameters.Text = string.Empty;
            tbProgramParameters.Enabled = false;
            cbWindowState.Enabled = false;
            cbWindowState.SelectedIndex = 1;
            btnProgramAdd.Enabled = false;

            EnableBtnSave(true);
            lvPrograms.SelectedItems.Clear();
        }

        /// <summary>
        /// Moves the row by removing it and reinserting one place earlier; the button is disabled
        /// on the first row, so index - 1 is at least 0.
        /// </summary>
        private void btnProgramMoveUp_Click(object sender, EventArgs e)
        {
            if (lvPrograms.SelectedItems.Count == 0)
            {
                return;
            }

            try
            {
                ListViewItem item = lvPrograms.SelectedItems[0];
                int index = item.Index;
                lvPrograms.Items.Remove(item);
                lvPrograms.Items.Insert(index - 1, item);
                EnableBtnSave(true);
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Reinserts one place later; the button is disabled on the last row, so index + 1 is at
        /// most the count left after removal. Example: row 2 of 4 is removed and reinserted at 3,
        /// the end.
        /// </summary>
        private void btnProgramMoveDown_Click(object sender, EventArgs e)
        {
            if (lvPrograms.SelectedItems.Count == 0)
            {
                return;
            }

            try
            {
                ListViewItem item = lvPrograms.SelectedItems[0];
                int index = item.Index;
                lvPrograms.Items.Remove(item);
                lvPrograms.Items.Insert(index + 1, item);
                EnableBtnSave(true);
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Unlike the network options, these take effect at once; Save only writes them to the
        /// config.
        /// </summary>
        private void cbClosePrograms_CheckedChanged(object sender, EventArgs e)
        {
            closePrograms = cbClosePrograms.Checked;
            EnableBtnSave(true);
        }

        private void cbAutoClose_CheckedChanged(object sender, EventArgs e)
        {
            autoClose = cbAutoClose.Checked;
            EnableBtnSave(true);
        }
        #endregion

        #region Settings part
        /// <summary>
        /// Resets every option, control and the car list to built-in values. Assigning control
        /// values fires their change handlers and enables Save, which LoadSettings turns off again
        /// in its finally block.
        /// </summary>
        private void LoadDefaultSettings()
        {
            try
            {
                customSettings.Clear();
                lbCars.Items.Clear();

                tbLfsPath.Text = lfsPath = string.Empty;
                nbIsSendPort.Value = isSendPort = 29999;
                nbIsRecvPort.Value = isRecvPort = 30011;
                nbOgRecvPort.Value = ogRecvPort = 30003;

                tbAdminPass.Text = adminPass = string.Empty;

                cbSpecHide.Checked = specHide = false;

                customColor = false;
                rbColorLfs.Checked = true;
                rbOgDirect.Checked = ogDirect = true;
                cbOgAutoCfg.Checked = ogAutoCfg = true;
                cbAutoClose.Checked = autoClose = false;
                cbClosePrograms.Checked = closePrograms = false;
                // Index 1 is Normal, because MainForm_Load adds Minimized, Normal and Maximized
                // before calling this.
                cbWindowState.SelectedIndex = 1;

                // The 20 car codes all get the same defaults: speed, gear and LED shown at fixed
                // positions and RPM hidden. Each gets its own GaugeSettings object, so editing one
                // car leaves the others alone.
                string[] cars = new string[] { "BF1", "FBM", "FO8", "FOX", "FXO", "FXR", "FZ5", "FZR", "LX4", "LX6",
                                               "MRT", "RAC", "RB4", "UF1", "UFR", "XFG", "XFR", "XRG", "XRR", "XRT" };

                foreach (string car in cars)
                {
                    var gs = new GaugeSettings();
                    gs.speedVisibleType = CfgVisibleVal.YES;
                    gs.speedPosSize.x = 47;
                    gs.speedPosSize.y = 770;
                    gs.speedPosSize.size = 35;
                    gs.gearVisibleType = CfgVisibleVal.YES;
                    gs.gearPosSize.x = 138;
                    gs.gearPosSize.y = 767;
                    gs.gearPosSize.size = 50;
                    gs.ledVisibleType = CfgVisibleVal.YES;
                    gs.ledPosSize.x = 45;
                    gs.ledPosSize.y = 815;
                    gs.ledPosSize.size = 65;

                    gs.rpmVisibleType = CfgVisibleVal.NO;
                    gs.rpmPosSize.x = 80;
                    gs.rpmPosSize.y = 815;
                    gs.rpmPosSize.size = 30;

                    customSettings.Add(car, gs);
                    lbCars.Items.Add(car);
                }
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the XML config beside the executable over the defaults already in place. Booleans
        /// are stored as 0 or 1 and parsed through Int16, so any nonzero number reads as true. Each
        /// single read carries its own default, and an exception anywhere resets everything through
        /// LoadDefaultSettings.
        /// </summary>
        private void LoadSettings()
        {
            Tools.XmlConfig xmlCfg = new Tools.XmlConfig(Application.ExecutablePath);
            xmlCfg.Load();
            try
            {
                //
                // If version is empty we will suppose the file broken so keeping default settings
                //

                string ver = xmlCfg.ReadString("app_version", String.Empty);
                if (ver == String.Empty)
                {
                    return;
                }



                tbLfsPath.Text = lfsPath = xmlCfg.ReadString("lfs_path", String.Empty);
                nbIsSendPort.Value = isSendPort = xmlCfg.ReadInt("send_port", 29999);
                nbIsRecvPort.Value = isRecvPort = xmlCfg.ReadInt("recv_port", 30011);
                nbOgRecvPort.Value = ogRecvPort = xmlCfg.ReadInt("og_recv_port", 30003);
         
                tbAdminPass.Text = adminPass = xmlCfg.ReadString("admin_pass", String.Empty);

                cbSpecHide.Checked = specHide = Convert.ToBoolean(Int16.Parse(xmlCfg.ReadString("spec_hide", "0")));

                cbStartMinimized.Checked = startMinimized = Convert.ToBoolean(Int16.Parse(xmlCfg.ReadString("start_min", "0")));

                rbColorCustom.Checked = customColor = Convert.ToBoolean(Int16.Parse(xmlCfg.ReadString("custom_color", "0")));
                rbColorLfs.Checked = !customColor;
                colorCustom = xmlCfg.ReadString("color", "ffffff");

                rbOgDirect.Checked = ogDirect = Convert.ToBoolean(Int16.Parse(xmlCfg.ReadString("og_direct", "1")));
                rbOgIndirect.Checked = !ogDirect;
                cbOgAutoCfg.Checked = ogAutoCfg = Convert.ToBoolean(Int16.Parse(xmlCfg.ReadString("og_autocfg", "1")));

                cbAutoClose.Checked = autoClose = Convert.ToBoolean(Int16.Parse(xmlCfg.ReadString("auto_close", "0")));
                cbClosePrograms.Checked = closePrograms = Convert.ToBoolean(Int16.Parse(xmlCfg.ReadString("close_programs", "0")));

                // og_ports holds ports each followed by a semicolon, such as 30000;30001;, so the
                // empty piece after the last one is skipped.
                string ports = xmlCfg.ReadString("og_ports", string.Empty);
                string[] splitPorts = ports.Split(new char[] { ';' });
                foreach (string port in splitPorts)
                {
                    if (port.Length == 0)
                    {
                        continue;
                    }

                    lbOgPorts.Items.Add(Int32.Parse(port));
                }

                SortedList sl;
                string id = string.Empty;
                // Each pass yields one stored entry's values and its name through id until null.
                // For programs the name becomes the row's display text and path its key; rows
                // saved without wnd_state get Normal.
                while ((sl = xmlCfg.ReadMultiple("programs", ref id)) != null)
                {
                    ListViewItem item = new ListViewItem();
                    item.Name = sl["path"].ToString();
                    item.Text = id;
                    item.Checked = Convert.ToBoolean(Int16.Parse(sl["enabled"].ToString()));
                    item.SubItems.Add(sl["params"].ToString());
                    if (sl.ContainsKey("wnd_state"))
                    {
                        item.SubItems.Add(sl["wnd_state"].ToString());
                    }
                    else
                    {
                        item.SubItems.Add(WndState.Normal);
                    }

                    lvPrograms.Items.Add(item);
                }

                // A saved car replaces its default settings; an unknown code is added to both
                // customSettings and lbCars.
                while ((sl = xmlCfg.ReadMultiple("gauges", ref id)) != null)
                {
                    GaugeSettings gs = new GaugeSettings();
                    gs.speedVisibleType = Int32.Parse(sl["speed_visible"].ToString());
                    gs.speedPosSize.x = Int32.Parse(sl["speed_x"].ToString());
                    gs.speedPosSize.y = Int32.Parse(sl["speed_y"].ToString());
                    gs.speedPosSize.size = Int32.Parse(sl["speed_size"].ToString());
                    gs.gearVisibleType = Int32.Parse(sl["gear_visible"].ToString());
                    gs.gearPosSize.x = Int32.Parse(sl["gear_x"].ToString());
                    gs.gearPosSize.y = Int32.Parse(sl["gear_y"].ToString());
                    gs.gearPosSize.size = Int32.Parse(sl["gear_size"].ToString());
                    gs.ledVisibleType = Int32.Parse(sl["led_visible"].ToString());
                    gs.ledPosSize.x = Int32.Parse(sl["led_x"].ToString());
                    gs.ledPosSize.y = Int32.Parse(sl["led_y"].ToString());
                    gs.ledPosSize.size = Int32.Parse(sl["led_size"].ToString());
                    gs.rpmVisibleType = Int32.Parse(sl["rpm_visible"].ToString());
                    gs.rpmPosSize.x = Int32.Parse(sl["rpm_x"].ToString());
                    gs.rpmPosSize.y = Int32.Parse(sl["rpm_y"].ToString());
                    gs.rpmPosSize.size = Int32.Parse(sl["rpm_size"].ToString());

                    if (customSettings.ContainsKey(id) == true)
                    {
                        customSettings[id] = gs;
                    }
                    else
                    {
                        customSettings.Add(id, gs);
                        lbCars.Items.Add(id);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
                LoadDefaultSettings();
            }
            finally
            {
                // Runs on every path, so the controls' change events fired during loading never
                // leave Save enabled.
                EnableBtnSave(false);
            }
        }

        /// <summary>
        /// Writes the applied fields rather than the controls, plus app_version so LoadSettings
        /// accepts the file. Save at the end is reached only when every earlier write succeeds; any
        /// exception is logged.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                Tools.XmlConfig xmlCfg = new Tools.XmlConfig(Application.ExecutablePath);
                xmlCfg.Write("app_version", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                xmlCfg.Write("lfs_path", lfsPath);
                xmlCfg.Write("send_port", isSendPort.ToString());
                xmlCfg.Write("recv_port", isRecvPort.ToString());
                xmlCfg.Write("og_recv_port", ogRecvPort.ToString());

                xmlCfg.Write("admin_pass", adminPass);

                xmlCfg.Write("spec_hide", (Convert.ToInt16(specHide)).ToString());

                xmlCfg.Write("start_min", (Convert.ToInt16(startMinimized)).ToString());

                xmlCfg.Write("custom_color", (Convert.ToInt16(customColor)).ToString());
                xmlCfg.Write("color", colorCustom);

                xmlCfg.Write("og_direct", (Convert.ToInt16(ogDirect)).ToString());
                xmlCfg.Write("og_autocfg", (Convert.ToInt16(ogAutoCfg)).ToString());

                xmlCfg.Write("auto_close", (Convert.ToInt16(autoClose)).ToString());
                xmlCfg.Write("close_programs", (Convert.ToInt16(closePrograms)).ToString());

                string ports = string.Empty;
                foreach (int port in lbOgPorts.Items)
                {
                    // Each port gets a trailing semicolon, which LoadSettings skips as an empty
                    // piece.
                    ports += string.Format("{0};", port);
                }

                xmlCfg.Write("og_ports", ports);

                SortedList sl;
                // Each program is stored under its display text with its full path, parameters,
                // window state and checked flag, using the keys LoadSettings reads.
                foreach (ListViewItem item in lvPrograms.Items)
                {
                    sl = new SortedList();
                    sl.Add("path", item.Name);
                    sl.Add("params", item.SubItems[1].Text);
                    sl.Add("wnd_state", item.SubItems[2].Text);
                    sl.Add("enabled", (Convert.ToInt16(item.Checked)).ToString());

                    xmlCfg.WriteMultiple("programs", item.Text, sl);
                }

                // One gauges entry per car code, unchanged defaults included.
                foreach (DictionaryEntry entry in customSettings)
                {
                    xmlCfg.WriteMultiple("gauges", entry.Key.ToString(),
                        CreateGaugeCfg(entry.Value as GaugeSettings));
                }

                xmlCfg.Save();
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Flattens a GaugeSettings into the string pairs stored per car; these key names must stay
        /// in step with the reads in LoadSettings.
        /// </summary>
        private SortedList CreateGaugeCfg(GaugeSettings gs)
        {
            SortedList sl = new SortedList();
            try
            {
                sl.Add("speed_visible", gs.speedVisibleType.ToString());
                sl.Add("speed_x", gs.speedPosSize.x.ToString());
                sl.Add("speed_y", gs.speedPosSize.y.ToString());
                sl.Add("speed_size", gs.speedPosSize.size.ToString());
                sl.Add("gear_visible", gs.gearVisibleType.ToString());
                sl.Add("gear_x", gs.gearPosSize.x.ToString());
                sl.Add("gear_y", gs.gearPosSize.y.ToString());
                sl.Add("gear_size", gs.gearPosSize.size.ToString());
                sl.Add("led_visible", gs.ledVisibleType.ToString());
                sl.Add("led_x", gs.ledPosSize.x.ToString());
                sl.Add("led_y", gs.ledPosSize.y.ToString());
                sl.Add("led_size", gs.ledPosSize.size.ToString());
                sl.Add("rpm_visible", gs.rpmVisibleType.ToString());
                sl.Add("rpm_x", gs.rpmPosSize.x.ToString());
                sl.Add("rpm_y", gs.rpmPosSize.y.ToString());
                sl.Add("rpm_size", gs.rpmPosSize.size.ToString());
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }

            return sl;
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Sends the InSim init packet naming isRecvPort as the port for replies, with the admin
        /// password, appName and the MCI flag, so car-position packets arrive for the pit-lane
        /// check. Called by Start and then by timerConnect every 10 seconds until the link is up.
        /// </summary>
        private void InitLfsConnection()
        {
            ushort flag = 0;

            flag |= IS_ISI_Flags.ISF_MCI;

            IS_ISI isi = new IS_ISI((ushort)isRecvPort, adminPass, appName, flag);
            isWriter.Send(isi);
        }

        /// <summary>
        /// Records link state and starts or stops the watchdog timer. Going down re-arms the
        /// OutGauge request and calls ResetOG on a loaded overlay; the status text notes when the
        /// link is up but the overlay library did not load.
        /// </summary>
        private void SetConnected(bool val)
        {
            lfsConnected = val;
            timerIsConnected.Enabled = val;
            if (lfsConnected == false)
            {
                ogNeedRequest = true;

                if (gfxOutput.LibraryLoaded)
                {
                    gfxOutput.ResetOG();
                }
            }

            tsConnectState.Text = (val == true) ? "connected" : "not connected";
            if (val == true && gfxOutput.LibraryLoaded == false)
            {
                tsConnectState.Text += ", d3d8.dll not valid";
            }
        }

        /// <summary>
        /// Reports only the first conflict found, in this order, to the log and a message box, and
        /// returns false so Start stops before opening sockets. The OutGauge receive port counts
        /// only when set by hand in indirect mode. Example: send and receive both 29999 gives the
        /// first message whatever else clashes.
        /// </summary>
        private bool ValidatePorts()
        {
            string msg = string.Empty;

            if (isSendPort == isRecvPort)
            {
                msg = string.Format("Ports conflict: {0} - IS send port, IS recv port", isRecvPort);
            }
            else if (ogAutoCfg == false && ogDirect == false && isSendPort == ogRecvPort)
            {
                msg = string.Format("Ports conflict: {0} - IS send port, OG recv port", ogRecvPort);
            }
            else if (ogAutoCfg == false && ogDirect == false && isRecvPort == ogRecvPort)
            {
                msg = string.Format("Ports conflict: {0} - IS recv port, OG recv port", ogRecvPort);
            }
            else if (lbOgPorts.Items.Contains(isSendPort))
            {
                msg = string.Format("Ports conflict: {0} - IS send port, OG gateway send port", isSendPort);
            }
            else if (lbOgPorts.Items.Contains(isRecvPort))
            {
                msg = string.Format("Ports conflict: {0} - IS recv port, OG gateway send port", isRecvPort);
            }
            else if (lbOgPorts.Items.Contains(ogRecvPort) && ogDirect == false)
            {
                msg = string.Format("Ports conflict: {0} - OG recv port, OG gateway send port", ogRecvPort);
            }
            else
            {
                return true;
            }

            Tools.Log.Error(msg);
            MessageBox.Show(msg, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// The three request helpers do nothing while no writer exists or it reports no connection,
        /// so handlers may call them before Start or after Stop.
        /// </summary>
        private void RequestState()
        {
            if (isWriter == null || isWriter.Connected == false)
            {
                return;
            }

            IS_TINY isTiny = new IS_TINY(1, TINY.TINY_SST);
            isWriter.Send(isTiny);
        }

        /// <summary>
        /// Sends SMALL_SSG carrying the given value: 1 from the state handler to start OutGauge, 0
        /// from Save and Stop to stop it.
        /// </summary>
        private void RequestOutGauge(uint delay)
        {
            if (isWriter == null || isWriter.Connected == false)
            {
                return;
            }

            IS_SMALL isSmall = new IS_SMALL(0, SMALL.SMALL_SSG, delay);
            isWriter.Send(isSmall);
        }

        private void RequestPlayers()
        {
            if (isWriter == null || isWriter.Connected == false)
            {
                return;
            }

            IS_TINY isTiny = new IS_TINY(1, TINY.TINY_NPL);
            isWriter.Send(isTiny);
        }

        /// <summary>
        /// Applies one telemetry packet: a new car code swaps in that car's settings first, then
        /// each visible gauge gets its value only when it differs from gaugeState. Packets are
        /// forwarded to every gateway client, but only while the overlay library is loaded.
        /// </summary>
        private void OutGaugeEvent(OutGaugePack packet)
        {
            if (currCar != packet.Car)
            {
                SetSettings(packet.Car);
            }

            if (gfxOutput.LibraryLoaded)
            {
                // Speed and RPM are cast to int before comparing, so changes of less than one
                // whole unit cause no redraw.
                if (gaugeState.speedVisible == true && (int)packet.Speed != gaugeState.speed)
                {
                    gaugeState.speed = (int)packet.Speed;
                    gfxOutput.SetSpeed((int)packet.Speed);
                }

                if (gaugeState.gearVisible == true && packet.Gear != gaugeState.gear)
                {
                    gaugeState.gear = packet.Gear;
                    gfxOutput.SetGear(packet.Gear);
                }

                // The LED checks run in order and the first match wins: Flags bit 256 gives ON;
                // otherwise bit 1 of Flags or of ShowLights gives MODERATE; otherwise OFF.
                if (gaugeState.ledVisible)
                {
                    int led = 0;
                    if ((packet.Flags & 256) != 0)
                    {
                        led = CfgLedVal.ON;
                    }
                    else if ((packet.Flags & 1) != 0 || (packet.ShowLights & 1) != 0)
                    {
                        led = CfgLedVal.MODERATE;
                    }
                    else
                    {
                        led = CfgLedVal.OFF;
                    }

                    if (led != gaugeState.led)
                    {
                        gaugeState.led = led;
                        gfxOutput.SetLed(led);
                    }
                }

                if (gaugeState.rpmVisible == true && (int)packet.RPM != gaugeState.rpm)
                {
                    gaugeState.rpm = (int)packet.RPM;
                    gfxOutput.SetRpm((int)packet.RPM);
                }

                foreach (InSimWriter client in ogClients.Values)
                {
                    client.Send(packet);
                }
            }
        }

        /// <summary>
        /// Turns rrggbb hex into a Color; any string not six characters long gives white. Example:
        /// ff8000 gives 255, 128, 0.
        /// </summary>
        private Color ParseColor(string color)
        {
            if (color.Length != 6)
            {
                return Color.White;
            }

            int r = Int32.Parse(color.Substring(0, 2), NumberStyles.HexNumber);
            int g = Int32.Parse(color.Substring(2, 2), NumberStyles.HexNumber);
            int b = Int32.Parse(color.Substring(4, 2), NumberStyles.HexNumber);

            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Parses like ParseColor, but a wrong length does nothing. gfxOutput can still be null
        /// here because loading settings checks the color radio buttons before Start has run.
        /// </summary>
        private void SetDigitsColor(string color, bool updatePanel)
        {
            if (color.Length != 6)
            {
                return;
            }

            int r = Int32.Parse(color.Substring(0, 2), NumberStyles.HexNumber);
            int g = Int32.Parse(color.Substring(2, 2), NumberStyles.HexNumber);
            int b = Int32.Parse(color.Substring(4, 2), NumberStyles.HexNumber);
            if (updatePanel == true)
            {
                pnlColor.BackColor = Color.FromArgb(r, g, b);
            }

            if (gfxOutput != null && gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetDigitsColor(r, g, b);
            }
        }

        /// <summary>
        /// Copies the embedded resource named by this type's namespace, a dot and resName to a file
        /// of that name beside the executable; an existing file is kept unless overWrite is true.
        /// Any error, a missing resource included, is logged and swallowed.
        /// </summary>
        private void ExtractResource(string resName, bool overWrite)
        {
            try
            {
                string exePath = Path.GetDirectoryName(Application.ExecutablePath);
                string filePath = exePath + "\\" + resName;

                if (overWrite == false && File.Exists(filePath) == true)
                {
                    return;
                }

                Assembly asm = Assembly.GetExecutingAssembly();
                string fullResName = this.GetType().Namespace + "." + resName;
                Stream rs = asm.GetManifestResourceStream(fullResName);
                if (rs == null)
                {
                    throw new Exception("Unknown resource: " + fullResName);
                }

                Stream fs = File.Create(filePath);

                BinaryReader reader = new BinaryReader(rs);
                BinaryWriter writer = new BinaryWriter(fs);
                writer.Write(reader.ReadBytes((int)rs.Length));
                writer.Flush();

                writer.Close();
                reader.Close();
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Scans cfg.txt in the given folder for clock text lines with three decimal parts and
        /// formats them as hex. Example: Clock Text 255 200 0 gives ffc800. A later matching line
        /// overrides an earlier one; on a missing file or a bad number the color found so far,
        /// white if none, is returned.
        /// </summary>
        private string GetLfsClockColor(string path)
        {
            string color = "ffffff";
            try
            {
                string cfgPath = path + "\\cfg.txt";
                StreamReader file = new StreamReader(cfgPath, Encoding.Default);
                while (true)
                {
                    string line = file.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    if (line.ToLower().StartsWith("clock text"))
                    {
                        line = line.ToLower().Replace("clock text ", String.Empty);
                        string[] digits = line.Split(new char[] { ' ' });
                        if (digits.Length == 3)
                        {
                            color = String.Format("{0:x2}{1:x2}{2:x2}",
                                Int16.Parse(digits[0]), Int16.Parse(digits[1]), Int16.Parse(digits[2]));
                        }
                    }
                }

                file.Close();
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }

            return color;
        }

        /// <summary>
        /// Reads the OutGauge mode and port from cfg.txt into both the fields and the controls.
        /// Mode 0 selects direct and any other value indirect; the port line sets ogRecvPort.
        /// Changing the controls fires their handlers just as a user edit would.
        /// </summary>
        private void GetLfsOutGaugeConfig(string path)
        {
            try
            {
                string cfgPath = path + "\\cfg.txt";
                StreamReader file = new StreamReader(cfgPath, Encoding.Default);
                while (true)
                {
                    string line = file.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    if (line.ToLower().StartsWith("outgauge mode"))
                    {
                        line = line.ToLower().Replace("outgauge mode ", String.Empty);
                        if (line == "0")
                        {
                            rbOgDirect.Checked = ogDirect = true;
                        }
                        else
                        {
                            rbOgDirect.Checked = ogDirect = false;
                            rbOgIndirect.Checked = true;
                        }
                    }

                    if (line.ToLower().StartsWith("outgauge port"))
                    {
                        line = line.ToLower().Replace("outgauge port ", String.Empty);
                        nbOgRecvPort.Value = ogRecvPort = Int32.Parse(line);
                    }
                }

                file.Close();
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Clamps val into [min, max]. Example with min 25 and max 100: 10 becomes 25, 120 becomes
        /// 100, 60 stays 60. The decimal overload takes NumericUpDown limits and casts them to int.
        /// </summary>
        private int ValidateValue(int min, int max, int val)
        {
            val = (val > min ? val : min);
            val = (val < max ? val : max);

            return val;
        }

        private int ValidateValue(Decimal min, Decimal max, int val)
        {
            val = (val > (int)min ? val : (int)min);
            val = (val < (int)max ? val : (int)max);

            return val;
        }

        private void EnableBtnSave(bool enable)
        {
            btnSave.Enabled = enable;
        }

        /// <summary>
        /// Switches the active settings when the OutGauge car code changes. All gauges are hidden
        /// and marked hidden first, so the next visibility pass shows them again at the new car's
        /// positions.
        /// </summary>
        private void SetSettings(string car)
        {
            if (gfxOutput.LibraryLoaded)
            {
                gfxOutput.SetSpeedVisible(false);
                gaugeState.speedVisible = false;
                gfxOutput.SetGearVisible(false);
                gaugeState.gearVisible = false;
                gfxOutput.SetLedVisible(false);
                gaugeState.ledVisible = false;
                gfxOutput.SetRpmVisible(false);
                gaugeState.rpmVisible = false;
            }

            if (customSettings.ContainsKey(car))
            {
                currCarSettings = customSettings[car] as GaugeSettings;
                // Selecting the car in the list fires lbCars_SelectedIndexChanged, which makes
                // currWndSettings this same object, so later edits on the Gauges page apply live;
                // Invoke runs it on the form's thread.
                Invoke(new MethodInvoker(() =>
                    {
                        lbCars.SelectedIndex = lbCars.FindStringExact(car);
                    }));
            }
            else
            {
                // An unknown car hides every gauge, on settings of its own, so a stored car's
                // settings are left as they are.
                currCarSettings = new GaugeSettings();
                currCarSettings.speedVisibleType = CfgVisibleVal.NO;
                currCarSettings.gearVisibleType = CfgVisibleVal.NO;
                currCarSettings.ledVisibleType = CfgVisibleVal.NO;
                currCarSettings.rpmVisibleType = CfgVisibleVal.NO;
            }

            // The first car seen since Stop cleared currCar triggers a state request so visibility
            // is worked out for it.
            if (currCar == string.Empty)
            {
                RequestState();
            }

            currCar = car;
        }

        #endregion

        #region Start/stop
        /// <summary>
        /// Builds the runtime in order: a new overlay object, OutGauge settings from cfg.txt when
        /// auto-config is on, port validation, the InSim writer and reader with their handlers, an
        /// optional OutGauge reader, gateway writers, the first init packet and retry timer, then
        /// the overlay library and pit lane. A port conflict returns early with no sockets open; an
        /// exception is logged and leaves whatever was built so far.
        /// </summary>
        private void Start()
        {
            try
            {
                gfxOutput = new d3d8_proxy.GfxOutput();

                // Auto-config runs before validation so the ports read from cfg.txt are the ones
                // checked.
                if (ogAutoCfg == true && lfsPath.Length > 0)
                {
                    GetLfsOutGaugeConfig(Path.GetDirectoryName(lfsPath));
                }

                if (!ValidatePorts())
                {
                    return;
                }

                isWriter = new InSimWriter("127.0.0.1", isSendPort);
                isReader = new InSimReader(isRecvPort);
                isReader.KeepAliveEvent += new InSimReader.KeepAliveDelegate(isReader_KeepAliveEvent);
                isReader.InitialRequestEvent += new InSimReader.InitialRequestDelegate(isReader_InitialRequestEvent);
                isReader.OutGaugeEvent += new InSimReader.OutGaugeDelegate(isReader_OutGaugeEvent);
                isReader.StateEvent += new InSimReader.StateDelegate(isReader_StateEvent);
                isReader.PlayerJoinEvent += new InSimReader.PlayerJoinDelegate(isReader_PlayerJoinEvent);
                isReader.MultiCarInfoEvent += new InSimReader.MultiCarInfoDelegate(isReader_MultiCarInfoEvent);

                // A separate reader is opened only in indirect mode and only on a port different
                // from isRecvPort.
                if (ogDirect == false && isRecvPort != ogRecvPort)
                {
                    ogReader = new OutGauge.OutGaugeReader(ogRecvPort);
                    ogReader.OutGaugeEvent += new OutGauge.OutGaugeReader.OutGaugeDelegate(ogReader_OutGaugeEvent);
                }

                // One writer per listed gateway port; Stop must clear ogClients first, because
                // SortedList.Add throws on a port already present.
                foreach (int port in lbOgPorts.Items)
                {
                    InSimWriter client = new InSimWriter("127.0.0.1", port);
                    ogClients.Add(port, client);
                }

                InitLfsConnection();
                timerConnect.Enabled = true;

                if (lfsPath.Length > 0)
                {
                    string lfsDir = Path.GetDirectoryName(lfsPath);
                    colorLfs = GetLfsClockColor(lfsDir);
                    // The overlay is loaded from the LFS folder; when it loads, it gets this
                    // window's handle, the auto-close option is unlocked and the current digit
                    // color is applied.
                    gfxOutput.Load(lfsDir);
                    if (gfxOutput.LibraryLoaded)
                    {
                        gfxOutput.SetHwnd(this.Handle);
                        cbAutoClose.Enabled = true;

                        string color = customColor ? colorCustom : colorLfs;
                        SetDigitsColor(color, customColor);
                    }
                }

                pitlane = new LFS.Pitlane();
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Undoes Start in order: closing packets while still connected, link state and timers,
        /// then reader, writer, OutGauge reader, gateway clients and the overlay. Event handlers
        /// are removed and each part is nulled or cleared, so Stop can run again and Start can
        /// follow.
        /// </summary>
        private void Stop()
        {
            try
            {
                Tools.Log.Trace("shutdown");

                // When connected, direct mode first asks to stop OutGauge, then TINY_CLOSE is
                // sent, both before the writer is closed.
                if (lfsConnected)
                {
                    if (ogDirect == true)
                    {
                        RequestOutGauge(0);
                    }

                    var msg = new IS_TINY(0, TINY.TINY_CLOSE);
                    isWriter.Send(msg);
                }

                SetConnected(false);
                // Clearing currCar makes the first OutGauge packet after the next Start reload its
                // car's settings and request state.
                currCar = string.Empty;

                timerConnect.Enabled = false;
                cbAutoClose.Enabled = false;

                if (isReader != null)
                {
                    isReader.Close();
                    isReader.KeepAliveEvent -= new InSimReader.KeepAliveDelegate(isReader_KeepAliveEvent);
                    isReader.InitialRequestEvent -= new InSimReader.InitialRequestDelegate(isReader_InitialRequestEvent);
                    isReader.OutGaugeEvent -= new InSimReader.OutGaugeDelegate(isReader_OutGaugeEvent);
                    isReader.StateEvent -= new InSimReader.StateDelegate(isReader_StateEvent);
                    isReader.PlayerJoinEvent -= new InSimReader.PlayerJoinDelegate(isReader_PlayerJoinEvent);
                    isReader.MultiCarInfoEvent -= new InSimReader.MultiCarInfoDelegate(isReader_MultiCarInfoEvent);

                    isReader = null;
                }

                if (isWriter != null)
                {
                    isWriter.Close();
                    isWriter = null;
                }

                if (ogReader != null)
                {
                    ogReader.Close();
                    ogReader.OutGaugeEvent -= new OutGauge.OutGaugeReader.OutGaugeDelegate(ogReader_OutGaugeEvent);
                    ogReader = null;
                }

                foreach (InSimWriter client in ogClients.Values)
                {
                    client.Close();
                }
                ogClients.Clear();

                gfxOutput.Free();
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Offers Default at the top and Fullscreen at the end only when the program path equals
        /// the LFS path ignoring case; for any other path both are removed, leaving Minimized,
        /// Normal and Maximized.
        /// </summary>
        private void ProgramPath_AddLfsOptions()
        {
            if (tbProgramPath.Text.ToLower() == tbLfsPath.Text.ToLower())
            {
                if (cbWindowState.Items.Contains(WndState.Default) == false)
                {
                    cbWindowState.Items.Insert(0, WndState.Default);
                }

                if (cbWindowState.Items.Contains(WndState.Fullscreen) == false)
                {
                    cbWindowState.Items.Add(WndState.Fullscreen);
                }
            }
            else
            {
                cbWindowState.Items.Remove(WndState.Default);
                cbWindowState.Items.Remove(WndState.Fullscreen);
            }
        }

        /// <summary>
        /// Launches each checked program unless a process with the same name and the same full path
        /// is already running; a row shown as LFS.exe is looked up as process name LFS. One try
        /// covers the whole loop, so an exception is logged and the remaining rows are not started.
        /// </summary>
        private void StartPrograms()
        {
            try
            {
                foreach (ListViewItem item in lvPrograms.Items)
                {
                    if (item.Checked == false)
                    {
                        continue;
                    }

                    string procName = item.Text.Replace(Path.GetExtension(item.Text), string.Empty);
                    Process[] procs = Process.GetProcessesByName(procName);
                    if (procs.Length > 0)
                    {
                        bool contains = false;

                        foreach (Process proc in procs)
                        {
                            if (proc.MainModule.FileName.ToLower() == item.Name.ToLower())
                            {
                                contains = true;
                                break;
                            }
                        }

                        if (contains == true)
                        {
                            // already started
                            continue;
                        }
                    }

                    // Starts through the shell in the program's own folder with the stored
                    // parameters.
                    Process p = new Process();

                    p.StartInfo.FileName = item.Name;
			        p.StartInfo.WorkingDirectory = Path.GetDirectoryName(item.Name);
                    p.StartInfo.Arguments = item.SubItems[1].Text;
                    p.StartInfo.UseShellExecute = true;

                    string state = item.SubItems[2].Text;
                    int wndCmd = 0;
                    // For the LFS path the window mode is set in its cfg.txt instead of through
                    // WindowStyle: Minimized, Maximized and Normal set Start Windowed to 1,
                    // Fullscreen sets it to 0, and Default leaves it as it is.
                    bool isLfs = (p.StartInfo.FileName.ToLower() == tbLfsPath.Text.ToLower());

                    switch (state)
                    {
                        case WndState.Minimized:
                            if (isLfs == false)
                            {
                                p.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                            }
                            else
                            {
                                ModifyLfsCfgFile(true);
                            }
                            wndCmd = SC_MINIMIZE;
                            break;
                        case WndState.Maximized:
                            if (isLfs == true)
                            {
                                ModifyLfsCfgFile(true);
                            }
                            else
                            {
                                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                            }
                            wndCmd = SC_MAXIMIZE;
                            break;
                        case WndState.Normal:
                            if (isLfs == true)
                            {
                                ModifyLfsCfgFile(true);
                            }
                            break;
                        case WndState.Fullscreen:
                            if (isLfs == true)
                            {
                                ModifyLfsCfgFile(false);
                            }
                            break;
                    }

                    p.Start();

                    // Minimized and Maximized also post a system command to the new main window
                    // once the process first waits for input.
                    if (wndCmd != 0)
                    {
                        p.WaitForInputIdle();
                        PostMessage(p.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)wndCmd, IntPtr.Zero);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Overwrites one byte of cfg.txt in place with 1 or 0: the one just past the Start
        /// Windowed name and one separator, so in Start Windowed 0 it is the digit. The file is
        /// opened without sharing and closed in finally; errors are logged.
        /// </summary>
        private void ModifyLfsCfgFile(bool enable)
        {
            FileStream fs = null;
            string fp = Path.GetDirectoryName(lfsPath) + "\\cfg.txt";

            try
            {
                fs = new FileStream(fp, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                int len = (int)fs.Length;
                byte[] data = new byte[len];
                UTF8Encoding encoding = new UTF8Encoding(true);
                int bytesRead = fs.Read(data, 0, len);
                if (bytesRead > 0)
                {
                    string str = encoding.GetString(data);
                    string option = "Start Windowed";
                    int i = str.IndexOf(option) + option.Length + 1;

                    // data[0] is reused as the one-byte buffer for the write.
                    data[0] = (byte)((enable == true) ? '1' : '0');
                    fs.Seek(i, SeekOrigin.Begin);
                    fs.Write(data, 0, 1);
                }
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Runs only when closePrograms is set: for each checked row, the first process with the
        /// same name and full path is asked to close its main window, a close request rather than a
        /// forced end.
        /// </summary>
        private void StopPrograms()
        {
            if (closePrograms == false)
            {
                return;
            }

            try
            {
                foreach (ListViewItem item in lvPrograms.Items)
                {
                    if (item.Checked == false)
                    {
                        continue;
                    }

                    string procName = item.Text.Replace(Path.GetExtension(item.Text), string.Empty);
                    Process[] procs = Process.GetProcessesByName(procName);
                    if (procs.Length > 0)
                    {
                        foreach (Process proc in procs)
                        {
                            if (proc.MainModule.FileName.ToLower() == item.Name.ToLower())
                            {
                                proc.CloseMainWindow();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.Log.Error(ex.ToString());
            }
        }
        #endregion
    }
}
