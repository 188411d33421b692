/*
 * Each test starts the program through App, usually calls Drive to connect with player 1 racing in
 * an XRT, and then sends it InSim and OutGauge packets. It checks the result in two ways: through
 * the GaugeState and settings fields that App reads by reflection, and through the "d3d8:" lines
 * the overlay library prints, which App captures. Waiting with Expect for the program's TINY_SST
 * (type 3, subtype 7) marks that it has reacted to a settings change. Waiting for its TINY_NONE
 * reply (type 3, subtype 0) gives it time to handle whatever was sent before it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace DigitalGauges.Tests
{
    public class GaugeTests
    {
        /// <summary>
        /// The pattern is anchored to whole lines in Multiline mode, so "d3d8: SetSpeed 27" does
        /// not also count "d3d8: SetSpeed 270". The argument is a regular expression, which is why
        /// a caller can pass ".*".
        /// </summary>
        static int Count(App app, string line)
        {
            return Regex.Matches(app.Out, "^" + line + "$", RegexOptions.Multiline).Count;
        }

        [Fact]
        public void StateShowsTheGaugesAtTheCarsPositionsAndRequestsOutGaugeOnce()
        {
            using (var app = new App())
            {
                // The expected lines show the position and size, then the visibility, of the
                // speed, gear and led gauges in that order, while the rpm gauge stays hidden.
                app.Drive();
                app.WaitOut("d3d8: SetSpeedPosSize 47 770 35\nd3d8: SetSpeedVisible 1\nd3d8: SetGearPosSize 138 767 50\nd3d8: SetGearVisible 1\n"
                    + "d3d8: SetLedPosSize 45 815 65\nd3d8: SetLedVisible 1\n");
                Assert.False(app.State.rpmVisible);

                // Type 4, subtype 2 is the SMALL_SSG request, and a UVal of 1 starts OutGauge.
                Assert.Equal(1u, BitConverter.ToUInt32(app.Expect(4, 2), 4));
                app.Send(Packets.Sta(1, 1, 1));
                app.Send(Packets.Tiny(0));
                // Until collects everything the program sent before it answered the keep-alive;
                // with the same racing STA sent again, none of those packets may be a second
                // IS_SMALL.
                Assert.DoesNotContain(app.Until(3, 0), d => d[1] == 4);
            }
        }

        /// <summary>
        /// Compared with Drive's racing state of flags 1 and RaceInProg 1, each row adds one flag
        /// bit, clears all flags, stops the race, or blanks the track, and every one of these must
        /// hide the gauges.
        /// </summary>
        [Theory]
        [InlineData(0, 1)]
        [InlineData(1 | 4, 1)]
        [InlineData(1 | 16, 1)]
        [InlineData(1 | 32768, 1)]
        [InlineData(1, 0)]
        [InlineData(1 | 4, 1, "")]
        public void TheGaugesHideOutsideARunningRaceInGame(int flags, byte raceInProg, string track = "BL1")
        {
            using (var app = new App())
            {
                app.Drive();
                app.Send(Packets.Sta(flags, 1, raceInProg, track));
                App.WaitFor(() => !app.State.gearVisible);
                Assert.False(app.State.speedVisible || app.State.ledVisible);
                // Hiding also resets each value first: speed 0, gear 1 and led 0, each sent before
                // its visibility goes off.
                app.WaitOut("d3d8: SetSpeed 0\nd3d8: SetSpeedVisible 0\nd3d8: SetGear 1\nd3d8: SetGearVisible 0\nd3d8: SetLed 0\nd3d8: SetLedVisible 0\n");
            }
        }

        [Fact]
        public void AReplayShowsTheGaugesAndSpectatingHidesThemOnlyWhenAsked()
        {
            using (var app = new App())
            {
                app.Drive();
                app.Send(Packets.Npl(2, 4));
                app.Send(Packets.Npl(3, 2));
                // With flags 2 and the view on player 2, the gauges stay shown until cbSpecHide is
                // checked.
                app.Send(Packets.Sta(2, 2, 1));
                app.Send(Packets.Tiny(0));
                app.Expect(3, 0);
                Assert.True(app.State.gearVisible);

                app.Ui(() => app.Get<CheckBox>("cbSpecHide").Checked = true);
                app.Expect(3, 7);
                app.Send(Packets.Sta(2, 2, 1));
                App.WaitFor(() => !app.State.gearVisible);
                // Switching the view back to player 1 shows the gauges again, even with cbSpecHide
                // still checked.
                app.Send(Packets.Sta(2, 1, 1));
                App.WaitFor(() => app.State.gearVisible);
            }
        }

        [Fact]
        public void EveryGaugeSetToNoHidesThemAll()
        {
            using (var app = new App())
            {
                app.Drive();
                foreach (string combo in new[] { "cbSpeedVisible", "cbGearVisible", "cbLedVisible" })
                {
                    // Each combo change is answered by a TINY_SST before the next one, so the
                    // three changes are handled one at a time.
                    app.Ui(() => app.Get<ComboBox>(combo).SelectedIndex = CfgVisibleVal.NO);
                    app.Expect(3, 7);
                }
                app.Send(Packets.Sta(1, 1, 1));
                App.WaitFor(() => !app.State.gearVisible);
                // The changed settings are not yet saved, which enables Save.
                Assert.True(app.Get<Button>("btnSave").Enabled);
            }
        }

        [Fact]
        public void OutGaugeValuesGoToTheOverlayWhenVisibleAndChanged()
        {
            using (var app = new App())
            {
                app.Drive();
                // 27.5 and 27.9 both give speed 27, so only the first sends SetSpeed; the rpm
                // gauge is hidden, so SetRpm 6500 never goes out.
                app.Send(Packets.OutGauge("XRT", 27.5f, 6500, 3, 0, 0));
                app.Send(Packets.OutGauge("XRT", 27.9f, 6500, 3, 0, 0));
                app.Send(Packets.OutGauge("XRT", 30, 6500, 4, 0, 0));
                app.WaitOut("d3d8: SetSpeed 30\nd3d8: SetGear 4\n");
                Assert.Equal(1, Count(app, "d3d8: SetSpeed 27"));
                Assert.Equal(1, Count(app, "d3d8: SetGear 3"));
                Assert.Equal(0, Count(app, "d3d8: SetRpm 6500"));
            }
        }

        [Fact]
        public void TheShiftLightIsOnForTheRedLineModerateForTheShiftBitAndOffOtherwise()
        {
            using (var app = new App())
            {
                app.Drive();
                // Each step holds OutGauge Flags, ShowLights and the expected led: flags 256 gives
                // ON, flags 1 gives MODERATE, nothing gives OFF, and ShowLights 1 alone gives
                // MODERATE again; these reach the overlay as 2, 1, 0 and 1.
                foreach (var step in new[] { new[] { 256, 0, CfgLedVal.ON }, new[] { 1, 0, CfgLedVal.MODERATE }, new[] { 0, 0, CfgLedVal.OFF }, new[] { 0, 1, CfgLedVal.MODERATE } })
                {
                    app.Send(Packets.OutGauge("XRT", 10, 3000, 2, (ushort)step[0], (uint)step[1]));
                    App.WaitFor(() => app.State.led == step[2]);
                }
                app.WaitOut("d3d8: SetLed 2\nd3d8: SetLed 1\nd3d8: SetLed 0\nd3d8: SetLed 1\n");
            }
        }

        [Fact]
        public void ANewCarSwitchesToItsSettingsAndAnUnknownCarHidesEveryGauge()
        {
            using (var app = new App())
            {
                app.Drive();
                app.Send(Packets.OutGauge("FXO", 10, 3000, 2, 0, 0));
                App.WaitFor(() => (string)app.Form.Invoke(new Func<string>(() => app.Get<ListBox>("lbCars").SelectedItem.ToString())) == "FXO");
                Assert.False(app.State.gearVisible);
                // Assert.Same proves the current settings are the stored FXO entry itself, not a
                // copy of it.
                Assert.Same(app.Get<SortedList>("customSettings")["FXO"], app.Get("currCarSettings"));

                app.Send(Packets.OutGauge("ZZZ", 10, 3000, 2, 0, 0));
                App.WaitFor(() => app.Get<GaugeSettings>("currCarSettings").gearVisibleType == CfgVisibleVal.NO);
                var s = app.Get<GaugeSettings>("currCarSettings");
                Assert.Equal(new[] { CfgVisibleVal.NO, CfgVisibleVal.NO, CfgVisibleVal.NO }, new[] { s.speedVisibleType, s.ledVisibleType, s.rpmVisibleType });
                // The unknown car ZZZ gets settings with every gauge set to NO, while the stored
                // FXO entry keeps its YES.
                Assert.Equal(CfgVisibleVal.YES, ((GaugeSettings)app.Get<SortedList>("customSettings")["FXO"]).gearVisibleType);
                app.Send(Packets.Sta(1, 1, 1));
                app.Send(Packets.Tiny(0));
                app.Expect(3, 0);
                Assert.False(app.State.gearVisible);
            }
        }

        [Fact]
        public void PitlaneOnlyShowsTheSpeedGaugeInsideThePitLane()
        {
            using (var app = new App())
            {
                app.Drive();
                app.Ui(() => app.Get<ComboBox>("cbSpeedVisible").SelectedIndex = CfgVisibleVal.PITLANE_ONLY);
                app.Expect(3, 7);
                app.Send(Packets.Sta(1, 1, 1));
                App.WaitFor(() => !app.State.speedVisible);

                // With the positions in units where 65536 is one metre, a car at (10 m, 5 m) shows
                // the speed gauge and one at (200 m, 5 m) hides it again, while the gear gauge
                // stays shown throughout.
                app.Send(Packets.Mci(1, 10 * 65536, 5 * 65536));
                App.WaitFor(() => app.State.speedVisible);
                app.Send(Packets.Mci(1, 200 * 65536, 5 * 65536));
                App.WaitFor(() => !app.State.speedVisible);
                app.WaitOut("d3d8: SetSpeedPosSize 47 770 35\nd3d8: SetSpeedVisible 1\nd3d8: SetSpeed 0\nd3d8: SetSpeedVisible 0\n");
                Assert.True(app.State.gearVisible);
            }
        }

        [Fact]
        public void EditingTheCarInUseMovesTheOverlayAtOnce()
        {
            using (var app = new App())
            {
                app.Drive();
                app.Ui(() => app.Get<NumericUpDown>("nbSpeedX").Value = 60);
                app.WaitOut("d3d8: SetSpeedPosSize 60 770 35");
                // Editing the car in use sends the new position at once and marks the settings as
                // changed.
                Assert.True(app.Get<Button>("btnSave").Enabled);

                // Once FXO is selected in the list, edits go only into FXO's stored settings;
                // since XRT is still the car in use, no SetSpeedPosSize 61 reaches the overlay.
                app.Ui(() => app.Get<ListBox>("lbCars").SelectedItem = "FXO");
                app.Ui(() => app.Get<NumericUpDown>("nbSpeedX").Value = 61);
                Assert.Equal(61, ((GaugeSettings)app.Get<SortedList>("customSettings")["FXO"]).speedPosSize.x);
                Assert.DoesNotContain("SetSpeedPosSize 61", app.Out);
            }
        }

        [Fact]
        public void TheDigitsColourComesFromCfgTxtOrTheCustomColour()
        {
            // This test does not call Drive, so it waits for SetHwnd and needs no game connection;
            // the custom colour 102030 is read as hex 10, 20, 30, which gives 16 32 48.
            using (var app = new App("<color>102030</color>", dir => System.IO.File.WriteAllText(dir + "/cfg.txt", "Clock Text 300 0 0\r\n")))
            {
                app.WaitOut("d3d8: SetHwnd");
                app.Ui(() => app.Get<RadioButton>("rbColorCustom").Checked = true);
                app.WaitOut("d3d8: SetDigitsColor 16 32 48");
                // Exactly one SetDigitsColor line appears in all of the output, the one for the
                // custom colour.
                Assert.Equal(1, Count(app, "d3d8: SetDigitsColor .*"));
            }
        }
    }
}
