using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DigitalGauges.Tests
{
    public class WindowTests
    {
        [Fact]
        public void StartOpensTheTabsWritesPitlaneCfgAndConnects()
        {
            using (var app = new App())
            {
                var tabs = app.Get<TabControl>("tcPages");
                Assert.Equal(new[] { "Connection", "Gauges", "Startup" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text });
                Assert.Equal("not connected", app.Status);
                Assert.Contains("<bl1>", File.ReadAllText(App.PitlaneFile));
                Assert.Equal(0, app.Get<ListBox>("lbCars").SelectedIndex);
                byte[] isi = app.Expect(1);
                Assert.Equal(30011, BitConverter.ToUInt16(isi, 4));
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
                app.Expect(3, 14);
                app.Expect(3, 7);
                App.WaitFor(() => app.Status == "connected");
                Assert.False(app.Get<Timer>("timerConnect").Enabled);

                app.Send(Packets.Tiny(0));
                Assert.Equal(Packets.Tiny(0), app.Expect(3, 0));

                app.Close();
                Assert.Equal(0u, BitConverter.ToUInt32(app.Expect(4, 2), 4));
                app.Expect(3, 2);
            }
        }
    }
}
