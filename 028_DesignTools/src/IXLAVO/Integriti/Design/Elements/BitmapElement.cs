/*
 * Holds an image for a design element as two copies. The source Bitmap stays registered with
 * AnimatedImageCache for frame updates and is written to XML as raw bytes. m_surface is a flipped
 * and rotated pixel copy that RenderImpl composites into the canvas. The Bitmap setter rebuilds
 * the surface under m_surfaceLock, while frame-change callbacks only set a flag and invalidate;
 * the next RenderImpl then copies the active frame into the surface. Whether the source bitmap is
 * kept depends on Settings.IsEnabled and on whether the image is animated, and this is re-checked
 * whenever IsEnabledChanged fires. Begin, cancel and end edit snapshot the image so that a
 * cancelled edit can put it back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.Design.Utilities;
using DesignTools;

namespace IXLAVO.Integriti.Design.Elements
{
    /// <summary>
    /// A drawable element that can draw a bitmap at a given location.
    /// </summary>
    [XmlInclude(typeof(BackgroundBitmapElement))]
    public class BitmapElement : BoundedElement, ISvgDocument
    {
        public BitmapElement()
        {
            FlipDirection = FlipDirection.None;
            RotateAngle = 0;
        }

        /// <summary>
        /// Source image. It can be null while the surface still holds its pixels, after a
        /// non-animated image has been released.
        /// </summary>
        protected Bitmap m_bitmap;
        /// <summary>
        /// Stream behind a bitmap read from serialized bytes. It stays open for as long as that
        /// bitmap exists, as GDI+ requires for bitmaps constructed from a stream.
        /// </summary>
        private MemoryStream m_bitmapStream;
        protected Surface m_surface;
        /// <summary>
        /// Guards replacement of m_surface and m_bitmap against a render in progress; the derived
        /// class takes the same lock.
        /// </summary>
        protected object m_surfaceLock = new object();
        private bool m_animateOnce;
        /// <summary>
        /// Separate lock for the frame flag, taken inside m_surfaceLock while rendering.
        /// </summary>
        private object m_frameChangedLock = new object();
        private bool m_frameChanged;
        private bool m_storeAnimateOnce;
        private ImageResizing m_storeSizingStyle;
        /// <summary>
        /// Bitmap snapshot taken by OnBeginEdit. The Bitmap setter never disposes this instance, so
        /// OnCancelEdit can restore it.
        /// </summary>
        private Bitmap m_storeBitmap;

        [Browsable(false)]
        public string SvgXML { get; set; }
        
        public override void InitializeDefaultSettings(PointF location)
        {
            base.InitializeDefaultSettings(location);
            AnimateOnce = false;

            // A clone is assigned so the element owns a bitmap it may later dispose without
            // touching the shared resource.
            Bitmap = ImageResources.Design_No_Image_128x128.Clone() as Bitmap;
        }

        /// <summary>
        /// Gets/sets the bitmap to render
        /// </summary>
        [IRDisplayName("Image"), XmlIgnore, IRCategory("Default Display Settings")]
        public virtual Bitmap Bitmap
        {
            get
            {
                return m_bitmap;
            }
            set
            {
                // Reassigning the current non-null bitmap is a no-op. Null always runs through and
                // produces a blank transparent surface of the element's Size.
                if (m_bitmap == value && value != null)
                    return;

                lock (m_surfaceLock)
                {
                    if (m_bitmap != null)
                    {
                        // The old image is unregistered from the animation cache and then
                        // disposed, unless it is the edit snapshot, which has to survive for a
                        // cancel.
                        AnimatedImageCache.Instance.RemoveImage(m_bitmap, OnFrameChanged);

                        if (m_bitmap != m_storeBitmap)
                        {
                            m_bitmap.Dispose();
                            m_bitmap = null;
                        }
                    }
                    if (m_surface != null)
                    {
                        m_surface.Dispose();
                        m_surface = null;
                    }

                    if (value != null)
                    {
                        // When a flip or rotation is set, the surface is built from a transformed
                        // copy that is disposed right away, since the surface now holds those
                        // pixels. The untransformed value is what becomes m_bitmap, so later
                        // frames can be transformed again.
                        Bitmap flippedRotatedBitmap = TryFlippinRotate(value);
                        if (flippedRotatedBitmap != null)
                        {
                            m_surface = Surface.CopyFromBitmap(flippedRotatedBitmap);
                            flippedRotatedBitmap.Dispose();
                        }
                        else
                            m_surface = Surface.CopyFromBitmap(value);
                    }
                    else
                    {
                        m_surface = new Surface(Size);
                        m_surface.Clear(ColorBgra.Transparent);
                    }

                    m_bitmap = value;

                    if (m_bitmap != null)
                    {
                        // The bitmap is registered for frame updates only when there are no
                        // settings or the settings are not enabled.
                        if (Settings == null || (Settings != null && !Settings.IsEnabled))
                            AnimatedImageCache.Instance.AddImage(m_bitmap, OnFrameChanged, AnimateOnce);
                    }

                    // With settings present and not enabled, a static image is released at once
                    // because the surface already has its pixels. An animated one is kept so its
                    // frames can still be copied.
                    if (m_bitmap != null && Settings != null && !Settings.IsEnabled && !AnimatedImageCache.Instance.IsAnimated(m_bitmap))
                    {
                        m_bitmap.Dispose();
                        m_bitmap = null;
                    }
                }
                OnInvalidated(new InvalidateEventArgs(this.Bounds));
            }
        }

        [Browsable(false)]
        public virtual bool BitmapSerializedSpecified { get { return true; } }

        [Browsable(false)]
        [XmlElement("Bitmap"), EditorBrowsable(EditorBrowsableState.Never)]
        public byte[] BitmapSerialized
        {
            get
            {
                if (Bitmap == null)
                    return null;

                using (MemoryStream ms = new MemoryStream())
                {
                    // Saved in the bitmap's own RawFormat, so the bytes keep the format the image
                    // was loaded in. A null Bitmap, including one released because settings are
                    // not enabled, serializes as null.
                    Bitmap.Save(ms, Bitmap.RawFormat);
                    return ms.ToArray();
                }
            }
            set
            {
                // The previous stream is disposed only after the new bitmap is assigned. This
                // order matters because the Bitmap setter first disposes the old bitmap, which may
                // still read from that stream.
                MemoryStream prevMemoryStream = m_bitmapStream;

                if (value != null)
                {
                    m_bitmapStream = new MemoryStream(value);
                    Bitmap = new Bitmap(m_bitmapStream);
                }
                else
                {
                    Bitmap = null;
                }

                if (prevMemoryStream != null)
                {
                    prevMemoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the bitmap will play once
        /// </summary>
        [IRCategory("Default Display Settings"), IRDisplayName("Animate Once")]
        public bool AnimateOnce
        {
            get
            {
                return m_animateOnce;
            }
            set
            {
                // Changing the flag re-registers the current bitmap with the cache, passing the
                // new value, under the same settings condition as the Bitmap setter.
                m_animateOnce = value;
                if (m_bitmap != null)
                {
                    if (Settings == null || (Settings != null && !Settings.IsEnabled))
                        AnimatedImageCache.Instance.AddImage(m_bitmap, OnFrameChanged, m_animateOnce);
                }
            }
        }

        /// <summary>
        /// Gets/sets the flip direction of the bitmap
        /// </summary>
        [IRCategory("Default Display Settings"), IRDisplayName("Flip Direction")]
        public FlipDirection FlipDirection { get; set; }

        /// <summary>
        /// Gets or sets the image resizing style applied to the image before rendering
        /// </summary>
        [IRCategory("Default Display Settings")]
        [IRDisplayName("Image Resizing")]
        public ImageResizing ImageResizeStyle { get; set; }

        /// <summary>
        /// Current width, accessible from the editor, changing this will affect the overall size of the image
        /// </summary>
        [IRCategory("Size Settings")]
        [IRDisplayName("Width")]
        [XmlIgnore]
        public int Width2
        {
            get
            {
                return (int)base.Width;
            }
            set
            {
                // Editor-facing sizes are clamped to at least 10, so entering 4 stores 10,
                // matching the 10x10 minimum enforced by BoundedElement.Scale.
                base.Width = Math.Max(value, 10);
            }
        }

        /// <summary>
        /// Current height, accessible from the editor, changing this will affect the overall size of the image
        /// </summary>
        [IRCategory("Size Settings")]
        [IRDisplayName("Height")]
        [XmlIgnore]
        public int Height2
        {
            get
            {
                return (int)base.Height;
            }
            set
            {
                base.Height = Math.Max(value, 10);
            }
        }

        /// <summary>
        /// Returns null when neither rotation nor flip is set, which tells callers to use the
        /// source as is; otherwise it returns a new bitmap that the caller must dispose. Rotation
        /// turns the image about its centre on a canvas of the same size, so corners that fall
        /// outside are cut off. The flip is applied after the rotation.
        /// </summary>
        private Bitmap TryFlippinRotate(Bitmap bitmap)
        {
            if (RotateAngle == 0 && FlipDirection == FlipDirection.None)
                return null;

            Bitmap temp;
            if (RotateAngle == 0)
                temp = new Bitmap(bitmap);
            else
            {
                temp = new Bitmap(bitmap.Width, bitmap.Height);
                temp.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
                Graphics g = Graphics.FromImage(temp);

                g.TranslateTransform(bitmap.Width / 2f, bitmap.Height / 2f);
                g.RotateTransform((float)RotateAngle);
                g.TranslateTransform(-bitmap.Width / 2f, -bitmap.Height / 2f);
                g.DrawImage(bitmap, new PointF(0, 0));
            }

            switch (FlipDirection)
            {
                case FlipDirection.Horizontal:
                    temp.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    break;
                case FlipDirection.Vertical:
                    // Rotating 180 degrees and then flipping X amounts to a vertical flip, and
                    // Rotate180FlipNone flips both axes.
                    temp.RotateFlip(RotateFlipType.Rotate180FlipX);
                    break;
                case FlipDirection.Both:
                    temp.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Re-adds the bitmap to the animation cache with the current AnimateOnce value, under the
        /// same settings condition as the setter. It does nothing once the bitmap has been
        /// released.
        /// </summary>
        public void RestartAnimation()
        {
            if (m_bitmap != null)
            {
                if (Settings == null || (Settings != null && !Settings.IsEnabled))
                    AnimatedImageCache.Instance.AddImage(m_bitmap, OnFrameChanged, AnimateOnce);
            }
        }

        /// <summary>
        /// Called by the cache when the frame changes. The pixel copy is deferred to RenderImpl,
        /// which checks this flag under its locks.
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            m_frameChanged = true;
            OnInvalidated(new InvalidateEventArgs(Bounds));
        }

        private void Instance_DesignModeChanged(object sender, EventArgs e)
        {
            OnDesignModeChanged();
        }

        /// <summary>
        /// This is the central point at which DesignModeChanged can be handled by the variouus drawables
        /// </summary>
        protected virtual void OnDesignModeChanged()
        {
            // Does nothing without a bitmap or settings. Enabled settings stop frame updates but
            // keep the bitmap. Disabled settings restart updates for an animated image, or release
            // a static image together with its serialization stream, since the surface already
            // holds its pixels.
            if (m_bitmap == null)
                return;

            if (this.Settings == null)
                return;

            if (Settings.IsEnabled)
                AnimatedImageCache.Instance.RemoveImage(m_bitmap, OnFrameChanged);
            else
            {
                if (AnimatedImageCache.Instance.IsAnimated(m_bitmap))
                    AnimatedImageCache.Instance.AddImage(m_bitmap, OnFrameChanged, AnimateOnce);
                else
                {
                    m_bitmap.Dispose();
                    m_bitmap = null;
                    if (m_bitmapStream != null)
                    {
                        m_bitmapStream.Dispose();
                        m_bitmapStream = null;
                    }
                }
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

                lock (m_frameChangedLock)
                {
                    // A pending frame change is applied by selecting the cache's active frame in
                    // the source bitmap, transforming it as the setter does, and copying its
                    // pixels into the existing surface rather than building a new one.
                    if (m_frameChanged && m_bitmap != null)
                    {
                        AnimatedImageCache.Instance.ApplyActiveFrame(m_bitmap);

                        Bitmap flippedRotatedBitmap = TryFlippinRotate(m_bitmap);
                        if (flippedRotatedBitmap != null)
                        {
                            ImageDataToSurface(flippedRotatedBitmap);
                            flippedRotatedBitmap.Dispose();
                        }
                        else
                            ImageDataToSurface(m_bitmap);

                        m_frameChanged = false;
                    }
                }

                Rectangle elementbounds = Bounds;
                // These are surface pixels per element unit on each axis. For example, a 256x128
                // surface in a 128x128 element gives 2 and 1, which stretches the image to the
                // bounds unless Scale mode replaces both with the larger ratio.
                double scalingX = (double)m_surface.Width / (double)elementbounds.Width;
                double scalingY = (double)m_surface.Height / (double)elementbounds.Height;

                if (ImageResizeStyle == ImageResizing.Scale)
                {
                    var scaling = Math.Max(scalingX, scalingY);
                    elementbounds = new Rectangle((int)Location.X + (int)Width / 2 - (int)(m_surface.Width / scaling) / 2, (int)Location.Y + (int)Height / 2 - (int)(m_surface.Height / scaling) / 2, (int)(m_surface.Width / scaling), (int)(m_surface.Height / scaling));
                    scalingX = scaling;
                    scalingY = scaling;
                }

                // The requested region is clipped to the drawn rectangle, then mapped into surface
                // coordinates by subtracting that rectangle's origin and multiplying by the
                // ratios. renderROI is the same area in the target's scaled coordinates.
                Rectangle imageRoi = Rectangle.Intersect(roi, elementbounds);
                Rectangle surfaceROI = new Rectangle((int)((imageRoi.X - elementbounds.X) * scalingX), (int)((imageRoi.Y - elementbounds.Y) * scalingY), (int)(imageRoi.Width * scalingX), (int)(imageRoi.Height * scalingY));
                Rectangle renderROI = Rectangle.Intersect(scaledRoi, args.Surface.Scaling.ScaleRectangle(elementbounds));

                CompileBlendOp();
                // Equal sizes are composited 1:1; otherwise the surface goes to TileSurface with
                // the settings' StyleMode as the Quadrant, or 0 without settings.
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

        /// <summary>
        /// Copies all the bitmap data into the specified destination region in the surface.
        /// </summary>
        /// <param name="bitmap">The source of the date.</param>
        private unsafe void ImageDataToSurface(Bitmap bitmap)
        {
            // Locks the bitmap over the surface's bounds as 32-bit ARGB, so the bitmap must be at
            // least as large as the surface. Each row is copied separately because the bitmap
            // stride can differ from width times four bytes.
            BitmapData bmd = bitmap.LockBits(m_surface.Bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            for (int i = 0; i < bmd.Height; i++)
            {
                MemoryUtil.Copy(
                    (void*)m_surface.GetRowAddress(i),
                    (void*)(((byte*)bmd.Scan0.ToPointer()) + (i * bmd.Stride)),
                    (ulong)bmd.Width * 4);
            }

            bitmap.UnlockBits(bmd);
        }

        internal override void ElementDetailsUpdating()
        {
            base.ElementDetailsUpdating();
            if (ElementDetails != null)
            {
                // Unsubscribing here before the details object changes, and subscribing in
                // ElementDetailsUpdated afterwards, keeps one handler attached to the current
                // details.
                ElementDetails.ElementFormatUpdate -= ElementDetails_ElementFormatUpdate;
            }
        }

        internal override void ElementDetailsUpdated()
        {
            base.ElementDetailsUpdated();
            if (ElementDetails != null)
            {
                ElementDetails.ElementFormatUpdate += ElementDetails_ElementFormatUpdate;
            }
        }

        private void ElementDetails_ElementFormatUpdate(object sender, ElementFormatEventArgs2 e)
        {
            ProcessElementFormatUpdate(e);
        }

        protected virtual void ProcessElementFormatUpdate(ElementFormatEventArgs2 e)
        {
            // Only image format updates are handled. AnimateOnce is applied only when the update
            // carries a value; otherwise the current setting stays.
            var bitmap = (object)e as ImageFormatArgs;
            if (bitmap == null)
                return;

            this.Bitmap = bitmap.DisplayImage;

            if (bitmap.AnimateOnce != null)
                this.AnimateOnce = bitmap.AnimateOnce.Value;
        }

        public override string ToString()
        {
            // Reports the pixel size when a bitmap is held, and otherwise labels SVG content or no
            // image; a released bitmap counts as no bitmap here.
            if (Bitmap != null)
                return TS.TranslateFS("Image Size: {0}, {1}", Bitmap.Width, Bitmap.Height);
            if (!String.IsNullOrEmpty(SvgXML))
                return TS.Translate("SVG Image");
            return TS.Translate("No Image");
        }

        public override ElementTypes ElementType
        {
            get { return ElementTypes.BitmapElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Image";
        }

        internal override void EnvironmentSettingsUpdating()
        {
            base.EnvironmentSettingsUpdating();
            if (this.Settings != null)
            {
                this.Settings.IsEnabledChanged -= Instance_DesignModeChanged;
            }
        }

        internal override void EnvironmentSettingsUpdated()
        {
            base.EnvironmentSettingsUpdated();
            if (this.Settings != null)
            {
                this.Settings.IsEnabledChanged += Instance_DesignModeChanged;
                // Runs the handler once straight after subscribing, so that cache registration and
                // bitmap retention match the new IsEnabled value without waiting for a change.
                Instance_DesignModeChanged(null, null);
            }
        }

        internal override void OnBeginEdit()
        {
            base.OnBeginEdit();
            // Storing the bitmap as the snapshot also shields it from disposal by the setter for
            // the rest of the edit.
            m_storeAnimateOnce = this.AnimateOnce;
            m_storeBitmap = this.Bitmap;
            m_storeSizingStyle = this.ImageResizeStyle;
        }

        internal override void OnCancelEdit()
        {
            base.OnCancelEdit();
            // Restoring through the setters rebuilds the surface and disposes the edited bitmap
            // rather than the snapshot.
            this.Bitmap = m_storeBitmap;
            this.AnimateOnce = m_storeAnimateOnce;
            this.ImageResizeStyle = m_storeSizingStyle;
        }

        internal override void OnEndEdit()
        {
            base.OnEndEdit();
            // After a commit the snapshot is disposed only if the edit replaced it; an unchanged
            // bitmap is still in use.
            if (m_storeBitmap != null && this.Bitmap != m_storeBitmap)
            {
                m_storeBitmap.Dispose();
                m_storeBitmap = null;
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Each resource is unregistered or disposed and its field cleared, so a repeated call
            // finds nothing left to release.
            if (m_bitmap != null)
            {
                AnimatedImageCache.Instance.RemoveImage(m_bitmap, OnFrameChanged);
                m_bitmap.Dispose();
                m_bitmap = null;
            }

            if (m_surface != null)
            {
                m_surface.Dispose();
                m_surface = null;
            }
            if (m_bitmapStream != null)
            {
                m_bitmapStream.Dispose();
                m_bitmapStream = null;
            }
            base.Dispose(disposing);
        }
    }
}
