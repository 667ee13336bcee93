using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace IXLAVO.Integriti.Design.PDNStructures
{
    /// <summary>A GDI+ region that can be read back as scan rectangles.</summary>
    public sealed class PdnRegion : IDisposable
    {
        private Region region;

        public PdnRegion(Rectangle rect)
            : this(new Region(rect))
        {
        }

        internal PdnRegion(Region region)
        {
            this.region = region;
        }

        public void Exclude(Rectangle rect) { region.Exclude(rect); }
        public void Union(Rectangle rect) { region.Union(rect); }
        public void Transform(Matrix matrix) { region.Transform(matrix); }

        public Rectangle GetBounds()
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                return Rectangle.Round(region.GetBounds(g));
            }
        }

        public bool IsVisible(Point pt) { return region.IsVisible(pt); }
        public bool IsVisible(Rectangle rect) { return region.IsVisible(rect); }

        public Rectangle[] GetRegionScans()
        {
            using (var identity = new Matrix())
            {
                return region.GetRegionScans(identity).Select(Rectangle.Truncate).ToArray();
            }
        }

        public Rectangle[] GetRegionScansReadOnlyInt()
        {
            return GetRegionScans();
        }

        public PdnRegion Clone()
        {
            return new PdnRegion(region.Clone());
        }

        public void Dispose()
        {
            region.Dispose();
        }
    }
}
