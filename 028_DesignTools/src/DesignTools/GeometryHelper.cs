using System;
using System.Drawing;
using IXLAVO.Integriti.Design.PDNStructures;

namespace DesignTools
{
    /// <summary>Rectangle and region arithmetic used by the document and its elements.</summary>
    public static class GeometryHelper
    {
        /// <summary>The smallest whole-pixel rectangle containing rect.</summary>
        public static Rectangle ToRectangle(RectangleF rect)
        {
            return Rectangle.Ceiling(rect);
        }

        public static Rectangle Round(RectangleF rect)
        {
            return Rectangle.Round(rect);
        }

        /// <summary>The rectangle spanned by two corner points, in either order.</summary>
        public static RectangleF CreatePointToPointRectangleF(PointF a, PointF b)
        {
            return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        public static RectangleF CreatePointToPointRectangle(PointF a, PointF b)
        {
            return CreatePointToPointRectangleF(a, b);
        }

        public static RectangleF RectangleBetween(PointF a, PointF b)
        {
            return CreatePointToPointRectangleF(a, b);
        }

        public static RectangleF BetweenAsRect(this PointF a, PointF b)
        {
            return CreatePointToPointRectangleF(a, b);
        }

        public static Rectangle ToClosestRectangle(this RectangleF rect)
        {
            return Rectangle.Round(rect);
        }

        /// <summary>The union of length rectangles starting at startIndex.</summary>
        public static PdnRegion CreateRegion(Rectangle[] rects, int startIndex, int length)
        {
            var region = new PdnRegion(Rectangle.Empty);
            for (int i = startIndex; i < startIndex + length; i++)
                region.Union(rects[i]);
            return region;
        }

        /// <summary>Cuts rect into horizontal bands, one per slot of chunks, covering it without gaps.</summary>
        public static void SplitRectangle(Rectangle rect, Rectangle[] chunks)
        {
            for (int i = 0; i < chunks.Length; i++)
            {
                int top = rect.Top + rect.Height * i / chunks.Length;
                int bottom = rect.Top + rect.Height * (i + 1) / chunks.Length;
                chunks[i] = Rectangle.FromLTRB(rect.Left, top, rect.Right, bottom);
            }
        }
    
        /// <summary>The vector from b to a.</summary>
        public static PointF Subtract(PointF a, PointF b)
        {
            return new PointF(a.X - b.X, a.Y - b.Y);
        }

        /// <summary>Straight-line distance between two points.</summary>
        public static float Distance(PointF a, PointF b)
        {
            return (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
        }

        /// <summary>
        /// The square with a corner at start and a side as long as the larger extent to end,
        /// lying on end's side of start.
        /// </summary>
        public static RectangleF GetSquare(PointF start, PointF end)
        {
            float side = Math.Max(Math.Abs(end.X - start.X), Math.Abs(end.Y - start.Y));
            float x = end.X < start.X ? start.X - side : start.X;
            float y = end.Y < start.Y ? start.Y - side : start.Y;
            return new RectangleF(x, y, side, side);
        }

        /// <summary>The point on the line from origin through point, at factor times its distance.</summary>
        public static float Extrapolate(float origin, float point, float factor)
        {
            return origin + (point - origin) * factor;
        }

        /// <summary>The nearest grid corner to pt, for a grid of the given block size.</summary>
        public static Point SnapToGrid(Point pt, int blockWidth, int blockHeight)
        {
            if (blockWidth <= 0 || blockHeight <= 0)
                return pt;
            return new Point((int)Math.Round(pt.X / (double)blockWidth) * blockWidth, (int)Math.Round(pt.Y / (double)blockHeight) * blockHeight);
        }

        /// <summary>The rectangle with a and b as opposite corners, in either order.</summary>
        public static Rectangle GenerateSafeRectangle(Point a, Point b)
        {
            return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }
}
}
