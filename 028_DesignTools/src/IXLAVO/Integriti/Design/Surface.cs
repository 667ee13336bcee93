using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using DesignTools;
using IXLAVO.Integriti.Design.PDNStructures;

namespace IXLAVO.Integriti.Design
{
    /// <summary>A 32-bit BGRA pixel buffer in unmanaged memory that elements render into.</summary>
    public sealed class Surface : IDisposable
    {
        private IntPtr scan0;
        private readonly int stride;

        public Surface(Size size)
        {
            Size = size;
            stride = size.Width * 4;
            scan0 = Marshal.AllocHGlobal(Math.Max(1, stride * size.Height));
            Scaling = ZoomFactor.One;
        }

        public Size Size { get; private set; }
        public int Width { get { return Size.Width; } }
        public int Height { get { return Size.Height; } }
        public Rectangle Bounds { get { return new Rectangle(Point.Empty, Size); } }

        /// <summary>The zoom at which the document is rendered into this surface.</summary>
        public ZoomFactor Scaling { get; set; }

        public IntPtr GetRowAddress(int y)
        {
            return scan0 + y * stride;
        }

        private unsafe ColorBgra* PointAddress(int x, int y)
        {
            return (ColorBgra*)GetRowAddress(y) + x;
        }

        public void Clear(ColorBgra color)
        {
            Clear(Bounds, color);
        }

        public unsafe void Clear(Rectangle rect, ColorBgra color)
        {
            rect.Intersect(Bounds);
            for (int y = rect.Top; y < rect.Bottom; y++)
                for (int x = rect.Left; x < rect.Right; x++)
                    *PointAddress(x, y) = color;
        }

        public static Surface CopyFromBitmap(Bitmap bitmap)
        {
            var surface = new Surface(bitmap.Size);
            using (Bitmap view = surface.RedrawBitmap())
            using (Graphics g = Graphics.FromImage(view))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.DrawImage(bitmap, surface.Bounds);
            }
            return surface;
        }

        /// <summary>A bitmap over this surface's pixels; drawing on it draws on the surface.</summary>
        public Bitmap RedrawBitmap()
        {
            return new Bitmap(Width, Height, stride, PixelFormat.Format32bppArgb, scan0);
        }

        /// <summary>Blends src's srcRoi onto dstRoi of this surface (both the same size).</summary>
        public unsafe void CompositeSurface(Surface src, Rectangle dstRoi, Rectangle srcRoi, PixelOps.BinaryPixelOp op)
        {
            for (int y = 0; y < dstRoi.Height; y++)
                for (int x = 0; x < dstRoi.Width; x++)
                {
                    ColorBgra* dst = PointAddress(dstRoi.X + x, dstRoi.Y + y);
                    *dst = op.Apply(*dst, *src.PointAddress(srcRoi.X + x, srcRoi.Y + y));
                }
        }

        /// <summary>Blends src's srcRoi stretched onto dstRoi of this surface, sampling the nearest source pixel.</summary>
        public unsafe void TileSurface(Quadrant sampling, Surface src, Rectangle dstRoi, Rectangle srcRoi, PixelOps.BinaryPixelOp op)
        {
            if (dstRoi.Width <= 0 || dstRoi.Height <= 0 || srcRoi.Width <= 0 || srcRoi.Height <= 0)
                return;
            for (int y = 0; y < dstRoi.Height; y++)
            {
                int sy = Math.Min(src.Height - 1, srcRoi.Y + y * srcRoi.Height / dstRoi.Height);
                for (int x = 0; x < dstRoi.Width; x++)
                {
                    int sx = Math.Min(src.Width - 1, srcRoi.X + x * srcRoi.Width / dstRoi.Width);
                    ColorBgra* dst = PointAddress(dstRoi.X + x, dstRoi.Y + y);
                    *dst = op.Apply(*dst, *src.PointAddress(sx, sy));
                }
            }
        }

        public void Dispose()
        {
            if (scan0 != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(scan0);
                scan0 = IntPtr.Zero;
            }
        }
    }
}
