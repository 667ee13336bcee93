namespace IXLAVO.Integriti.Design.PDNStructures
{
    public static class PixelOps
    {
        /// <summary>Blends a source pixel (lhs = destination, rhs = source) into one result.</summary>
        public abstract class BinaryPixelOp
        {
            public abstract ColorBgra Apply(ColorBgra lhs, ColorBgra rhs);
        }

        /// <summary>Source-over blend.</summary>
        public class NormalBlendOp : BinaryPixelOp
        {
            public override ColorBgra Apply(ColorBgra lhs, ColorBgra rhs)
            {
                return Blend(lhs, rhs, rhs.A);
            }

            protected static ColorBgra Blend(ColorBgra lhs, ColorBgra rhs, int srcAlpha)
            {
                if (srcAlpha <= 0)
                    return lhs;
                int dstAlpha = lhs.A * (255 - srcAlpha) / 255;
                int outAlpha = srcAlpha + dstAlpha;
                if (outAlpha == 0)
                    return ColorBgra.FromBgra(0, 0, 0, 0);
                return ColorBgra.FromBgra(
                    (byte)((rhs.B * srcAlpha + lhs.B * dstAlpha) / outAlpha),
                    (byte)((rhs.G * srcAlpha + lhs.G * dstAlpha) / outAlpha),
                    (byte)((rhs.R * srcAlpha + lhs.R * dstAlpha) / outAlpha),
                    (byte)outAlpha);
            }
        }
    }
}

namespace DesignTools
{
    using IXLAVO.Integriti.Design.PDNStructures;

    /// <summary>Source-over blend with the source alpha scaled by a fixed opacity.</summary>
    public class NormalOpacityBlendOp : PixelOps.NormalBlendOp
    {
        private readonly int opacity;

        public NormalOpacityBlendOp(int opacity)
        {
            this.opacity = opacity;
        }

        public override ColorBgra Apply(ColorBgra lhs, ColorBgra rhs)
        {
            return Blend(lhs, rhs, rhs.A * opacity / 255);
        }
    }
}
