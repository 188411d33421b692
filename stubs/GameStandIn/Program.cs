// Stand-in for the racing game's side of InSim and OutGauge (not the game: it draws and simulates
// nothing). It plays the game's part of the UDP protocol on loopback (../shared/PROTOCOL.md), fed
// by commands on standard input, and prints one line for every packet it receives and sends.
//
// Usage: mono GameStandIn.exe [insim port, default 29999]
// Commands, one a line:
//   sta TRACK FLAGS VIEWPLID RACEINPROG   race state, sends IS_STA (e.g. "sta BL1 1 1 1")
//   npl PLID PTYPE CAR                    a player, sends IS_NPL (e.g. "npl 1 0 XRT")
//   og CAR SPEED RPM GEAR FLAGS SHOWLIGHTS  gauge values of the OutGauge packets from then on
//   pos PLID X Y                          a player's position in CompCar units (65536 = 1 m)
//   ogport PORT                           OutGauge to PORT always, as "OutGauge Mode" does; 0 ends it
//   sleep SECONDS                         a pause
//   quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameStandIn
{
    class Player
    {
        public byte PLID;
        public byte PType;
        public string Car;
        public int X;
        public int Y;
    }

    class Program
    {
        static readonly object sync = new object();
        static UdpClient udp;
        static int programPort;
        static ushort isiFlags;
        static ushort interval;
        static bool ogOn;
        static int ogPort;
        static string track = "BL1";
        static ushort flags;
        static byte viewPLID;
        static byte raceInProg;
        static readonly List<Player> players = new List<Player>();
        static string ogCar = "XRT";
        static float ogSpeed, ogRpm;
        static byte ogGear = 1;
        static ushort ogFlags;
        static uint ogShowLights;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 29999;
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            Print("listening on InSim port {0}", port);

            new Thread(Receive) { IsBackground = true }.Start();
            new Thread(Tick) { IsBackground = true }.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (a.Length == 0)
                    continue;
                try
                {
                    if (a[0] == "quit")
                        break;
                    if (a[0] == "sleep")
                    {
                        Thread.Sleep((int)(Num(a[1]) * 1000));
                        continue;
                    }
                    lock (sync)
                        Command(a);
                }
                catch (Exception e)
                {
                    Print("bad command '{0}': {1}", line, e.Message);
                }
            }
        }

        static float Num(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        static void Command(string[] a)
        {
            switch (a[0])
            {
                case "sta":
                    track = a[1];
                    flags = ushort.Parse(a[2]);
                    viewPLID = byte.Parse(a[3]);
                    raceInProg = byte.Parse(a[4]);
                    SendSta(0);
                    break;
                case "npl":
                    Player p = players.Find(x => x.PLID == byte.Parse(a[1]));
                    if (p == null)
                        players.Add(p = new Player { PLID = byte.Parse(a[1]) });
                    p.PType = byte.Parse(a[2]);
                    p.Car = a[3];
                    SendNpl(0, p);
                    break;
                case "og":
                    ogCar = a[1];
                    ogSpeed = Num(a[2]);
                    ogRpm = Num(a[3]);
                    ogGear = byte.Parse(a[4]);
                    ogFlags = ushort.Parse(a[5]);
                    ogShowLights = uint.Parse(a[6]);
                    Print("gauge values: car={0} speed={1} rpm={2} gear={3} flags={4} showlights={5}",
                        ogCar, ogSpeed, ogRpm, ogGear, ogFlags, ogShowLights);
                    break;
                case "pos":
                    Player q = players.Find(x => x.PLID == byte.Parse(a[1]));
                    q.X = int.Parse(a[2]);
                    q.Y = int.Parse(a[3]);
                    Print("position of PLID {0}: {1},{2}", q.PLID, q.X, q.Y);
                    break;
                case "ogport":
                    ogPort = int.Parse(a[1]);
                    Print("OutGauge port {0}", ogPort);
                    break;
                default:
                    throw new Exception("unknown command");
            }
        }

        static void Receive()
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] d;
                try
                {
                    d = udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    // an ICMP "port unreachable" from an earlier send
                    continue;
                }
                if (d.Length < 4)
                    continue;
                lock (sync)
                    Handle(d);
            }
        }

        static void Handle(byte[] d)
        {
            switch (d[1])
            {
                case 1:
                    programPort = BitConverter.ToUInt16(d, 4);
                    isiFlags = BitConverter.ToUInt16(d, 6);
                    interval = BitConverter.ToUInt16(d, 10);
                    Print("recv ISI ReqI={0} UDPPort={1} Flags={2} Interval={3} Admin='{4}' IName='{5}'", d[2],
                        programPort, isiFlags, interval, Text(d, 12, 16), Text(d, 28, 16));
                    if (d[2] != 0)
                        Send(Packet(20, 2, d[2], 0, w =>
                        {
                            w.Write(Chars("0.6T", 8));
                            w.Write(Chars("S3", 6));
                            w.Write((ushort)9);
                        }), "VER");
                    break;
                case 3:
                    Print("recv TINY ReqI={0} SubT={1}", d[2], d[3]);
                    if (d[3] == 7)
                        SendSta(d[2]);
                    else if (d[3] == 14)
                        players.ForEach(p => SendNpl(d[2], p));
                    else if (d[3] == 2)
                    {
                        programPort = 0;
                        ogOn = false;
                    }
                    break;
                case 4:
                    Print("recv SMALL ReqI={0} SubT={1} UVal={2}", d[2], d[3], BitConverter.ToUInt32(d, 4));
                    // In the game, UVal also sets the time between OutGauge packets; here any
                    // nonzero value only switches them on, and Tick sends one every 200 ms.
                    if (d[3] == 2)
                        ogOn = BitConverter.ToUInt32(d, 4) > 0;
                    break;
                default:
                    Print("recv {0} bytes, type {1}", d.Length, d[1]);
                    break;
            }
        }

        static void Tick()
        {
            DateTime nextKeepAlive = DateTime.Now.AddSeconds(30), nextMci = DateTime.Now, nextOg = DateTime.Now;
            while (true)
            {
                Thread.Sleep(20);
                lock (sync)
                {
                    DateTime now = DateTime.Now;
                    if (programPort != 0 && now >= nextKeepAlive)
                    {
                        Send(Packet(4, 3, 0, 0, w => { }), "TINY keep-alive");
                        nextKeepAlive = now.AddSeconds(30);
                    }
                    if (programPort != 0 && (isiFlags & 32) != 0 && interval > 0 && now >= nextMci)
                    {
                        SendMci();
                        nextMci = now.AddMilliseconds(interval);
                    }
                    if ((ogPort != 0 || (ogOn && programPort != 0)) && now >= nextOg)
                    {
                        SendOutGauge();
                        nextOg = now.AddMilliseconds(200);
                    }
                }
            }
        }

        static void SendSta(byte reqI)
        {
            Send(Packet(28, 5, reqI, 0, w =>
            {
                w.Write(1f);
                w.Write(flags);
                w.Write((byte)0);
                w.Write(viewPLID);
                w.Write((byte)players.Count);
                w.Write((byte)1);
                w.Write((byte)0);
                w.Write(raceInProg);
                w.Write(new byte[4]);
                w.Write(Chars(track, 6));
                w.Write((ushort)0);
            }), string.Format("STA Track={0} Flags={1} ViewPLID={2} RaceInProg={3}", track, flags, viewPLID, raceInProg));
        }

        static void SendNpl(byte reqI, Player p)
        {
            Send(Packet(76, 21, reqI, p.PLID, w =>
            {
                w.Write((byte)0);
                w.Write(p.PType);
                w.Write((ushort)0);
                w.Write(Chars("Player " + p.PLID, 24));
                w.Write(Chars("", 8));
                w.Write(Chars(p.Car, 4));
                w.Write(new byte[32]);
            }), string.Format("NPL PLID={0} PType={1} CName={2}", p.PLID, p.PType, p.Car));
        }

        static void SendMci()
        {
            int n = Math.Min(players.Count, 8);
            Send(Packet(4 + n * 28, 38, 0, (byte)n, w =>
            {
                for (int i = 0; i < n; ++i)
                {
                    w.Write(new byte[4]);
                    w.Write(players[i].PLID);
                    w.Write((byte)(i + 1));
                    w.Write((ushort)0);
                    w.Write(players[i].X);
                    w.Write(players[i].Y);
                    w.Write(new byte[12]);
                }
            }), "MCI NumC=" + n + (n > 0 ? string.Format(" first PLID={0} X={1} Y={2}", players[0].PLID, players[0].X, players[0].Y) : ""));
        }

        static void SendOutGauge()
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((uint)Environment.TickCount);
            w.Write(Chars(ogCar, 4));
            w.Write(ogFlags);
            w.Write(ogGear);
            w.Write(viewPLID);
            w.Write(ogSpeed);
            w.Write(ogRpm);
            w.Write(new byte[20]);
            w.Write(0u);
            w.Write(ogShowLights);
            w.Write(new byte[12]);
            w.Write(Chars("", 16));
            w.Write(Chars("", 16));
            int port = ogPort != 0 ? ogPort : programPort;
            Send(m.ToArray(), string.Format("OutGauge to {0}: Car={1} Speed={2} RPM={3} Gear={4} Flags={5} ShowLights={6}",
                port, ogCar, ogSpeed, ogRpm, ogGear, ogFlags, ogShowLights), port);
        }

        /// <summary>
        /// An InSim packet: Size, Type, ReqI, a fourth byte, then what body writes.
        /// </summary>
        static byte[] Packet(int size, byte type, byte reqI, byte fourth, Action<BinaryWriter> body)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)size);
            w.Write(type);
            w.Write(reqI);
            w.Write(fourth);
            body(w);
            return m.ToArray();
        }

        static void Send(byte[] data, string what, int port = 0)
        {
            port = port != 0 ? port : programPort;
            if (port == 0)
            {
                Print("not sent (no program): {0}", what);
                return;
            }
            udp.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
            Print("send {0}", what);
        }

        static byte[] Chars(string s, int n)
        {
            byte[] b = new byte[n];
            Encoding.ASCII.GetBytes(s, 0, Math.Min(s.Length, n), b, 0);
            return b;
        }

        static string Text(byte[] d, int offset, int n)
        {
            return Encoding.ASCII.GetString(d, offset, n).TrimEnd('\0');
        }

        static void Print(string format, params object[] args)
        {
            Console.WriteLine("game: " + format, args);
        }
    }
}
