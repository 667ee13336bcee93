/*
 * Gives an element a float width and height alongside its inherited location, and derives integer
 * bounds and size from them for hit tests, intersection checks and invalidation. Translate and
 * Scale invalidate the union of the old and new bounds with a margin and mark the element dirty.
 * Begin, end and cancel edit snapshot the geometry, so a cancelled edit restores it and a
 * committed one repaints both the old and new areas.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using DesignTools;

namespace IXLAVO.Integriti.Design.Elements
{
    /// <summary>
    /// Defines the base characteristics of any element that consumes a given area of space, it provides a size and a location
    /// to define the boundaries of the area.
    /// </summary>
    public abstract class BoundedElement : PositionedElement
    {
        private float m_width;
        private float m_height;
        private float m_storeWidth;
        private float m_storeHeight;
        private PointF m_storeLocation;
        private Rectangle m_originalBounds;

        protected BoundedElement()
        {
        }

        /// <summary>
        /// Gets/sets the width of the element.
        /// </summary>
        [Browsable(false)]
        public virtual float Width
        {
            get
            {
                return m_width;
            }
            set
            {
                // Every assignment calls the change hook, even when the value is unchanged, so
                // derived classes can follow the size.
                m_width = value;
                OnWidthChanged();
            }
        }

        /// <summary>
        /// Gets/sets the height of the element.
        /// </summary>
        [Browsable(false)]
        public virtual float Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
                OnHeightChanged();
            }
        }

        protected virtual void OnWidthChanged()
        {
        }

        protected virtual void OnHeightChanged()
        {
        }

        public override Rectangle Bounds
        {
            get
            {
                return GeometryHelper.Round(new RectangleF(Location.X, Location.Y, Width, Height));
            }
        }

        public override RectangleF VGBounds
        {
            // Vector bounds are centred: the top-left corner is the anchor plus the position minus
            // half the size.
            get { return new RectangleF((float)(VecAnchorPosition.X + VecPosition.X - VecSize.X / 2), (float)(VecAnchorPosition.Y + VecPosition.Y - VecSize.Y / 2), (float)VecSize.X, (float)VecSize.Y); }
        }

        public override Size Size
        {
            get
            {
                // Size truncates with an int cast, so a width of 10.6 gives 10.
                return new Size((int)Width, (int)Height);
            }
        }

        public override void InitializeDefaultSettings(PointF location)
        {
            base.InitializeDefaultSettings(location);

            Width = 128;
            Height = 128;
        }

        public override bool IsPointTouching(Point pt)
        {
            return Bounds.Contains(pt);
        }

        public override bool IntersectsWithBounds(Rectangle bounds)
        {
            return Bounds.IntersectsWith(bounds);
        }

        internal override void Translate(PointF delta)
        {
            Rectangle old = Bounds;

            PointF location = Location;

            Location = new PointF(location.X + delta.X, location.Y + delta.Y);

            var union = Rectangle.Union(Bounds, old);
            // The old and new areas are merged and widened by 20 on every side, so one
            // invalidation repaints both.
            union.Inflate(20, 20);
            OnInvalidated(new InvalidateEventArgs(union));

            OnNotifyDirty();
        }

        internal override bool Scale(PointF scaleDelta, PointF offsetVector)
        {
            Rectangle oldBounds = Bounds;

            // For example, a width of 100 at X 0 with scaleDelta.X 20 and offsetVector.X -1 gives
            // 80. Because the vector is negative, X moves by 100 - 80 = 20, which keeps the right
            // edge at 100. Below 10 on either axis nothing changes and false is returned.
            float regionWidth = Width + scaleDelta.X * offsetVector.X;
            float regionHeight = Height + scaleDelta.Y * offsetVector.Y;

            if (regionWidth < 10 || regionHeight < 10) //minimum 10x10 size
                return false;

            float xOffsetAmount = 0;
            float yOffsetAmount = 0;
            if (offsetVector.X < 0)
            {
                xOffsetAmount = Width - regionWidth;
            }
            if (offsetVector.Y < 0)
            {
                yOffsetAmount = Height - regionHeight;
            }

            Width = regionWidth;
            Height = regionHeight;
            Location = new PointF(Location.X + xOffsetAmount, Location.Y + yOffsetAmount);

            oldBounds.Inflate(10, 10);

            OnInvalidated(new InvalidateEventArgs(Rectangle.Union(Bounds, oldBounds)));
            OnNotifyDirty();

            return true;
        }

        internal override void OnBeginEdit()
        {
            base.OnBeginEdit();
            m_storeWidth = this.Width;
            m_storeHeight = this.Height;
            m_storeLocation = this.Location;
            m_originalBounds = this.Bounds;
        }

        internal override void OnEndEdit()
        {
            base.OnEndEdit();
            if (Width != m_storeWidth || Height != m_storeHeight || Location != m_storeLocation)
            {
                // Invalidation happens only if the geometry changed. The stored original bounds
                // are widened by 20 before being merged with the new ones.
                m_originalBounds.Inflate(20, 20);

                OnInvalidated(new InvalidateEventArgs(Rectangle.Union(Bounds, m_originalBounds)));
            }
        }

        internal override void OnCancelEdit()
        {
            base.OnCancelEdit();
            // Restores through the property setters so that the width and height hooks run.
            this.Width = m_storeWidth;
            this.Height = m_storeHeight;
            this.Location = m_storeLocation;
        }


    }
}
