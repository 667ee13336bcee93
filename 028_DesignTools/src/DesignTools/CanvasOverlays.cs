using System;
using System.Collections.Generic;
using System.Drawing;
using IXLAVO.Integriti.Design.PDNStructures;

namespace DesignTools
{
    /// <summary>The drawing pass an overlay is drawn in.</summary>
    public enum Mode
    {
        Normal
    }

    /// <summary>
    /// Overlays drawn over a design canvas: selection handles and outlines. Raises Changed so the
    /// canvas can repaint.
    /// </summary>
    public class DrawingLayer
    {
        private readonly List<object> items = new List<object>();

        public event EventHandler Changed;

        public IList<object> Items
        {
            get { return this.items.AsReadOnly(); }
        }

        public void _add(NubDrawable item, bool onTop)
        {
            this.Add(item, onTop);
        }

        public void _remove(NubDrawable item)
        {
            this.Remove(item);
        }

        public void AddForPreview(OverlayShape shape, bool onTop)
        {
            this.Add(shape, onTop);
        }

        public void RemoveFromPreview(OverlayShape shape)
        {
            this.Remove(shape);
        }

        private void Add(object item, bool onTop)
        {
            if (onTop)
                this.items.Add(item);
            else
                this.items.Insert(0, item);
            this.Changed?.Invoke(this, EventArgs.Empty);
        }

        private void Remove(object item)
        {
            if (this.items.Remove(item))
                this.Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A square selection handle centred on Location.</summary>
    public class NubDrawable : IDisposable
    {
        private const float HalfSize = 4f;

        public NubDrawable(DrawingLayer layer)
        {
            this.Layer = layer;
        }

        public DrawingLayer Layer { get; private set; }

        public Mode RenderPass { get; set; }

        public PointF Location { get; set; }

        public bool _allowPreview = true;

        public bool _hit(Point xy, bool exact)
        {
            if (exact)
                return xy.X == (int)this.Location.X && xy.Y == (int)this.Location.Y;
            return Math.Abs(xy.X - this.Location.X) <= HalfSize && Math.Abs(xy.Y - this.Location.Y) <= HalfSize;
        }

        public void Dispose()
        {
            this.Layer = null;
        }
    }

    /// <summary>An outline or filled path drawn over the canvas, e.g. the box of a drag selection.</summary>
    public class OverlayShape : IDisposable
    {
        public OverlayShape(DrawingLayer layer)
        {
            this.Layer = layer;
        }

        public DrawingLayer Layer { get; private set; }

        public PdnGraphicsPath Path { get; set; }

        public bool DrawInterior { get; set; }

        public bool DrawOutline { get; set; }

        public Color OutlineColor { get; set; }

        public float OutlineThickness { get; set; }

        public bool Visible { get; set; } = true;

        public RectangleF? AreaBounds { get; set; }

        public bool AllowPreview { get; set; }

        /// <summary>What the pointer is over while the shape is drawn; callers only clear it.</summary>
        public object HoveredControl { get; set; }

        public void Dispose()
        {
            this.Path?.Dispose();
            this.Path = null;
            this.Layer = null;
        }
    }
}
