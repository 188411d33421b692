/*
 * Drives the whole MainForm through the App helper. Each test starts the program with a settings
 * text and, optionally, a setup action on the game folder. It reads and sets controls and private
 * fields by name, clicks buttons and changes values on the UI thread, and calls private handlers
 * by reflection. Results are checked through the packet bytes App.Expect returns, the output lines
 * App.WaitOut waits for, and files in the game folder. Each App is disposed at the end of its
 * test.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DigitalGauges.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Every position and size has its own value from 1 to 12, so a loaded or saved value
        /// traces back to one field, as with gear_x 4 and rpm_size 12.
        /// </summary>
        const string XrtGauges = "<gauges id=\"XRT\"><speed_visible>0</speed_visible><speed_x>1</speed_x><speed_y>2</speed_y><speed_size>3</speed_size>"
            + "<gear_visible>1</gear_visible><gear_x>4</gear_x><gear_y>5</gear_y><gear_size>6</gear_size><led_visible>0</led_visible><led_x>7</led_x>"
            + "<led_y>8</led_y><led_size>9</led_size><rpm_visible>0</rpm_visible><rpm_x>10</rpm_x><rpm_y>11</rpm_y><rpm_size>12</rpm_size></gauges>";

        [Fact]
        public void StartOpensTheTabsWritesPitlaneCfgLoadsTheOverlayAndConnects()
        {
            using (var app = new App())
            {
                var tabs = app.Get<TabControl>("tcPages");
                Assert.Equal(new[] { "Connection", "Gauges", "Startup" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text });
                Assert.Equal("not connected", app.Status);
                Assert.Contains("<bl1>", File.ReadAllText(App.PitlaneFile));
                Assert.Equal(0, app.Get<ListBox>("lbCars").SelectedIndex);
                Assert.True(app.Get<d3d8_proxy.GfxOutput>("gfxOutput").LibraryLoaded);
                app.WaitOut("d3d8: SetHwnd");
                app.WaitOut("d3d8: SetDigitsColor 255 160 0");
                // The first packet has type 1, the ISI layout from the writer test, and carries
                // the default receive port 30011 at offset 4.
                byte[] isi = app.Expect(1);
                Assert.Equal(30011, BitConverter.ToUInt16(isi, 4));
            }
        }

        [Fact]
        public void ASecondInstanceIsRefused()
        {
            // both started as the README starts the program, under the runtime named DigitalGauges
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DigitalGauges.exe");
            string pitlane = Path.Combine(Path.GetDirectoryName(exe), "pitlane.cfg");
            var info = new ProcessStartInfo(Path.Combine(App.Root, "stubs", "DigitalGauges"), exe) { UseShellExecute = false, RedirectStandardOutput = true };
            // pitlane.cfg is deleted first, so only the running instance writing it again can end
            // the wait below.
            File.Delete(pitlane);
            using (Process running = Process.Start(info))
            {
                App.WaitFor(() => File.Exists(pitlane), 20000);
                using (Process second = Process.Start(info))
                {
                    // Waits up to 20 s and kills the second instance if it hangs, so the test
                    // still ends; its output must hold the refusal.
                    bool exited = second.WaitForExit(20000);
                    if (!exited)
                        second.Kill();
                    Assert.True(exited);
                    Assert.Contains("Only one instance of program is allowed", second.StandardOutput.ReadToEnd());
                }
                running.Kill();
                running.WaitForExit();
            }
            File.Delete(pitlane);
        }

        [Fact]
        public void DefaultsForTheTwentyCarsWithoutASettingsFile()
        {
            // Null means no settings file at all, giving the 20 default cars from BF1 to XRT and a
            // Save button that stays off because nothing has changed.
            using (var app = new App(null))
            {
                var cars = app.Get<ListBox>("lbCars");
                Assert.Equal(20, cars.Items.Count);
                Assert.Equal("BF1", cars.Items[0]);
                Assert.Equal("XRT", cars.Items[19]);
                var xrt = (GaugeSettings)app.Get<SortedList>("customSettings")["XRT"];
                Assert.Equal(138, xrt.gearPosSize.x);
                Assert.Equal(CfgVisibleVal.NO, xrt.rpmVisibleType);
                Assert.Equal(30011, app.Get<NumericUpDown>("nbIsRecvPort").Value);
                Assert.False(app.Get<Button>("btnSave").Enabled);
            }
        }

        [Fact]
        public void SettingsAreLoadedAndSaveWritesEverySettingAndRestartsTheLinks()
        {
            string settings = "<spec_hide>1</spec_hide><og_ports>31005;</og_ports><custom_color>1</custom_color><color>00ff00</color>"
                + "<programs id=\"tool.sh\"><path>/nowhere/tool.sh</path><params>-x</params><wnd_state>Maximized</wnd_state><enabled>0</enabled></programs>"
                + XrtGauges;
            using (var app = new App(settings))
            {
                Assert.True(app.Get<CheckBox>("cbSpecHide").Checked);
                Assert.Equal(31005, app.Get<ListBox>("lbOgPorts").Items[0]);
                Assert.True(app.Get<RadioButton>("rbColorCustom").Checked);
                app.WaitOut("d3d8: SetDigitsColor 0 255 0");
                Assert.Equal("tool.sh", app.Get<ListView>("lvPrograms").Items[0].Text);
                Assert.Equal(4, ((GaugeSettings)app.Get<SortedList>("customSettings")["XRT"]).gearPosSize.x);
                Assert.False(app.Get<Button>("btnSave").Enabled);

                // The first ISI is taken off here, so the next Expect(1) is the one sent after
                // saving.
                app.Expect(1);
                app.Ui(() => app.Get<TextBox>("tbAdminPass").Text = "secret");
                Assert.True(app.Get<Button>("btnSave").Enabled);
                app.Click("btnSave");
                Assert.False(app.Get<Button>("btnSave").Enabled);
                // Saving restarts the links, so a new ISI goes out with the new password at offset
                // 12, 16 bytes padded as in the writer test.
                Assert.Equal(Packets.Chars("secret", 16), new ArraySegment<byte>(app.Expect(1), 12, 16));

                string saved = File.ReadAllText(App.CfgFile);
                // BF1 is saved even though only XRT was given, and defaults appear alongside the
                // loaded values, such as send_port 29999 and og_recv_port 30003.
                foreach (string part in new[] { "<app_version>", "<admin_pass>secret<", "<recv_port>30011<", "<send_port>29999<", "<og_recv_port>30003<",
                    "<spec_hide>1<", "<start_min>0<", "<custom_color>1<", "<color>00ff00<", "<og_direct>1<", "<og_autocfg>1<", "<auto_close>0<",
                    "<close_programs>0<", "<og_ports>31005;<", "<programs id=\"tool.sh\">", "<wnd_state>Maximized<", "<gauges id=\"BF1\">",
                    "<gauges id=\"XRT\">", "<gear_x>4<", "<rpm_size>12<" })
                    Assert.Contains(part, saved);
            }
        }

        [Theory]
        [InlineData("!<settings><recv_port>30012</recv_port></settings>")]
        [InlineData("<recv_port>30012</recv_port><gauges id=\"XRT\"><speed_x>1</speed_x></gauges>")]
        [InlineData("!<settings><recv_port>30012</recv_port>")]
        public void ADamagedSettingsFileGivesTheDefaults(string settings)
        {
            // With each damaged string, the receive port stays 30011 instead of 30012, all 20
            // default cars appear, and the ISI carries the default port.
            using (var app = new App(settings))
            {
                Assert.Equal(30011, app.Get<NumericUpDown>("nbIsRecvPort").Value);
                Assert.Equal(20, app.Get<ListBox>("lbCars").Items.Count);
                Assert.Equal(30011, BitConverter.ToUInt16(app.Expect(1), 4));
            }
        }

        [Fact]
        public void AutoConfigTakesOutGaugeModeAndPortFromCfgTxt()
        {
            // The cfg.txt lines set the indirect OutGauge choice from Mode 1, the OG receive port
            // 31003, and the digit colour from Clock Text 1 2 3.
            using (var app = new App("", dir => File.WriteAllText(dir + "/cfg.txt", "Clock Text 1 2 3\r\nOutGauge Mode 1\r\nOutGauge Port 31003\r\n")))
            {
                Assert.True(app.Get<RadioButton>("rbOgIndirect").Checked);
                Assert.Equal(31003, app.Get<NumericUpDown>("nbOgRecvPort").Value);
                app.WaitOut("d3d8: SetDigitsColor 1 2 3");
                // Once driving, an OutGauge with gear 4 sent to 31003 must reach the overlay as
                // SetGear 4.
                app.Drive(31003);
                app.Send(Packets.OutGauge("XRT", 33, 5000, 4, 0, 0), 31003);
                app.WaitOut("d3d8: SetGear 4");
            }
        }

        [Theory]
        [InlineData("<recv_port>29999</recv_port>", "29999 - IS send port, IS recv port")]
        [InlineData("<og_autocfg>0</og_autocfg><og_direct>0</og_direct><og_recv_port>29999</og_recv_port>", "29999 - IS send port, OG recv port")]
        [InlineData("<og_autocfg>0</og_autocfg><og_direct>0</og_direct><og_recv_port>30011</og_recv_port>", "30011 - IS recv port, OG recv port")]
        [InlineData("<og_ports>29999;</og_ports>", "29999 - IS send port, OG gateway send port")]
        [InlineData("<og_ports>30011;</og_ports>", "30011 - IS recv port, OG gateway send port")]
        [InlineData("<og_autocfg>0</og_autocfg><og_direct>0</og_direct><og_ports>30003;</og_ports>", "30003 - OG recv port, OG gateway send port")]
        public void ConflictingPortsAreRefusedWithAMessage(string settings, string conflict)
        {
            using (var app = new App(settings, null, false))
            {
                // Each case sets one port equal to another use's, given the defaults 29999 send,
                // 30011 receive and 30003 OG receive. The OG receive port clashes only in the
                // cases that also set og_autocfg and og_direct to 0.
                app.WaitOut("Ports conflict: " + conflict);
                app.CloseMessageBoxes();
                // After the message box is closed, neither the reader nor the pitlane may be left.
                App.WaitFor(() => app.Get("isReader") == null && app.Get("pitlane") == null);
            }
        }

        [Fact]
        public void GatewayPortsAreAddedRefusedRemovedAndGetEveryOutGaugePacket()
        {
            using (var app = new App())
            using (var client = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 31004)))
            {
                var ports = app.Get<ListBox>("lbOgPorts");
                // 31004 is accepted once, while the duplicate and the InSim ports 29999 and 30011
                // are refused.
                foreach (int port in new[] { 31004, 31004, 29999, 30011 })
                {
                    app.Ui(() => app.Get<NumericUpDown>("nbOgNewPort").Value = port);
                    app.Click("btnOgPortAdd");
                }
                // With ogDirect off, the OG receive port 30003 is refused too; ogDirect is set
                // back before saving.
                app.Set("ogDirect", false);
                app.Ui(() => app.Get<NumericUpDown>("nbOgNewPort").Value = 30003);
                app.Click("btnOgPortAdd");
                app.Set("ogDirect", true);
                Assert.Equal(new object[] { 31004 }, ports.Items.Cast<object>());

                app.Click("btnSave");
                app.Drive();
                client.Client.ReceiveTimeout = 3000;
                // the first is the one that Drive sent
                byte[] og = Packets.OutGauge("XRT", 12, 3456, 3, 1, 0);
                app.Send(og);
                System.Net.IPEndPoint from = null;
                client.Receive(ref from);
                // A gateway port receives every OutGauge packet byte for byte.
                Assert.Equal(og, client.Receive(ref from));

                app.Ui(() => ports.SelectedIndex = 0);
                app.Click("btnOgPortRemove");
                Assert.Empty(ports.Items);
            }
        }

        [Fact]
        public void InSimLinkConnectsEchoesKeepAlivesAndClosesWithSsgAndClose()
        {
            using (var app = new App())
            {
                Assert.True(app.Get<Timer>("timerConnect").Enabled);
                app.Expect(1);
                app.Send(Packets.Ver());
                // The Ver reply answers the ISI, after which the program sends type-3 packets with
                // subtypes 14, the TINY_NPL bytes from the writer test, and 7.
                app.Expect(3, 14);
                app.Expect(3, 7);
                App.WaitFor(() => app.Status == "connected");
                Assert.False(app.Get<Timer>("timerConnect").Enabled);

                // A blank tiny is a keep-alive and must come back unchanged.
                app.Send(Packets.Tiny(0));
                Assert.Equal(Packets.Tiny(0), app.Expect(3, 0));

                app.Close();
                // Closing sends type 4 with subtype 2, the SMALL_SSG bytes from the writer test,
                // with value 0 at offset 4, and then a type-3 packet with subtype 2.
                Assert.Equal(0u, BitConverter.ToUInt32(app.Expect(4, 2), 4));
                app.Expect(3, 2);
            }
        }

        [Fact]
        public void AnUnansweredIsiIsResentAndSilenceDisconnects()
        {
            using (var app = new App())
            {
                Assert.Equal(10000, app.Get<Timer>("timerConnect").Interval);
                app.Expect(1);
                // The connect timer ticks once before the game has answered, to check that the
                // unanswered ISI is sent again.
                app.Call("timerConnectLfs_Tick", null, EventArgs.Empty);
                app.Connect();

                var reader = app.Get<InSim.InSimReader>("isReader");
                // lastPacket is set 46 s in the past, so the connection check sees silence, drops
                // the link and re-enables the connect timer.
                typeof(InSim.InSimReader).GetField("lastPacket", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, DateTime.Now.AddSeconds(-46));
                app.Call("timerIsConnected_Tick", null, EventArgs.Empty);
                Assert.Equal("not connected", app.Status);
                Assert.True(app.Get<Timer>("timerConnect").Enabled);
            }
        }

        [Fact]
        public void WithoutTheOverlayLibraryTheStatusSaysSo()
        {
            // With d3d8.dll removed from the game folder, the overlay library fails to load, and
            // the status says so once connected.
            using (var app = new App("", dir => File.Delete(dir + "/d3d8.dll")))
            {
                Assert.False(app.Get<d3d8_proxy.GfxOutput>("gfxOutput").LibraryLoaded);
                app.Connect();
                Assert.Equal("connected, d3d8.dll not valid", app.Status);
            }
        }

        [Fact]
        public void ProgramsAreAddedMovedRemovedAndTheEnabledOnesStartOnLaunch()
        {
            string settings = "<programs id=\"min.sh\"><path>{game}/min.sh</path><params>{game}/min</params><wnd_state>Minimized</wnd_state><enabled>1</enabled></programs>"
                + "<programs id=\"start.sh\"><path>{game}/start.sh</path><params>{game}/started</params><wnd_state>Normal</wnd_state><enabled>1</enabled></programs>"
                + "<programs id=\"off.sh\"><path>{game}/off.sh</path><params>{game}/off</params><wnd_state>Normal</wnd_state><enabled>0</enabled></programs>";
            // Each script touches the file named by its parameter, so files appearing in the game
            // folder show which programs ran.
            Action<string> scripts = dir =>
            {
                foreach (string name in new[] { "min.sh", "start.sh", "off.sh" })
                {
                    File.WriteAllText(dir + "/" + name, "#!/bin/sh\ntouch \"$1\"\n");
                    Process.Start("chmod", "+x " + dir + "/" + name).WaitForExit();
                }
            };
            using (var app = new App(settings, scripts))
            {
                // The two enabled programs ran, and Minimized adds a PostMessage line; the
                // disabled off.sh did not run.
                App.WaitFor(() => File.Exists(app.GameDir + "/started"));
                Assert.True(File.Exists(app.GameDir + "/min"));
                Assert.Contains("user32: PostMessage 0x0 274 61472 0", app.Out);
                Assert.False(File.Exists(app.GameDir + "/off"));

                var list = app.Get<ListView>("lvPrograms");
                app.Ui(() => app.Get<TabControl>("tcPages").SelectedIndex = 2);
                app.Ui(() => app.Get<TextBox>("tbProgramPath").Text = "/usr/bin/tool.sh");
                app.Ui(() => app.Get<TextBox>("tbProgramParameters").Text = "-v");
                // The test sets the text directly, then enables Add itself before clicking it.
                app.Ui(() => app.Get<Button>("btnProgramAdd").Enabled = true);
                app.Click("btnProgramAdd");
                // The new entry is the fourth, shown by its path's file name, with its parameters
                // in the second column.
                Assert.Equal("tool.sh", list.Items[3].Text);
                Assert.Equal("-v", list.Items[3].SubItems[1].Text);

                app.Ui(() => list.Items[3].Selected = true);
                app.Click("btnProgramMoveUp");
                Assert.Equal("tool.sh", list.Items[2].Text);
                app.Ui(() => list.Items[2].Selected = true);
                app.Click("btnProgramRemove");
                // Moving up to index 2 and then removing it leaves the three loaded programs in
                // order, and marks the settings as changed.
                Assert.Equal(new[] { "min.sh", "start.sh", "off.sh" }, new[] { list.Items[0].Text, list.Items[1].Text, list.Items[2].Text });
                Assert.True(app.Get<Button>("btnSave").Enabled);
            }
        }

        [Theory]
        [InlineData("Fullscreen", "Start Windowed 0")]
        [InlineData("Normal", "Start Windowed 1")]
        public void TheGameGetsItsWindowStateByPatchingStartWindowed(string state, string patched)
        {
            string settings = "<programs id=\"LFS.exe\"><path>{game}/LFS.exe</path><params></params><wnd_state>" + state + "</wnd_state><enabled>1</enabled></programs>";
            // cfg.txt starts with the opposite value, so the patch is visible: Fullscreen must
            // give Start Windowed 0 and Normal 1, with the rest of the file kept after that line.
            string cfg = state == "Normal" ? "Start Windowed 0\r\n" : "Start Windowed 1\r\n";
            using (var app = new App(settings, dir => File.WriteAllText(dir + "/cfg.txt", cfg + "Clock Text 1 1 1\r\n")))
                Assert.StartsWith(patched + "\r\nClock Text", File.ReadAllText(app.GameDir + "/cfg.txt"));
        }

        [Fact]
        public void TheGamesExitMessageClosesTheAppOnlyForTheConfiguredGame()
        {
            using (var app = new App("<auto_close>1</auto_close>"))
            {
                Assert.True(app.Get<CheckBox>("cbAutoClose").Enabled);
                // WndProc is private, so it is invoked by reflection on the UI thread with message
                // 1530.
                MethodInfo wndProc = typeof(MainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                // With lfsPath pointing elsewhere the message is ignored; once it points into the
                // game folder, the form closes itself.
                app.Set("lfsPath", "/elsewhere/LFS.exe");
                app.Ui(() => wndProc.Invoke(app.Form, new object[] { Message.Create(app.Form.Handle, 1530, IntPtr.Zero, IntPtr.Zero) }));
                Assert.False(app.Form.IsDisposed);

                app.Set("lfsPath", app.GameDir + "/LFS.exe");
                app.Ui(() => wndProc.Invoke(app.Form, new object[] { Message.Create(app.Form.Handle, 1530, IntPtr.Zero, IntPtr.Zero) }));
                App.WaitFor(() => app.Form.IsDisposed);
            }
        }
    }
}
