/*
 * Builds the game's packets as raw byte arrays, which the tests send to the readers or compare
 * with what the program sends. Each builder writes its fields in order through a little-endian
 * BinaryWriter and pads fixed-width text with zeros. Where the layout has a length byte, it comes
 * first and equals the sum of the fields. For example, Ver's 4 header bytes plus 8, 6 and 2 make
 * the 20 at its start.
 */
using System;
using System.IO;
using System.Text;

namespace DigitalGauges.Tests
{
    /// <summary>
    /// The game's packets as PROTOCOL.md lays them out, byte by byte.
    /// </summary>
    public static class Packets
    {
        /// <summary>
        /// Runs body against a writer over a fresh memory stream and returns everything the writer
        /// put there.
        /// </summary>
        public static byte[] Build(Action<BinaryWriter> body)
        {
            var m = new MemoryStream();
            body(new BinaryWriter(m));
            return m.ToArray();
        }

        /// <summary>
        /// Builds a fixed-width ASCII field padded with zeros. "BL1R" with n = 6 gives B, L, 1, R,
        /// 0, 0. A string longer than n throws rather than being cut.
        /// </summary>
        public static byte[] Chars(string s, int n)
        {
            byte[] b = new byte[n];
            Encoding.ASCII.GetBytes(s, 0, s.Length, b, 0);
            return b;
        }

        public static byte[] Ver()
        {
            return Build(w => { w.Write(new byte[] { 20, 2, 1, 0 }); w.Write(Chars("0.6T", 8)); w.Write(Chars("S3", 6)); w.Write((ushort)9); });
        }

        public static byte[] Tiny(byte subT)
        {
            return new byte[] { 4, 3, 0, subT };
        }

        public static byte[] Sta(int flags, byte viewPLID, byte raceInProg, string track = "BL1")
        {
            return Build(w =>
            {
                // The fields after this header are 4 + 2 + 10 + 6 + 2 bytes, which with the header
                // gives the 28 written first.
                w.Write(new byte[] { 28, 5, 0, 0 });
                w.Write(1f);
                // Only the low 16 bits of flags fit in the field.
                w.Write((ushort)flags);
                w.Write(new byte[] { 0, viewPLID, 1, 1, 0, raceInProg, 0, 0, 0, 0 });
                w.Write(Chars(track, 6));
                w.Write(new byte[] { 0, 0 });
            });
        }

        public static byte[] Npl(byte plid, byte ptype)
        {
            // The 6 set bytes plus 70 zeros make the 76 in the first byte; only plid and ptype
            // carry values.
            return Build(w => { w.Write(new byte[] { 76, 21, 0, plid, 0, ptype }); w.Write(new byte[70]); });
        }

        public static byte[] Mci(byte plid, int x, int y)
        {
            return Build(w =>
            {
                // Two 28-byte car records follow the 4-byte header, so the length is 60 and byte 3
                // holds the car count, 2.
                w.Write(new byte[] { 4 + 28 * 2, 38, 0, 2 });
                // another car first, so the viewed one has to be looked up
                w.Write(new byte[28]);
                // The second record carries plid in its fifth byte, then X and Y as ints after the
                // first 8 bytes, and 12 zeros finish its 28.
                w.Write(new byte[] { 0, 0, 0, 0, plid, 1, 0, 0 });
                w.Write(x);
                w.Write(y);
                w.Write(new byte[12]);
            });
        }

        /// <summary>
        /// The fields add up to 92 bytes and size adds zeros past that, so 96 gives the longer
        /// form. A size under 92 throws on the negative array length.
        /// </summary>
        public static byte[] OutGauge(string car, float speed, float rpm, byte gear, ushort flags, uint showLights, int size = 92)
        {
            return Build(w =>
            {
                w.Write(1234u);
                w.Write(Chars(car, 4));
                w.Write(flags);
                w.Write(gear);
                w.Write((byte)1);
                w.Write(speed);
                w.Write(rpm);
                w.Write(new byte[24]);
                w.Write(showLights);
                w.Write(new byte[12]);
                w.Write(Chars("display one", 16));
                w.Write(Chars("display two", 16));
                w.Write(new byte[size - 92]);
            });
        }
    }
}
