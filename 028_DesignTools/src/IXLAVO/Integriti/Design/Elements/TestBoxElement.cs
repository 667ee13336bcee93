/*
 * A box that changes colour at random, filled over its bounds. Start creates a System.Threading
 * timer whose callback runs on a thread pool thread. Each tick picks a random ARGB colour, builds
 * a new brush and invalidates the bounds. RenderImpl fills the part of the scaled bounds that lies
 * inside the render region with the current brush.
 */
using DesignTools;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

namespace IXLAVO.Integriti.Design.Elements
{
    public class TestBoxElement : BoundedElement
    {
        private Timer timer;
        private Random rand = new Random();
        private Color color = Color.Yellow;
        private Brush brush = new SolidBrush(Color.Blue);

        public TestBoxElement(int width, int height)
        {
            Width = width;
            Height = height;
        }

        #region Overridden Methods

        public override ElementTypes ElementType
        {
            get { return ElementTypes.TestBoxElement; }
        }

        #endregion

        public void Start(int seed)
        {
            Seed(seed);
            Start();
        }

        public void Start()
        {
            // The first tick comes after 1000 to 2999 ms, because the upper bound of Next is
            // exclusive, and later ticks come every 1000 ms. Calling Start again replaces the
            // timer reference.
            timer = new Timer(Callback, null, rand.Next(1000, 3000), 1000);
        }

        public void Seed(int seed)
        {
            // Seeding before Start makes the start delay and the colour sequence repeatable.
            rand = new Random(seed);
        }

        public void Callback(object state)
        {
            // Next(0, 255) yields 0 to 254, so each channel, alpha included, is below 255 and the
            // fill is never fully opaque.
            color = Color.FromArgb(rand.Next(0, 255), rand.Next(0, 255), rand.Next(0, 255), rand.Next(0, 255));
            brush = new SolidBrush(color);
            OnInvalidated(new System.Windows.Forms.InvalidateEventArgs(Bounds));

        }

        protected override void RenderImpl(SurfaceRenderer args, Rectangle roi, Rectangle scaledRoi)
        {
            var scaleBounds = args.Surface.Scaling.ScaleRectangle(Bounds);
            // Fills only the part of the scaled bounds inside the render region.
            var scaledRect = Rectangle.Intersect(scaledRoi, scaleBounds);

            CompileBlendOp();

            lock (args.syncRoot)
            {
                args.RenderGraphics.FillRectangle(brush, scaledRect);
            }
        }

    }
}
