/*
 * Tests the program's standalone parts. InSimReader and OutGauge.OutGaugeReader take datagrams
 * sent over loopback and raise events. InSimWriter's bytes are checked as a bound socket receives
 * them. XmlConfig is saved and loaded, and ButtonIds, LFS.Polygon and LFS.Pitlane are checked as
 * well. Reader tests attach handlers before sending, wait for each event with a timeout, and close
 * the reader in finally, so its port can afterwards be checked as released.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using InSim;
using InSim.Enums;
using InSim.Structs;
using Tools;
using Xunit;

namespace DigitalGauges.Tests
{
    public class PartsTests
    {
        static void SendTo(int port, byte[] data)
        {
            // A new client per datagram, sent to loopback and disposed at once.
            using (var c = new UdpClient())
                c.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
        }

        /// <summary>
        /// Whether a socket that shares its port with no other can bind the port: a reader's
        /// socket left open holds it.
        /// </summary>
        static bool PortFree(int port)
        {
            using (var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ExclusiveAddressUse = true })
            {
                try
                {
                    s.Bind(new IPEndPoint(IPAddress.Any, port));
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Attaches the handler before the datagram goes out, so a fast event can't be missed. It
        /// then waits up to 3 s and, on timeout, fails with the datagram's length so the failing
        /// case can be told apart. The handler stays attached after it returns.
        /// </summary>
        static T Await<T>(Action<Action<T>> subscribe, byte[] data, int port = 31500)
        {
            T got = default(T);
            var done = new ManualResetEvent(false);
            subscribe(p => { got = p; done.Set(); });
            SendTo(port, data);
            Assert.True(done.WaitOne(3000), "no event for " + data.Length + " bytes");
            return got;
        }

        static byte[] Packet(int size, ISP type, params byte[] start)
        {
            // Builds a zero-filled packet with its size at byte 0 and its type at byte 1, and
            // start fills from byte 2. Packet(8, ISP_PFL, 0, 2, 2, 1) puts 2 and 1 at bytes 4 and
            // 5, which the PFL check reads as the little-endian flags 0x0102.
            byte[] d = new byte[size];
            d[0] = (byte)size;
            d[1] = (byte)type;
            start.CopyTo(d, 2);
            return d;
        }

        [Fact]
        public void InSimReaderRaisesEachEventWithItsParsedPacket()
        {
            var r = new InSimReader(31500);
            try
            {
                // Flags 1|4 must arrive as 5, and the 6-byte track keeps its zero padding in
                // Track.
                var sta = Await<IS_STA>(h => r.StateEvent += p => h(p), Packets.Sta(1 | 4, 7, 2, "BL1R"));
                Assert.Equal("BL1R\0\0", sta.Track);
                Assert.Equal(7, sta.ViewPLID);
                Assert.Equal(5, sta.Flags);
                Assert.Equal(RACE_TYPE.RT_QUAL, sta.RaceInProg);

                // The viewed car is the second record, so Info[1] must be parsed at its own offset
                // to give PLID 9 and both coordinates.
                var mci = Await<IS_MCI>(h => r.MultiCarInfoEvent += p => h(p), Packets.Mci(9, -65536, 131072));
                Assert.Equal(2, mci.NumC);
                Assert.Equal(9, mci.Info[1].PLID);
                Assert.Equal(-65536, mci.Info[1].X);
                Assert.Equal(131072, mci.Info[1].Y);

                var npl = Await<IS_NPL>(h => r.PlayerJoinEvent += p => h(p), Packets.Npl(4, (byte)PTYPE.REMOTE));
                Assert.Equal(4, npl.PLID);
                Assert.Equal(PTYPE.REMOTE, npl.PType);

                var og = Await<OutGaugePack>(h => r.OutGaugeEvent += p => h(p), Packets.OutGauge("XRT", 27.5f, 6500, 3, 1, 0));
                Assert.Equal("XRT", og.Car);
                Assert.Equal(27.5f, og.Speed);
                Assert.Equal(6500f, og.RPM);
                Assert.Equal(3, og.Gear);

                Assert.Equal(0, Await<IS_TINY>(h => r.KeepAliveEvent += p => h(p), Packets.Tiny(0)).SubT);
                Assert.Equal(3, Await<IS_NCN>(h => r.ConnJoinEvent += p => h(p), Packet(56, ISP.ISP_NCN, 0, 3)).UCID);
                Assert.Equal(5, Await<IS_CNL>(h => r.ConnLeaveEvent += p => h(p), Packet(8, ISP.ISP_CNL, 0, 5)).UCID);
                Assert.Equal(MSO_TYPE.MSO_PREFIX, Await<IS_MSO>(h => r.MsgOutEvent += p => h(p), Packet(136, ISP.ISP_MSO, 0, 0, 1, 2, 2)).UserType);
                Assert.Equal(6, Await<IS_PLL>(h => r.PlayerLeaveEvent += p => h(p), Packet(4, ISP.ISP_PLL, 0, 6)).PLID);
                Assert.Equal(PITLANE.PITLANE_ENTER, Await<IS_PLA>(h => r.PitlaneEvent += p => h(p), Packet(8, ISP.ISP_PLA, 0, 2, 1)).Fact);
                Assert.Equal(0x0102, Await<IS_PFL>(h => r.PlayerFlagsEvent += p => h(p), Packet(8, ISP.ISP_PFL, 0, 2, 2, 1)).Flags);
                // A 68-byte datagram with no header is routed by its size alone, and Pos[0] is
                // read as the int at offset 52.
                byte[] outSim = new byte[68];
                BitConverter.GetBytes(-3 * 65536).CopyTo(outSim, 52);
                Assert.Equal(-3 * 65536, Await<OutSimPack>(h => r.OutSimEvent += p => h(p), outSim).Pos[0]);
                // InitialRequestEvent carries no packet, so the wrapper passes true only to signal
                // that it fired.
                Await<bool>(h => r.InitialRequestEvent += () => h(true), Packets.Ver());
            }
            finally
            {
                r.Close();
            }
        }

        [Fact]
        public void InSimReaderTakesOnlyTheBlankTinyAsKeepAliveAndRoutesBySize()
        {
            var r = new InSimReader(31500);
            try
            {
                int keepAlives = 0, gauges = 0, sims = 0;
                r.KeepAliveEvent += p => keepAlives++;
                r.OutGaugeEvent += p => gauges++;
                // a handler's fault stops no later event
                r.OutSimEvent += p => { sims++; throw new InvalidOperationException(); };
                // TINY_SST is a tiny with a nonzero subtype, so it must not count as a keep-alive.
                SendTo(31500, Packets.Tiny((byte)TINY.TINY_SST));
                SendTo(31500, Packets.OutGauge("XRT", 1, 1, 1, 0, 0, 96));
                // 64 zero bytes are expected to reach OutSim, whose handler throws.
                SendTo(31500, new byte[64]);
                // a STA-typed datagram of OutGauge's size is taken as OutGauge
                byte[] big = Packets.OutGauge("XRT", 1, 1, 1, 0, 0);
                big[1] = (byte)ISP.ISP_STA;
                SendTo(31500, big);
                // Waits until the 96- and 92-byte gauges and the one OutSim have arrived. The
                // pause after gives a wrong keep-alive event time to show before zero is checked.
                App.WaitFor(() => gauges == 2 && sims == 1);
                Thread.Sleep(200);
                Assert.Equal(0, keepAlives);
            }
            finally
            {
                r.Close();
            }
            // Close must release the port, because PortFree's exclusive bind fails while the
            // reader's socket is still open.
            Assert.True(PortFree(31500));
        }

        [Fact]
        public void InSimWriterSendsEachPacketAsItsProtocolBytes()
        {
            using (var game = new UdpClient(new IPEndPoint(IPAddress.Loopback, 31501)))
            {
                // Plays the game's side on 31501, and the 3 s timeout makes a missing packet fail
                // the test instead of hanging it.
                game.Client.ReceiveTimeout = 3000;
                IPEndPoint from = null;
                var w = new InSimWriter("127.0.0.1", 31501);

                w.Send(new IS_ISI(30011, "pass", "Digital Speedo", IS_ISI_Flags.ISF_MCI));
                byte[] isi = game.Receive(ref from);
                // The ISI's 44 bytes hold the port at 4 and a ushort set from the flags at 6. The
                // password at 12 and the name at 28 are 16 zero-padded bytes each, ending at 44.
                // Byte 2 and the ushort at 10 only have to be nonzero.
                Assert.Equal(44, isi.Length);
                Assert.Equal(new byte[] { 44, 1 }, new[] { isi[0], isi[1] });
                Assert.NotEqual(0, isi[2]);
                Assert.Equal(30011, BitConverter.ToUInt16(isi, 4));
                Assert.Equal(32, BitConverter.ToUInt16(isi, 6));
                Assert.NotEqual(0, BitConverter.ToUInt16(isi, 10));
                Assert.Equal(Packets.Chars("pass", 16), Sub(isi, 12, 16));
                Assert.Equal(Packets.Chars("Digital Speedo", 16), Sub(isi, 28, 16));

                w.Send(new IS_TINY(1, TINY.TINY_NPL));
                // ReqI 1 lands in byte 2 and TINY_NPL in byte 3.
                Assert.Equal(new byte[] { 4, 3, 1, 14 }, game.Receive(ref from));

                w.Send(new IS_SMALL(0, SMALL.SMALL_SSG, 1));
                Assert.Equal(new byte[] { 8, 4, 0, 2, 1, 0, 0, 0 }, game.Receive(ref from));

                byte[] og = Packets.OutGauge("XRT", 27.5f, 6500, 3, 256, 1);
                w.Send(new OutGaugePack(og));
                // An OutGaugePack built from raw bytes must go out byte for byte, including its
                // flags and lights.
                Assert.Equal(og, game.Receive(ref from));
                w.Close();
            }
        }

        static byte[] Sub(byte[] d, int offset, int n)
        {
            byte[] b = new byte[n];
            Array.Copy(d, offset, b, 0, n);
            return b;
        }

        [Fact]
        public void OutGaugeReaderRaisesFor92And96BytesOnly()
        {
            var r = new OutGauge.OutGaugeReader(31502);
            try
            {
                var cars = new System.Collections.Concurrent.ConcurrentQueue<string>();
                // A concurrent queue is used because the handler may run on a thread other than
                // the test's. XRT's handler throws, to show that a failing handler doesn't stop
                // the next packet.
                r.OutGaugeEvent += p => { cars.Enqueue(p.Car); if (p.Car == "XRT") throw new InvalidOperationException(); };
                // 64 and 100 bytes must both be dropped, since only 92 and 96 raise the event.
                SendTo(31502, new byte[64]);
                SendTo(31502, Packets.OutGauge("FXO", 1, 1, 1, 0, 0, 100));
                SendTo(31502, Packets.OutGauge("XRT", 1, 1, 1, 0, 0));
                SendTo(31502, Packets.OutGauge("RB4", 1, 1, 1, 0, 0, 96));
                App.WaitFor(() => cars.Count == 2);
                Thread.Sleep(200);
                // The exact contents prove both the dropped sizes and the arrival order.
                Assert.Equal(new[] { "XRT", "RB4" }, cars.ToArray());
            }
            finally
            {
                r.Close();
            }
            Assert.True(PortFree(31502));
        }

        [Fact]
        public void XmlConfigWritesSavesAndLoadsValuesAndMultiples()
        {
            string file = Path.Combine(Path.GetTempPath(), "xmlcfg" + Guid.NewGuid().ToString("N") + ".cfg");
            var cfg = new XmlConfig(file);
            cfg.Write("name", "value");
            cfg.Write("port", "30011");
            cfg.WriteMultiple("gauges", "XRT", new SortedList { { "speed_x", "47" } });
            cfg.WriteMultiple("gauges", "FXO", new SortedList { { "speed_x", "10" } });
            // XRT is written again: its later values are read back, yet it still comes before FXO.
            cfg.WriteMultiple("gauges", "XRT", new SortedList { { "speed_x", "50" }, { "gear_x", "1" } });
            // The apostrophe, backslash, ampersand and angle brackets must survive the XML round
            // trip in both the id and the value.
            cfg.WriteMultiple("programs", "Bob's.exe", new SortedList { { "path", @"C:\Tom & Jerry\<1>.exe" } });
            cfg.Save();

            var read = new XmlConfig(file);
            read.Load();
            Assert.Equal("value", read.ReadString("name", "x"));
            Assert.Equal(30011, read.ReadInt("port", 0));
            string id = string.Empty;
            // ReadMultiple with a ref id walks one name's entries in order. Passing back the id
            // just returned gives the next entry, and after FXO it gives null.
            SortedList first = read.ReadMultiple("gauges", ref id);
            Assert.Equal("XRT", id);
            Assert.Equal("50", first["speed_x"]);
            Assert.Equal("1", first["gear_x"]);
            Assert.Equal("10", read.ReadMultiple("gauges", ref id)["speed_x"]);
            Assert.Equal("FXO", id);
            Assert.Null(read.ReadMultiple("gauges", ref id));
            Assert.Equal(@"C:\Tom & Jerry\<1>.exe", read.ReadMultiple("programs", ref id)["path"]);
            Assert.Equal("Bob's.exe", id);
            // The list overload returns every gauges entry at once, here 2. FXO's entry was never
            // written with gear_x.
            ArrayList all = read.ReadMultiple("gauges", new ArrayList { "gear_x" });
            Assert.Equal(2, all.Count);
            Assert.False(((SortedList)all[1]).ContainsKey("gear_x"));
            File.Delete(file);
        }

        [Fact]
        public void XmlConfigGivesTheDefaultsForMissingOrBadValuesAndFiles()
        {
            string file = Path.Combine(Path.GetTempPath(), "xmlcfg" + Guid.NewGuid().ToString("N") + ".cfg");
            var missing = new XmlConfig(file);
            // A file that doesn't exist loads as empty, so reads fall back to their defaults and
            // the list overload gives null.
            missing.Load();
            Assert.Equal(5, missing.ReadInt("port", 5));
            Assert.Null(missing.ReadMultiple("gauges", new ArrayList()));

            string text = "<settings><port>abc</port><empty></empty><tracks><bl1>x</bl1></tracks></settings>";
            File.WriteAllText(file, text);
            var bad = new XmlConfig(file);
            bad.Load();
            // Non-numeric, empty, absent and nested elements all give the default.
            Assert.Equal(5, bad.ReadInt("port", 5));
            Assert.Equal("d", bad.ReadString("empty", "d"));
            Assert.Equal("d", bad.ReadString("none", "d"));
            Assert.Equal("d", bad.ReadString("tracks", "d"));
            // saved with nothing loaded or written, the file stays as it was
            new XmlConfig(file).Save();
            Assert.Equal(text, File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void ButtonIdsHandsOutIdsFromTheStartReusingFreedOnesUpTo240()
        {
            // Ids start at 10, and the freed 11 is handed out again before a new 13. 240 is the
            // last id. Assert.Throws<Exception> needs exactly Exception, not a subtype.
            var ids = new ButtonIds(10);
            Assert.Equal(10, ids.Add());
            Assert.Equal(11, ids.Add());
            Assert.Equal(12, ids.Add());
            ids.RemoveAt(11);
            Assert.Equal(11, ids.Add());
            Assert.Equal(13, ids.Add());
            for (int id = 14; id <= 240; ++id)
                Assert.Equal(id, ids.Add());
            Assert.Throws<Exception>(() => ids.Add());
        }

        [Fact]
        public void PolygonContainsPointsInsideAndNotOnTheFarEdgesOrOutside()
        {
            // an L shape, so the bounding box alone is not enough
            var l = new LFS.Polygon(new ArrayList { new PointF(0, 0), new PointF(10, 0), new PointF(10, 5), new PointF(5, 5), new PointF(5, 10), new PointF(0, 10) });
            // (2,8) and (8,2) lie in the two arms, while (8,8) is in the corner the bounding box
            // covers but the L doesn't.
            Assert.True(l.Contains(new PointF(2, 8)));
            Assert.True(l.Contains(new PointF(8, 2)));
            Assert.False(l.Contains(new PointF(8, 8)));
            Assert.False(l.Contains(new PointF(11, 2)));
            // The near corner (0,0) counts as inside, but a point on the right edge at x = 10
            // doesn't.
            Assert.True(l.Contains(new PointF(0, 0)));
            Assert.False(l.Contains(new PointF(10, 2)));
            // Reset clears the outline, so even an earlier inside point is now outside.
            l.Reset();
            Assert.False(l.Contains(new PointF(2, 8)));
        }

        [Fact]
        public void PitlaneReadsTheTracksOutlineFromPitlaneCfg()
        {
            // Pitlane reads App.PitlaneFile, so the embedded pitlane.cfg is copied there first and
            // deleted in finally.
            using (var rs = typeof(MainForm).Assembly.GetManifestResourceStream("DigitalGauges.pitlane.cfg"))
            using (var fs = File.Create(App.PitlaneFile))
                rs.CopyTo(fs);
            try
            {
                var pitlane = new LFS.Pitlane();
                // Before any Load nothing is inside.
                Assert.False(pitlane.Contains(65536, 65536));
                pitlane.Load("BL1R\0\0");
                Assert.True(pitlane.Contains(65536, 65536));
                // BL1R's outline holds (65536, 65536) but not (-65536, 65536), and loading SO1
                // afterwards replaces it.
                Assert.False(pitlane.Contains(-65536, 65536));
                pitlane.Load("SO1\0\0\0");
                Assert.False(pitlane.Contains(65536, 65536));
            }
            finally
            {
                File.Delete(App.PitlaneFile);
            }
        }
    }
}
