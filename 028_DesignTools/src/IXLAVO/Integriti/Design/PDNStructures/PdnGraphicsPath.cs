using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace IXLAVO.Integriti.Design.PDNStructures
{
    /// <summary>A GDI+ path as used by the shape elements.</summary>
    public sealed class PdnGraphicsPath : IDisposable
    {
        private GraphicsPath path;

        public PdnGraphicsPath()
            : this(new GraphicsPath())
        {
        }

        private PdnGraphicsPath(GraphicsPath path)
        {
            this.path = path;
        }

        public static GraphicsPath GetInnerPath(PdnGraphicsPath path)
        {
            return path.path;
        }

        public void InitializeAsFreeForm(PointF[] points)
        {
            path.Reset();
            path.AddLines(points);
        }

        public void AddLine(PointF pt1, PointF pt2) { path.AddLine(pt1, pt2); }
        public void AddLines(PointF[] points) { path.AddLines(points); }
        public void AddRectangle(RectangleF rect) { path.AddRectangle(rect); }
        public void AddEllipse(RectangleF rect) { path.AddEllipse(rect); }
        public void StartFigure() { path.StartFigure(); }
        public void CloseFigure() { path.CloseFigure(); }
        public void CloseAllFigures() { path.CloseAllFigures(); }
        public void Flatten() { path.Flatten(); }
        public void Widen(Pen pen) { path.Widen(pen); }
        public void Transform(Matrix matrix) { path.Transform(matrix); }
        public bool IsVisible(PointF pt) { return path.IsVisible(pt); }

        /// <summary>Fills by winding so overlapping figures count as one outlined area.</summary>
        public void Outline()
        {
            path.FillMode = FillMode.Winding;
        }

        public PdnRegion CreateRegion()
        {
            return new PdnRegion(new Region(path));
        }

        public void Draw(Graphics g, Pen pen)
        {
            g.DrawPath(pen, path);
        }

        public PdnGraphicsPath Clone()
        {
            return new PdnGraphicsPath((GraphicsPath)path.Clone());
        }

        public void Dispose()
        {
            path.Dispose();
        }
    }
}
