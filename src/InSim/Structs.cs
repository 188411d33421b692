/*
 * Declares byte-exact layouts for InSim, OutGauge and OutSim packets, along with flag constants.
 * Every struct uses sequential layout with Pack = 1, so the fields' order and widths alone fix
 * each byte offset. Received packets are read through a constructor taking a byte array, which
 * replaces the whole struct with the result of Tools.DataConverter.DataToPacket. Outgoing packets
 * (IS_ISI, IS_TINY, IS_SMALL) are built by constructors that write their own Size and Type. Fixed
 * text fields are either marshalled as ANSI strings or kept as raw bytes that a property decodes
 * on each read, so changing one field's type or position shifts every later offset.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using InSim.Enums;

namespace InSim.Structs
{
#pragma warning disable 1591

    /// <summary>
    /// Bits of IS_STA.Flags.
    /// </summary>
    public static class IS_STA_Flags
    {
        /// <summary>
        /// Each value is a distinct power of two, so several states can be combined in one Flags
        /// value and tested with &amp;, e.g. (Flags &amp; ISS_PAUSED) != 0.
        /// </summary>
        public const int ISS_GAME = 1;
        public const int ISS_REPLAY = 2;
        public const int ISS_PAUSED = 4;
        // The protocol gives these no value; each takes a bit that it leaves unused. No bit of the
        // 16-bit word is left for ISS_SPECTATE, so no packet sets it.
        public const int ISS_VIEW_SPECIAL = 16;
        /// <summary>
        /// 32768 is bit 15, the top bit of the 16-bit IS_STA.Flags word.
        /// </summary>
        public const int ISS_LOADING = 32768;
        public const int ISS_SPECTATE = 65536;
    }

    public static class IS_ISI_Flags
    {
        /// <summary>
        /// Cast to ushort so it can be passed straight to the 16-bit flags argument of the IS_ISI
        /// constructor.
        /// </summary>
        public const ushort ISF_MCI = (ushort)ISF.ISF_MCI;
    }

    /// <summary>
    /// Sent to the game's InSim port to start the link.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct IS_ISI
    {
        /// <summary>
        /// The field widths add up to 44 bytes: four single bytes, two ushorts, two bytes, one
        /// ushort and two 16-byte names; the constructor writes that total into Size.
        /// </summary>
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte Zero;
        public ushort UDPPort;
        public ushort Flags;
        public byte Sp0;
        public byte Prefix;
        /// <summary>
        /// At the 250 set by the constructor, this gives four MCI packets a second.
        /// </summary>
        public ushort Interval;
        /// <summary>
        /// ByValTStr keeps room for a terminating zero, so at most 15 characters of Admin or IName
        /// are sent and longer strings are cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string Admin;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string IName;

        /// <summary>
        /// Only the port, flags and the two names come from the caller; header, spare bytes and
        /// interval are fixed, so every link asks for IS_VER and the same MCI rate.
        /// </summary>
        public IS_ISI(ushort udpPort, string admin, string iName, ushort flags)
        {
            // Must equal the marshalled length; 44 matches the sum of the field widths.
            Size = 44;
            Type = (byte)ISP.ISP_ISI;
            // A non-zero ReqI makes the game answer with IS_VER.
            ReqI = 1;
            Zero = 0;
            UDPPort = udpPort;
            Flags = flags;
            Sp0 = 0;
            Prefix = 0;
            // Milliseconds between MCI packets; with 0 the game sends none.
            Interval = 250;
            Admin = admin;
            IName = iName;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct IS_VER
    {
        /// <summary>
        /// The layout totals 20 bytes: a 4-byte header, strings of 8 and 6 bytes, then the 2-byte
        /// InSimVer.
        /// </summary>
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte Zero;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Version;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string Product;
        public ushort InSimVer;

        public IS_VER(byte[] data)
        {
            // Assigning the whole struct at once gives every field a value, which a struct
            // constructor must do before it returns.
            this = Tools.DataConverter.DataToPacket<IS_VER>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IS_TINY
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte SubT;

        public IS_TINY(byte reqI, TINY subT)
        {
            // The packet is only the four header bytes, so Size is fixed at 4.
            Size = 4;
            Type = (byte)ISP.ISP_TINY;
            ReqI = reqI;
            SubT = (byte)subT;
        }

        public IS_TINY(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_TINY>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IS_SMALL
    {
        /// <summary>
        /// A 4-byte header followed by the 4-byte UVal makes 8 bytes, the value written to Size
        /// below.
        /// </summary>
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte SubT;
        public uint UVal;

        public IS_SMALL(byte reqI, SMALL subT, uint uVal)
        {
            Size = 8;
            Type = (byte)ISP.ISP_SMALL;
            ReqI = reqI;
            SubT = (byte)subT;
            UVal = uVal;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IS_STA
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte Zero;
        public float ReplaySpeed;
        /// <summary>
        /// Holds the IS_STA_Flags bits; ISS_SPECTATE cannot appear here because it lies above bit
        /// 15.
        /// </summary>
        public ushort Flags;
        public byte InGameCam;
        public byte ViewPLID;
        public byte NumP;
        public byte NumConns;
        public byte NumFinished;
        /// <summary>
        /// The underlying width of RACE_TYPE sets how many bytes this field takes, so the offsets
        /// of every field after it depend on that enum.
        /// </summary>
        public RACE_TYPE RaceInProg;
        public byte QualMins;
        public byte RaceLaps;
        public byte Spare2;
        public byte Spare3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        byte[] track;
        public byte Weather;
        public WIND Wind;

        /// <summary>
        /// All six bytes, zero padding included.
        /// </summary>
        public string Track { get { return Encoding.Default.GetString(track); } }

        public IS_STA(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_STA>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct IS_NCN
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        /// <summary>
        /// The layout totals 4 + 24 + 24 + 4 = 56 bytes; each name field is read only up to its
        /// first zero byte.
        /// </summary>
        public byte UCID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string UName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PName;
        public byte Admin;
        public byte Total;
        public byte Flags;
        public byte Sp3;

        public IS_NCN(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_NCN>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IS_CNL
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte UCID;
        public byte Reason;
        public byte Total;
        public byte Sp2;
        public byte Sp3;

        public IS_CNL(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_CNL>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct IS_MSO
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte Zero;
        public byte UCID;
        public byte PLID;
        /// <summary>
        /// Kept as a raw byte so the field stays one byte wide; UserType casts it to MSO_TYPE on
        /// every read.
        /// </summary>
        byte userType;
        public byte TextStart;
        /// <summary>
        /// An 8-byte header plus 128 bytes of text makes 136 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Msg;

        public MSO_TYPE UserType { get { return (MSO_TYPE)userType; } }

        public IS_MSO(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_MSO>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct IS_NPL
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte PLID;
        public byte UCID;
        public PTYPE PType;
        public ushort Flags;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Plate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string CName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string SName;
        /// <summary>
        /// Read as four separate bytes rather than as text.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Tyres;
        public byte H_Mass;
        public byte H_TRes;
        public byte Model;
        public byte Pass;
        /// <summary>
        /// A 4-byte int in the middle of the layout; dropping it would move SetF and every field
        /// after it four bytes earlier.
        /// </summary>
        public int Spare;
        public byte SetF;
        public byte NumP;
        public byte Sp2;
        public byte Sp3;

        public IS_NPL(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_NPL>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IS_PLL
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte PLID;

        public IS_PLL(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_PLL>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IS_PLA
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte PLID;
        public PITLANE Fact;
        public byte Sp1;
        public byte Sp2;
        public byte Sp3;

        public IS_PLA(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_PLA>(data);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IS_PFL
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte PLID;
        public ushort Flags;
        public ushort Spare;

        public IS_PFL(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_PFL>(data);
        }
    }

    /// <summary>
    /// One car of IS_MCI; X, Y and Z in 1/65536 metre.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CompCar
    {
        /// <summary>
        /// Each CompCar takes 28 bytes: 2 + 2 + four single bytes + 12 for X, Y and Z + 8 for the
        /// last four fields.
        /// </summary>
        public ushort Node;
        public ushort Lap;
        public byte PLID;
        public byte Position;
        public byte Info;
        public byte Sp3;
        /// <summary>
        /// Signed, so a position can lie on either side of the origin; X = 131072 is 131072 / 65536
        /// = 2 metres.
        /// </summary>
        public int X;
        public int Y;
        public int Z;
        public ushort Speed;
        public ushort Direction;
        public ushort Heading;
        /// <summary>
        /// The only signed 16-bit field in the struct, so AngVel can be negative where the ushort
        /// fields above cannot.
        /// </summary>
        public short AngVel;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IS_MCI
    {
        public byte Size;
        public byte Type;
        public byte ReqI;
        public byte NumC;
        /// <summary>
        /// Room for the 8 cars a packet can hold; only the first NumC are valid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public CompCar[] Info;

        /// <summary>
        /// The full layout is 4 + 8 × 28 = 228 bytes, whatever NumC says.
        /// </summary>
        public IS_MCI(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<IS_MCI>(data);
        }
    }

    /// <summary>
    /// The 92-byte OutGauge packet; the text fields stay raw bytes, so a packet is sent on as it
    /// came.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OutGaugePack
    {
        /// <summary>
        /// The fields total 92 bytes: 4 + 4 car bytes + 2 + 2 single bytes + seven floats (28) +
        /// two uints (8) + three floats (12) + two 16-byte displays (32).
        /// </summary>
        public uint Time;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        byte[] car;
        public ushort Flags;
        public byte Gear;
        public byte PLID;
        public float Speed;
        public float RPM;
        public float Turbo;
        public float EngTemp;
        public float Fuel;
        public float OilPressure;
        public float OilTemp;
        public uint DashLights;
        public uint ShowLights;
        public float Throttle;
        public float Brake;
        public float Clutch;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Display1;
        /// <summary>
        /// Both displays stay as 16 raw bytes each; nothing here decodes them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Display2;

        /// <summary>
        /// The car's name without its zero padding, e.g. "XRT".
        /// </summary>
        public string Car { get { return Encoding.Default.GetString(car).TrimEnd('\0'); } }

        public OutGaugePack(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<OutGaugePack>(data);
        }
    }

    /// <summary>
    /// The 64-byte OutSim packet; Pos in 1/65536 metre.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OutSimPack
    {
        /// <summary>
        /// The fields total 64 bytes: 4 for Time, then five groups of three 4-byte values (AngVel,
        /// Heading/Pitch/Roll, Accel, Vel and Pos).
        /// </summary>
        public uint Time;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] AngVel;
        public float Heading;
        public float Pitch;
        public float Roll;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] Accel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] Vel;
        /// <summary>
        /// Unlike the other triples, these are ints; dividing by 65536 gives metres, so a value of
        /// 65536 is one metre.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] Pos;

        public OutSimPack(byte[] data)
        {
            this = Tools.DataConverter.DataToPacket<OutSimPack>(data);
        }
    }

#pragma warning restore 1591
}
