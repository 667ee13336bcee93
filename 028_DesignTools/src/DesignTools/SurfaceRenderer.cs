/*
 * Wraps a designer Surface and lazily builds an offscreen bitmap from the surface's RedrawBitmap,
 * plus a Graphics over that bitmap. Both are cached until Dispose releases them; a later access
 * then builds them again. The size properties read the Surface, not the bitmap. The direct-print
 * flags and the string list are only stored here for callers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DesignTools
{
    /// <summary>Represents an offscreen drawing surface specific to designer usage.</summary>
    public class SurfaceRenderer : IDisposable
    {
        private System.Drawing.Bitmap bitmap;
        private System.Drawing.Graphics graphics;
        private IXLAVO.Integriti.Design.Surface surface;
        private System.Drawing.Rectangle invalidationBounds;
        private bool useDirectPrintForBlackText;
        private bool useDirectPrintForColourText;
        private bool allowDirectPrintToRescaleFonts;
        private List<FittedStringRenderer> directDrawStrings;
        /// <summary>
        /// Passes the surface's Bounds as the invalidation bounds, so the surface must be non-null
        /// before the other constructor runs.
        /// </summary>
        public SurfaceRenderer(IXLAVO.Integriti.Design.Surface surface)
            : this(surface, surface.Bounds)
        {
        }
        public object syncRoot = new object();
        /// <summary>Constructor of SurfaceRenderer class.</summary>
        public SurfaceRenderer(IXLAVO.Integriti.Design.Surface surface, System.Drawing.Rectangle invalidationBounds)
        {
            this.surface = surface;
            // Both start null so nothing is drawn at construction; the first property access
            // creates them.
            this.bitmap = null;
            this.graphics = null;
            InvalidationBounds = invalidationBounds;
            DirectDrawStrings = new List<FittedStringRenderer>();
        }
        /// <summary>Gets the width of the surface of this SurfaceRenderer object.</summary>
        public int Width { get { return Surface.Width; } }
        /// <summary>Gets the height of the surface of this SurfaceRenderer object.</summary>
        public int Height { get { return Surface.Height; } }
        /// <summary>Gets the bounds of the surface of this SurfaceRenderer object.</summary>
        public System.Drawing.Rectangle Bounds { get { return Surface.Bounds; } }
        /// <summary>Gets the Size of the surface of this SurfaceRenderer object.</summary>
        public System.Drawing.Size Size { get { return Surface.Size; } }
        public System.Drawing.Rectangle InvalidationBounds
        {
            get
            {
                return invalidationBounds;
            }
            // The setter is private and only the constructor assigns it, so the bounds keep their
            // constructed value.
            private set
            {
                invalidationBounds = value;
            }
        }
        /// <summary>
        /// The three direct-print flags are stored but not read in this class, and they default to
        /// false.
        /// </summary>
        public bool UseDirectPrintForBlackText
        {
            get
            {
                return useDirectPrintForBlackText;
            }
            set
            {
                useDirectPrintForBlackText = value;
            }
        }
        public bool UseDirectPrintForColourText
        {
            get
            {
                return useDirectPrintForColourText;
            }
            set
            {
                useDirectPrintForColourText = value;
            }
        }
        public bool AllowDirectPrintToRescaleFonts
        {
            get
            {
                return allowDirectPrintToRescaleFonts;
            }
            set
            {
                allowDirectPrintToRescaleFonts = value;
            }
        }
        public List<FittedStringRenderer> DirectDrawStrings
        {
            get
            {
                return directDrawStrings;
            }
            // The constructor starts this as an empty list; the setter replaces the reference
            // rather than copying entries.
            set
            {
                directDrawStrings = value;
            }
        }
        public IXLAVO.Integriti.Design.Surface Surface { get { return surface; } }
        /// <summary>Gets the bitmap of this SurfaceRenderer object.</summary>
        public System.Drawing.Bitmap RenderedBitmap
        {
            get
            {
                // The surface is redrawn only once, and later reads return the cached bitmap until
                // Dispose clears it.
                if (this.bitmap == null)
                {
                    this.bitmap = Surface.RedrawBitmap();
                }
                return this.bitmap;
            }
        }
        /// <summary>Gets the graphics of this SurfaceRenderer object.</summary>
        public System.Drawing.Graphics RenderGraphics
        {
            get
            {
                if (this.graphics == null)
                {
                    // Reading RenderedBitmap here means the first graphics access also forces the
                    // bitmap redraw, and drawing through it changes the cached bitmap.
                    this.graphics = System.Drawing.Graphics.FromImage(this.RenderedBitmap);
                }
                return this.graphics;
            }
            set
            {
                // An assigned Graphics becomes the cached one, and Dispose disposes it like a
                // created one.
                this.graphics = value;
            }
        }
        /// <summary>Disposes of this SurfaceRenderer object.</summary>
        public void Dispose()
        {
            // Graphics is released before the bitmap it draws on. Both fields are nulled so a
            // later access rebuilds them rather than returning disposed objects.
            if (this.graphics != null)
            {
                this.graphics.Dispose();
                this.graphics = null;
            }
            if (this.bitmap != null)
            {
                this.bitmap.Dispose();
                this.bitmap = null;
            }
        }
    }
}
