/*
 * Draws a bitmap element's pixels through the same surface compositing used for backgrounds,
 * replacing only the Bitmap setter and the render step of BitmapElement. Setting Bitmap rebuilds
 * the shared m_surface under m_surfaceLock and raises an invalidation, and RenderImpl later reads
 * that surface under the same lock and either composites or tiles it into the target. Unlike the
 * base setter, this one applies no flip or rotation and does not register with AnimatedImageCache,
 * so the surface is a straight copy of the assigned image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.Design.Utilities;
using DesignTools;

namespace IXLAVO.Integriti.Design.Elements
{
    /// <summary>
    /// A BitmapElement that also acts as a BackgroundSurface.  This allows a bitmap to be drawn
    /// using the background renderers instead of like normal IDBitmaps.
    /// </summary>
    public class BackgroundBitmapElement : BitmapElement
    {
        public BackgroundBitmapElement()
        {
        }

        /// <summary>
        /// Gets/sets the bitmap to render (overridden to ignore serialization)
        /// </summary>
        [IRDisplayName("Image"), XmlIgnore, IRCategory("Default Display Settings")]
        public override Bitmap Bitmap
        {
            get
            {
                return m_bitmap;
            }
            set
            {
                // Reassigning the current non-null bitmap does nothing. Assigning null always runs
                // through and replaces the surface with a transparent one sized to the element.
                if (value != null && m_bitmap == value)
                    return;

                lock (m_surfaceLock)
                {
                    if (m_surface != null)
                    {
                        m_surface.Dispose();
                        m_surface = null;
                    }

                    if (value != null)
                    {
                        m_surface = Surface.CopyFromBitmap(value);
                    }
                    else
                    {
                        m_surface = new Surface(Size);
                        m_surface.Clear(ColorBgra.Transparent);
                    }

                    m_bitmap = value;

                    // Once the pixels are in the surface, the bitmap itself is released when
                    // Settings exists and is not enabled, so the getter then returns null.
                    if (m_bitmap != null && Settings != null && !Settings.IsEnabled)
                    {
                        m_bitmap.Dispose();
                        m_bitmap = null;
                    }
                }
                OnInvalidated(new InvalidateEventArgs(this.Bounds));
            }
        }

        protected override void RenderImpl(SurfaceRenderer args, Rectangle roi, Rectangle scaledRoi)
        {
            lock (m_surfaceLock)
            {
                if (m_surface == null)
                {
                    return;
                }

                Rectangle elementbounds = Bounds;
                double scalingX = (double)m_surface.Width / (double)elementbounds.Width;
                double scalingY = (double)m_surface.Height / (double)elementbounds.Height;

                // Scale fits the whole surface inside the element without distortion by dividing
                // by the larger ratio and centring the result. For example, a 400x100 surface in a
                // 200x100 element gives ratios 2 and 1, so scaling is 2, the draw rectangle is
                // 200x50, and it sits 25 below the element's top.
                if (ImageResizeStyle == ImageResizing.Scale)
                {
                    var scaling = Math.Max(scalingX, scalingY);
                    elementbounds = new Rectangle((int)Location.X + (int)Width / 2 - (int)(m_surface.Width / scaling) / 2, (int)Location.Y + (int)Height / 2 - (int)(m_surface.Height / scaling) / 2, (int)(m_surface.Width / scaling), (int)(m_surface.Height / scaling));
                    scalingX = scaling;
                    scalingY = scaling;
                }

                Rectangle imageRoi = Rectangle.Intersect(roi, elementbounds);
                Rectangle surfaceROI = new Rectangle((int)((imageRoi.X - elementbounds.X) * scalingX), (int)((imageRoi.Y - elementbounds.Y) * scalingY), (int)(imageRoi.Width * scalingX), (int)(imageRoi.Height * scalingY));
                Rectangle renderROI = Rectangle.Intersect(scaledRoi, args.Surface.Scaling.ScaleRectangle(elementbounds));

                CompileBlendOp();
                // When the clipped destination and source have the same size, the surface is
                // composited 1:1. Otherwise TileSurface receives a Quadrant taken from
                // Settings.StyleMode, or 0 when there are no settings.
                if (renderROI.Height == surfaceROI.Height && renderROI.Width == surfaceROI.Width)
                {
                    args.Surface.CompositeSurface(m_surface, renderROI, surfaceROI, m_compiledBlendOp);
                }
                else
                {
                    args.Surface.TileSurface((Quadrant)((Settings != null) ? (int)Settings.StyleMode : 0), m_surface, renderROI, surfaceROI, m_compiledBlendOp);
                }
            }
        }
    }
}
