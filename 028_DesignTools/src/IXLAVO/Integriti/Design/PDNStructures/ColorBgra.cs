using System.Drawing;

namespace IXLAVO.Integriti.Design.PDNStructures
{
    /// <summary>A 32-bit pixel laid out as B, G, R, A in memory.</summary>
    public struct ColorBgra
    {
        public uint Bgra;

        public byte B { get { return (byte)Bgra; } }
        public byte G { get { return (byte)(Bgra >> 8); } }
        public byte R { get { return (byte)(Bgra >> 16); } }
        public byte A { get { return (byte)(Bgra >> 24); } }

        public static ColorBgra FromBgra(byte b, byte g, byte r, byte a)
        {
            return new ColorBgra { Bgra = (uint)(b | (g << 8) | (r << 16) | (a << 24)) };
        }

        public static ColorBgra FromColor(Color c)
        {
            return FromBgra(c.B, c.G, c.R, c.A);
        }

        public static ColorBgra White { get { return FromBgra(255, 255, 255, 255); } }
        public static ColorBgra Transparent { get { return FromBgra(255, 255, 255, 0); } }
    }
}
