using System;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Design;

namespace DesignTools
{
    /// <summary>
    /// A control that shows a document and scrolls over it. DesignCanvas builds on it and
    /// KineticScroller moves it.
    /// </summary>
    public class ScrollHost : UserControl
    {
        private Document document;
        private PointF scrollPosition;
        private bool isActive;

        public event EventHandler ActiveChanged;

        /// <summary>Raised after a new document is shown.</summary>
        public event EventHandler DesignWasLoaded;

        public Document Document
        {
            get { return this.document; }
            set
            {
                if (this.document == value)
                    return;
                this.document = value;
                this.ScrollPosition = PointF.Empty;
                if (value != null)
                {
                    this.OnDocumentLoaded(value);
                    this.DesignWasLoaded?.Invoke(this, EventArgs.Empty);
                }
                this.Invalidate();
            }
        }

        public bool IsActive
        {
            get { return this.isActive; }
            set
            {
                if (this.isActive == value)
                    return;
                this.isActive = value;
                this.ActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsInteractive { get; set; }

        /// <summary>Set by the pan tool while it is the active tool.</summary>
        public bool AllowPanning { get; set; }

        /// <summary>Raised after the view has scrolled to a new position.</summary>
        public event EventHandler VisualDesignerPanned;

        /// <summary>Selection handles drawn over the document.</summary>
        public DrawingLayer RenderList { get; } = new DrawingLayer();

        /// <summary>Outlines drawn over the document while a tool works.</summary>
        public DrawingLayer PreviewDocument { get; } = new DrawingLayer();

        public void ShowContextMenu(Point location)
        {
            this.ContextMenuStrip?.Show(this, location);
        }

        /// <summary>Top left of the visible part of the document; kept within the document.</summary>
        public PointF ScrollPosition
        {
            get { return this.scrollPosition; }
            set
            {
                SizeF max = SizeF.Empty;
                if (this.document != null)
                    max = new SizeF(Math.Max(0, this.document.Width - this.ClientSize.Width), Math.Max(0, this.document.Height - this.ClientSize.Height));
                PointF clamped = new PointF(Math.Max(0, Math.Min(value.X, max.Width)), Math.Max(0, Math.Min(value.Y, max.Height)));
                if (clamped == this.scrollPosition)
                    return;
                this.scrollPosition = clamped;
                this.Invalidate();
                this.VisualDesignerPanned?.Invoke(this, EventArgs.Empty);
            }
        }

        public RectangleF VisibleArea
        {
            get { return new RectangleF(this.scrollPosition, this.ClientSize); }
        }

        public bool canPanWorkspace()
        {
            return this.document != null && (this.document.Width > this.ClientSize.Width || this.document.Height > this.ClientSize.Height);
        }

        protected virtual void OnDocumentLoaded(Document document)
        {
        }

        protected virtual void OnLeave()
        {
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            this.IsActive = true;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            this.IsActive = false;
            this.OnLeave();
        }
    }
}
