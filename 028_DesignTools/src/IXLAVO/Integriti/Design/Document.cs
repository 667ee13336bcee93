/*
 * Keeps a drawable design canvas: an element list, optional layers that decide element visibility,
 * a background colour and image, and grid, ruler and zoom settings shown in a property editor.
 * Element additions, removals, reorders and self-invalidations are clipped to the document bounds,
 * collected in an update region and reported through the Invalidated event. Update turns that
 * region into rectangles, spreads them over the processor count, and runs Render on a task queue
 * and on the calling thread; each run clears the background, draws the background image, then
 * draws the visible elements in list order. BeginEdit must precede CancelEdit or EndEdit, which
 * restore or discard a snapshot of the attributed properties and the background image. Element,
 * layer, resize and edit changes set Dirty, and nothing in this class clears it.
 */
namespace IXLAVO.Integriti.Design
{
    using DesignTools;
    using IXLAVO.Integriti.Design.Elements;
    using IXLAVO.Integriti.Design.PDNStructures;
    using IXLAVO.Integriti.Design.Utilities;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class Document : IEditableObject, IDisposable
    {
        /// <summary>
        /// Runs all but the last chunk of each Update; Update waits on it before returning, so
        /// rendering is finished when Update returns.
        /// </summary>
        [NonSerialized]
        private TaskQueue threadPool = new TaskQueue();

        /// <summary>
        /// Draw order is list order: later elements paint over earlier ones, and hit testing walks
        /// the list in reverse for the same reason.
        /// </summary>
        private SuspendableCollection<Element> m_elements;

        private int m_width;
        private int m_height;
        private Color backgroundColor;
        private int m_backgroundBorderWidth = 2;
        private BitmapElement m_backgroundImage;
        private bool m_enableGrid;
        private bool m_snapToGrid;
        private bool m_enableRulers;
        private int m_blockWidth = 100;
        private int m_blockHeight = 100;
        private int m_minZoom = 5;
        private int m_maxZoom = 1000;
        private ElementStyle m_settings;

        private Font m_defaultTextFont;
        private ColorBgra m_backgroundBgra = ColorBgra.White;

        /// <summary>
        /// Area still to be repainted. Each Invalidate overload adds to it, and Update reads it to
        /// decide which rectangles to render.
        /// </summary>
        private RectangleCollection m_updateRegion;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Document"/> class.
        /// </summary>
        public Document(int width, int height)
        {
            // Settings is created first so the DefaultTextFont setter below can write the font
            // into it.
            Settings = new ElementStyle();

            this.Width = width;
            this.Height = height;
            this.Dirty = true;

            // Must exist before BackgroundColor is assigned, because that setter calls Invalidate,
            // which writes to this collection.
            this.m_updateRegion = new RectangleCollection();
            this.Elements = new SuspendableCollection<Element>();
            this.Layers = new List<LayerInfo>();

            this.BackgroundColor = Color.White;

            this.DefaultTextFont = new Font("Arial", 12, FontStyle.Regular);

            // These equal the field defaults of 100, so the setters' change check skips them and
            // no GridRulersUpdated event is raised here.
            this.BlockHeight = 100;
            this.BlockWidth = 100;

            // Marks the whole canvas for repaint, so the first Update draws everything.
            this.Invalidate();
        }

        public Document()
            : this(1200, 800)
        {
        }

        #endregion

        #region Public Delegates

        public delegate void LayersChangedEventHandler(Object sender, EventArgs e);

        #endregion

        #region Public Events

        [field: NonSerialized]
        public event LayersChangedEventHandler LayersChanged;

        #endregion

        public int DocVersion { get; set; }

        #region Public Properties

        [Browsable(false)]
        public List<LayerInfo> Layers { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Hooks every layer in Layers, for lists assigned through the Layers property, which hooks
        /// nothing by itself. Each call adds another subscription, so pair it with
        /// RemoveLayerEventHandlers rather than calling it twice.
        /// </summary>
        public void AddLayerEventHandlers()
        {
            foreach (LayerInfo l in this.Layers)
            {
                l.VisibilityChanged += this.layer_VisibilityChanged;
            }
        }

        public void RemoveLayerEventHandlers()
        {
            foreach (LayerInfo l in this.Layers)
            {
                l.VisibilityChanged -= this.layer_VisibilityChanged;
            }
        }

        /// <summary>
        /// LayersChanged fires before the visibility handler is attached, so listeners see the new
        /// layer in Layers but its visibility changes are only followed after this method returns.
        /// </summary>
        public void AddLayer(LayerInfo layer)
        {
            this.Layers.Add(layer);
            this.OnLayersChanged(EventArgs.Empty);
            layer.VisibilityChanged += this.layer_VisibilityChanged;
        }

        public void RemoveLayer(LayerInfo layer)
        {
            this.Layers.Remove(layer);
            this.OnLayersChanged(EventArgs.Empty);
            layer.VisibilityChanged -= this.layer_VisibilityChanged;
        }

        public void BeginEdit()
        {
            // The snapshot is a new default Document (1200 by 800); only the properties copied
            // below matter for CancelEdit.
            this.tmpDoc = new Document();

            this.oldBackgroundBitmap = null;
            this.oldSvgXML = null;
            // Copies every public instance property declared on Document whose attributes derive
            // from DisplayNameAttribute. Reference values such as BackgroundImage are copied as
            // references, so the image itself is saved separately below.
            foreach (PropertyInfo p in
                typeof(Document).GetProperties(
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (p.GetCustomAttributes(typeof(DisplayNameAttribute), true).Length > 0)
                {
                    p.SetValue(this.tmpDoc, p.GetValue(this, null), null);
                }
            }

            if (this.BackgroundImage != null)
            {
                // SVG content wins over a bitmap: when both are set only the SVG text is saved.
                // The bitmap is cloned because the live one may be disposed or replaced while
                // editing.
                if (!string.IsNullOrEmpty(this.BackgroundImage.SvgXML))
                {
                    this.oldSvgXML = this.BackgroundImage.SvgXML;
                }
                else if (this.BackgroundImage.Bitmap != null)
                {
                    this.oldBackgroundBitmap = (Bitmap)this.BackgroundImage.Bitmap.Clone();
                }
            }
        }

        /// <summary>
        /// Needs tmpDoc from BeginEdit. Restores the attributed properties, then rebuilds the
        /// background image from the saved SVG text or bitmap clone.
        /// </summary>
        public void CancelEdit()
        {
            foreach (PropertyInfo p in
                typeof(Document).GetProperties(
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Skips any property whose type can hold a BitmapElement, so the shared background
                // image reference from the snapshot does not overwrite the live one; the image is
                // restored from oldSvgXML or oldBackgroundBitmap instead.
                if (p.GetCustomAttributes(typeof(DisplayNameAttribute), true).Length > 0 &&
                    !p.PropertyType.IsAssignableFrom(typeof(BitmapElement)))
                {
                    p.SetValue(this, p.GetValue(this.tmpDoc, null), null);
                }
            }

            if (this.oldBackgroundBitmap != null || !string.IsNullOrEmpty(this.oldSvgXML))
            {
                // The image was removed during the edit, so a new BackgroundBitmapElement is
                // created and filled from whichever saved form exists.
                if (this.BackgroundImage == null)
                {
                    this.BackgroundImage = new BackgroundBitmapElement();
                    if (!string.IsNullOrEmpty(this.oldSvgXML))
                    {
                        this.BackgroundImage.SvgXML = this.oldSvgXML;
                    }
                    else
                    {
                        // The image gets its own copy of the saved clone, so the saved clone stays valid.
                        this.BackgroundImage.Bitmap = (Bitmap)this.oldBackgroundBitmap.Clone();
                    }
                }
                else
                {
                    // Keeps the existing image object and swaps its content, disposing the current
                    // bitmap first so the restored SVG or bitmap clone replaces it.
                    if (!string.IsNullOrEmpty(this.oldSvgXML))
                    {
                        if (this.BackgroundImage.Bitmap != null)
                        {
                            this.BackgroundImage.Bitmap.Dispose();
                        }

                        this.BackgroundImage.Bitmap = null;
                        this.BackgroundImage.SvgXML = this.oldSvgXML;
                    }
                    else
                    {
                        if (this.BackgroundImage.Bitmap != null)
                        {
                            this.BackgroundImage.Bitmap.Dispose();
                        }

                        this.BackgroundImage.SvgXML = "";
                        // Clones again so oldBackgroundBitmap stays usable until EndEdit disposes
                        // it.
                        this.BackgroundImage.Bitmap = (Bitmap)this.oldBackgroundBitmap.Clone();
                    }
                }
            }
            else
            {
                // No image existed at BeginEdit, so any image added during the edit has its bitmap
                // disposed and is dropped.
                if (this.BackgroundImage != null && this.BackgroundImage.Bitmap != null)
                {
                    this.BackgroundImage.Bitmap.Dispose();
                }

                this.BackgroundImage = null;
            }
        }

        /// <summary>
        /// Commits the edit: the live values stay, the saved bitmap clone is disposed, and the
        /// snapshot is released.
        /// </summary>
        public void EndEdit()
        {
            this.Dirty = true;
            if (this.oldBackgroundBitmap != null)
            {
                this.oldBackgroundBitmap.Dispose();
                this.oldBackgroundBitmap = null;
            }

            this.tmpDoc = null;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion

        #region Layer Event Handling

        /// <summary>
        /// Marks the document dirty even when nobody subscribes to LayersChanged.
        /// </summary>
        protected virtual void OnLayersChanged(EventArgs e)
        {
            this.Dirty = true;
            if (this.LayersChanged != null)
            {
                this.LayersChanged(this, e);
            }
        }

        private void layer_VisibilityChanged(object sender, EventArgs e)
        {
            // If the sender is not a LayerInfo, l is null and UpdateLayerElementVisibility
            // recomputes visibility for every element.
            LayerInfo l = sender as LayerInfo;
            this.UpdateLayerElementVisibility(l);
        }

        #endregion

        #region Public Properties

        [Browsable(false)]
        public SuspendableCollection<Element> Elements
        {
            get { return this.m_elements; }
            // Moves the CollectionChanged handler from the old collection to the new one. Only
            // items added after assignment get hooked through Elements_CollectionChanged.
            set
            {
                if (this.m_elements != null)
                {
                    this.m_elements.CollectionChanged -= this.Elements_CollectionChanged;
                }

                this.m_elements = value;

                if (this.m_elements != null)
                {
                    this.m_elements.CollectionChanged += this.Elements_CollectionChanged;
                }
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public ElementStyle Settings
        {
            get
            {
                return this.m_settings;
            }

            set
            {
                // The same ElementStyle is also handed to the background image here and to each
                // element added later, so changes made through it, such as DefaultTextFont, reach
                // all of them.
                this.m_settings = value;
                if (this.BackgroundImage != null)
                {
                    this.BackgroundImage.Settings = this.m_settings;
                }
            }
        }

        [IRCategory("Background")]
        [IRDisplayName("Width")]
        public int Width
        {
            get { return this.m_width; }
            set
            {
                // Keeps the background image the same size as the document. No repaint is queued
                // here; ResizeDocument and callers handle invalidation.
                this.m_width = value;

                if (this.BackgroundImage != null)
                {
                    this.BackgroundImage.Width = this.m_width;
                }
            }
        }

        [IRCategory("Background")]
        [IRDisplayName("Height")]
        public int Height
        {
            get { return this.m_height; }
            set
            {
                this.m_height = value;

                if (this.BackgroundImage != null)
                {
                    this.BackgroundImage.Height = this.m_height;
                }
            }
        }

        [XmlIgnore]
        [IRDisplayName("Background Color")]
        [IRCategory("Background")]
        [DefaultValue(typeof(Color), "White")]
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set
            {
                this.backgroundColor = value;
                // Caches the colour as ColorBgra so ClearBackground does not convert it for every
                // rectangle; Invalidate then repaints the whole canvas in the new colour.
                this.m_backgroundBgra = ColorBgra.FromColor(this.backgroundColor);
                this.Invalidate();
            }
        }

        [Browsable(false)]
        public string BackgroundColorXml
        {
            // Stored as the signed decimal ARGB value, e.g. opaque white is 0xFFFFFFFF, written as
            // "-1".
            get { return this.BackgroundColor.ToArgb().ToString(); }
            set
            {
                int parsed;
                // Text that does not parse as an int falls back to white; "-16777216" (0xFF000000)
                // parses to opaque black.
                if (int.TryParse(value, out parsed))
                {
                    this.BackgroundColor = Color.FromArgb(parsed);
                }
                else
                {
                    this.BackgroundColor = Color.White;
                }
            }
        }

        [XmlIgnore]
        [IRCategory("Background")]
        [DefaultValue(typeof(Color), "White")]
        [IRDisplayName("Background Border Color")]
        public Color BackgroundBorderColor { get; set; }

        [Browsable(false)]
        public string BackgroundBorderColorXml
        {
            // Uses the same signed decimal ARGB format and white fallback as BackgroundColorXml.
            get { return this.BackgroundBorderColor.ToArgb().ToString(); }
            set
            {
                int parsed;
                if (int.TryParse(value, out parsed))
                {
                    this.BackgroundBorderColor = Color.FromArgb(parsed);
                }
                else
                {
                    this.BackgroundBorderColor = Color.White;
                }
            }
        }

        [IRDisplayName("Background Border Width")]
        [IRCategory("Background")]
        [DefaultValue(2)]
        public int BackgroundBorderWidth
        {
            get { return this.m_backgroundBorderWidth; }
            set { this.m_backgroundBorderWidth = value; }
        }

        [IRCategory("Background")]
        [IRDisplayName("Background Image")]
        public BitmapElement BackgroundImage
        {
            get { return this.m_backgroundImage; }
            set
            {
                this.m_backgroundImage = value;

                if (this.m_backgroundImage != null)
                {
                    // The incoming image shares the document's Settings object.
                    this.m_backgroundImage.Settings = this.Settings;
                }
            }
        }

        public event EventHandler GridRulersUpdated;

        private void OnGridRulersUpdated()
        {
            if (this.GridRulersUpdated != null)
            {
                // Handlers receive null rather than EventArgs.Empty.
                this.GridRulersUpdated(this, null);
            }
        }

        [IRCategory("Grid Overlay")]
        [IRDisplayName("Enable Grid Overlay")]
        [DefaultValue(false)]
        public bool EnableGrid
        {
            get { return this.m_enableGrid; }
            set
            {
                // Raises GridRulersUpdated only on a real change, so assigning the current value
                // is silent. BlockWidth, BlockHeight and EnableRulers follow the same rule.
                if (this.m_enableGrid != value)
                {
                    this.m_enableGrid = value;
                    this.OnGridRulersUpdated();
                }
            }
        }

        [DefaultValue(false)]
        [IRDisplayName("Snap To Grid")]
        [IRCategory("Grid Overlay")]
        public bool SnapToGrid
        {
            get { return this.m_snapToGrid; }
            set
            {
                if (this.m_snapToGrid != value)
                {
                    this.m_snapToGrid = value;
                }
            }
        }

        [DefaultValue(false)]
        [IRCategory("Grid Overlay")]
        [IRDisplayName("Enable Rulers")]
        public bool EnableRulers
        {
            get { return this.m_enableRulers; }
            set
            {
                if (this.m_enableRulers != value)
                {
                    this.m_enableRulers = value;
                    this.OnGridRulersUpdated();
                }
            }
        }

        [DefaultValue(100)]
        [IRDisplayName("Grid Block Width")]
        [IRCategory("Grid Overlay")]
        public int BlockWidth
        {
            get { return this.m_blockWidth; }
            set
            {
                if (this.m_blockWidth != value)
                {
                    this.m_blockWidth = value;
                    this.OnGridRulersUpdated();
                }
            }
        }

        [DefaultValue(100)]
        [IRCategory("Grid Overlay")]
        [IRDisplayName("Grid Block Height")]
        public int BlockHeight
        {
            get { return this.m_blockHeight; }
            set
            {
                if (this.m_blockHeight != value)
                {
                    this.m_blockHeight = value;
                    this.OnGridRulersUpdated();
                }
            }
        }

        [DefaultValue(5)]
        [IRDisplayName("Minimum Zoom Value")]
        [IRDescription("Must be less then 100")]
        [IRCategory("Zoom Settings")]
        public int MinZoom
        {
            get { return this.m_minZoom; }
            set
            {
                // Clamps to 0..100: -5 becomes 0 and 150 becomes 100.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 100)
                {
                    value = 100;
                }

                this.m_minZoom = value;
            }
        }

        [IRDisplayName("Maximum Zoom Value")]
        [DefaultValue(1000)]
        [IRDescription("Must be above 100")]
        [IRCategory("Zoom Settings")]
        public int MaxZoom
        {
            get { return this.m_maxZoom; }
            set
            {
                // Only a lower bound of 100 is enforced; 50 becomes 100 and any larger value is
                // kept.
                if (value < 100)
                {
                    value = 100;
                }

                this.m_maxZoom = value;
            }
        }

        [IRCategory("Default Font")]
        [IRDisplayName("Default Label Font")]
        [XmlIgnore]
        public Font DefaultTextFont
        {
            get { return this.m_defaultTextFont; }
            set
            {
                this.m_defaultTextFont = value; 
                // Null-checked because the setter can run before Settings exists.
                if (Settings != null)
                {
                    Settings.TextFont = this.m_defaultTextFont;
                }
            }
        }

        [Browsable(false)]
        [XmlElement("DefaultTextFont")]
        public string XMLDefaultTextFont
        {
            // The Font itself is excluded from XML; this string form, written under the element
            // name DefaultTextFont, carries it through FontXmlConverter.
            get { return FontXmlConverter.ConvertToString(this.DefaultTextFont); }
            set { this.DefaultTextFont = FontXmlConverter.ConvertToFont(value); }
        }

        [Browsable(false)]
        [XmlIgnore]
        public bool Dirty { get; set; }

        [Browsable(false)]
        [XmlIgnore]
        public Size Size
        {
            get { return new Size(this.Width, this.Height); }
        }

        [XmlIgnore]
        [Browsable(false)]
        public Rectangle Bounds
        {
            // Always at origin (0,0); Invalidate clips every rectangle to this.
            get { return new Rectangle(0, 0, this.Width, this.Height); }
        }

        /// <summary>
        /// Computes the update region and renders the output for the given rendering surface.
        /// </summary>
        /// <param name="dst">The context in which to make the document update.</param>
        public bool Update(SurfaceRenderer dst)
        {
            // Splits the pending update region against the renderer's invalidation bounds. An
            // empty result means nothing to draw, so false is returned without rendering.
            Rectangle[] regionScans = this.m_updateRegion.SplitToArray(dst.InvalidationBounds, true);

            if (regionScans.Length == 0)
            {
                return false;
            }

            // Building a region from the rectangles and reading its scans back gives a merged set,
            // so overlapping invalidations are not drawn twice.
            using (PdnRegion scansRegion = GeometryHelper.CreateRegion(regionScans, 0, regionScans.Length))
            {
                Rectangle[] cleanedUpRegionScans = scansRegion.GetRegionScansReadOnlyInt();
                Rectangle[] threadedROIs;
                Rectangle[] threadedScaledROIs;

                // A single rectangle would give all work to one chunk, so one taller than a pixel
                // is cut into ProcessorCount pieces. The unscaled and scaled pieces are split
                // separately from the unscaled and scaled rectangles.
                if (cleanedUpRegionScans.Length == 1 && cleanedUpRegionScans[0].Height > 1)
                {
                    // Break this up into smaller chunks to be processed on different threads
                    Rectangle[] roiChunks = new Rectangle[Environment.ProcessorCount];
                    GeometryHelper.SplitRectangle(cleanedUpRegionScans[0], roiChunks);
                    threadedROIs = roiChunks;

                    threadedScaledROIs = threadedROIs;
                    if (dst.Surface.Scaling != ZoomFactor.One)
                    {
                        // Break this up into smaller chunks to be processed on different threads
                        Rectangle[] scaledRoiChunks = new Rectangle[Environment.ProcessorCount];
                        GeometryHelper.SplitRectangle(
                            Rectangle.Ceiling(
                                dst.Surface.Scaling.ScaleRectangleF((RectangleF)cleanedUpRegionScans[0])),
                            scaledRoiChunks);
                        threadedScaledROIs = scaledRoiChunks;
                    }
                }
                else
                {
                    // Several rectangles already give parallel work; each gets a scaled copy
                    // rounded outward by Rectangle.Ceiling, so index i in both arrays names the
                    // same area.
                    threadedROIs = cleanedUpRegionScans;
                    threadedScaledROIs = new Rectangle[threadedROIs.Length];
                    for (int i = 0; i < threadedROIs.Length; i++)
                    {
                        threadedScaledROIs[i] = Rectangle.Ceiling(
                            dst.Surface.Scaling.ScaleRectangleF((RectangleF)threadedROIs[i]));
                    }
                }

                int procCount = Environment.ProcessorCount;
                for (int proc = 0; proc < procCount; ++proc)
                {
                    // Integer division spreads L rectangles over N processors. With L=5 and N=4
                    // the ranges are [0,1), [1,2), [2,3), [3,5); with L=2 and N=4 they are [0,0),
                    // [0,1), [1,1), [1,2), so some chunks are empty.
                    int rectStartIndex = proc * threadedROIs.Length / procCount;
                    int rectEndIndex = (proc + 1) * threadedROIs.Length / procCount;

                    UpdateScansContext context = new UpdateScansContext(
                        this,
                        dst,
                        threadedROIs,
                        threadedScaledROIs,
                        rectStartIndex,
                        rectEndIndex - rectStartIndex);
                    // The last chunk runs on the calling thread while queued chunks run on the
                    // task queue; Render is therefore called concurrently, so Elements must not
                    // change during Update.
                    if (proc == procCount - 1)
                    {
                        context.UpdateScans(context);
                    }
                    else
                    {
                        this.threadPool.QueueUserWorkItem(context.UpdateScans, context);
                    }
                }
            }

            // Blocks until every queued chunk has finished.
            this.threadPool.Wait();
            return true;
        }

        /// <summary>
        /// Renders the background and the visible elements to the destination surface.
        /// </summary>
        /// <param name="args">The context in which to render the element.</param>
        /// <param name="roi">The region of interest to render. This region is in source bounds coordinates.</param>
        public void Render(SurfaceRenderer args, Rectangle[] roi, Rectangle[] scaledRoi, int startIndex, int length, bool clearBackground)
        {
            // Background colour and image are drawn only when clearing; otherwise elements are
            // painted over what the surface already holds.
            if (clearBackground)
            {
                // The colour fill uses the scaled rectangles, because it writes straight into
                // surface pixels.
                this.ClearBackground(args.Surface, scaledRoi, startIndex, length);

                if (this.BackgroundImage != null)
                {
                    this.BackgroundImage.RenderUnchecked(args, roi, scaledRoi, startIndex, length);
                }
            }

            // Elements are drawn in list order, so later ones cover earlier ones. Hidden elements
            // are skipped, including those hidden by layers.
            foreach (Element element in this.Elements)
            {
                if (element.Visible)
                {
                    element.RenderUnchecked(args, roi, scaledRoi, startIndex, length);
                }
            }
        }

        #endregion

        #region Methods
        private void ClearBackground(Surface surface, Rectangle[] rois, int startIndex, int length)
        {
            for (int i = startIndex; i < startIndex + length; i++)
            {
                ClearBackground(surface, rois[i]);
            }
        }

        private void ClearBackground(Surface surface, Rectangle roi)
        {
            // Rectangle is a struct, so this clips only the local copy; the caller's array keeps
            // its values.
            roi.Intersect(surface.Bounds);
            surface.Clear(roi, this.m_backgroundBgra);
        }

        private void Validate()
        {
            this.m_updateRegion.Clear();
        }

        [field: NonSerialized]
        public event InvalidateEventHandler Invalidated;

        private void OnInvalidated(InvalidateEventArgs e)
        {
            if (Invalidated != null)
            {
                Invalidated(this, e);
            }
        }

        public void Invalidate()
        {
            Rectangle invalidRectangle = this.Bounds;

            // The full bounds cover any earlier rectangles, so the region is reset to that one
            // rectangle.
            this.m_updateRegion.Clear();

            this.m_updateRegion.Add(invalidRectangle);

            this.OnInvalidated(new InvalidateEventArgs(invalidRectangle));
        }

        public void Invalidate(Rectangle roi)
        {
            // Clips to the document. A rectangle wholly outside gives Rectangle.Empty, which is
            // still added and reported.
            Rectangle invalidRectangle = Rectangle.Intersect(roi, this.Bounds);

            this.m_updateRegion.Add(invalidRectangle);
            this.OnInvalidated(new InvalidateEventArgs(invalidRectangle));
        }

        public void Invalidate(RectangleF[] roi)
        {
            foreach (RectangleF r in roi)
            {
                // Truncate drops fractions toward zero: (10.7, 5.2, 3.9, 2.9) becomes (10, 5, 3,
                // 2).
                this.Invalidate(Rectangle.Truncate(r));
            }
        }

        public void Invalidate(RectangleF roi)
        {
            this.Invalidate(Rectangle.Truncate(roi));
        }

        public void Invalidate(Rectangle[] roi)
        {
            foreach (Rectangle r in roi)
            {
                this.Invalidate(r);
            }
        }

        public void AddElement(Element element)
        {
            this.Elements.Add(element);
            this.Invalidate(element.Bounds);
        }

        public void InsertElement(Element element, int index)
        {
            this.Elements.Insert(index, element);
            this.Invalidate(element.Bounds);
        }

        public void RemoveElement(Element element)
        {
            // Bounds are read before removal so the area the element covered is repainted.
            var r = element.Bounds;
            this.Elements.Remove(element);
            this.Invalidate(r);
        }

        public void MoveElement(Element element, int newIndex)
        {
            int index = this.Elements.IndexOf(element);
            this.Elements.Move(index, newIndex);
            this.Invalidate(element.Bounds);
        }

        public void MoveElement(Element element, bool moveUp)
        {
            int index = this.Elements.IndexOf(element);
            // "Up" means one place later in the list, which draws above its neighbour. A target
            // index outside the list leaves it unchanged.
            int newIndex = moveUp ? index + 1 : index - 1;

            if (newIndex < 0 || newIndex >= this.Elements.Count)
            {
                return;
            }

            this.Elements.Move(index, newIndex);
            this.Invalidate(element.Bounds);
        }

        public void InitializeElements()
        {
            foreach (Element element in this.Elements)
            {
                element.Initialized();
            }
        }

        /// <summary>
        /// Passing null recomputes visibility for every element; otherwise only the given layer's
        /// elements are updated.
        /// </summary>
        public void UpdateLayerElementVisibility(LayerInfo layerInfo)
        {
            IEnumerable<Element> affectedElems = null;
            if (layerInfo == null)
            {
                affectedElems = this.Elements;
            }
            else
            {
                affectedElems = layerInfo.Elements;
            }

            foreach (Element elem in affectedElems)
            {
                // An element in no layer keeps its current Visible value. An element in any layer
                // is visible if at least one of those layers is visible, e.g. hidden layer A plus
                // visible layer B gives visible.
                List<LayerInfo> relevantLayers = this.Layers.FindAll(l => l.ContainsElement(elem));
                if (relevantLayers.Count > 0)
                {
                    elem.Visible = false; // default to false
                }
                foreach (LayerInfo l in relevantLayers)
                {
                    if (l.Visible)
                    {
                        elem.Visible = true;
                        break;
                    }
                }
            }

            // Repaints the area ElementLayout.GetBounds returns for the affected elements,
            // covering both newly shown and newly hidden ones.
            this.Invalidate(ElementLayout.GetBounds(affectedElems.ToList()));
        }

        #endregion

        #region Private Methods and Operators

        private void Elements_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Added elements get the invalidation and dirty handlers plus the document's Settings;
            // removed ones are unhooked. Move, Replace and Reset events only mark the document
            // dirty.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object v in e.NewItems)
                {
                    Element element = v as Element;
                    if (element != null)
                    {
                        element.Invalidated += this.Element_Invalidated;
                        element.NotifyDirty += this.Element_NotifyDirty;
                        element.Settings = this.Settings;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (object v in e.OldItems)
                {
                    Element element = v as Element;
                    if (element != null)
                    {
                        element.Invalidated -= this.Element_Invalidated;
                        element.NotifyDirty -= this.Element_NotifyDirty;
                    }
                }
            }

            this.Dirty = true;
        }

        private void Element_NotifyDirty(object sender, EventArgs e)
        {
            this.Dirty = true;
        }

        private void Element_Invalidated(object sender, InvalidateEventArgs e)
        {
            // Forwards the element's rectangle, which is clipped to the document bounds and added
            // to the update region.
            this.Invalidate(e.InvalidRect);
        }

        #endregion

        #region Properties

        [XmlIgnore]
        [Browsable(false)]
        public List<Element> VisibleElements
        {
            get
            {
                // Builds a new list on every access, in draw order, bottom to top.
                return this.Elements.Where(e => e.Visible).ToList();
            }
        }

        #endregion

        #region Methods

        // function to get the element which has the point
        public Element ElementAtPoint(Point pt)
        {
            // Reversed so the topmost visible element is tested first and returned.
            List<Element> reversedElements = this.VisibleElements.ToList();
            reversedElements.Reverse();
            foreach (Element elem in reversedElements)
            {
                if (elem.IsPointTouching(pt))
                {
                    return elem;
                }
            }

            return null;
        }

        public List<Element> ElementsAtPoint(Point pt)
        {
            List<Element> result = new List<Element>();
            // Results are ordered topmost first.
            List<Element> reversedElements = this.VisibleElements.ToList();
            reversedElements.Reverse();
            foreach (Element elem in reversedElements)
            {
                if (elem.IsPointTouching(pt))
                {
                    result.Add(elem);
                }
            }

            return result;
        }

        public List<Element> ElementsWithinBounds(Rectangle bounds)
        {
            // Results keep draw order, bottom to top, unlike ElementsAtPoint.
            List<Element> allElements = this.VisibleElements.ToList();
            List<Element> selectedElements = new List<Element>();
            foreach (Element elem in allElements)
            {
                if (elem.IntersectsWithBounds(bounds))
                {
                    selectedElements.Add(elem);
                }
            }

            return selectedElements;
        }

        public void ResizeAllElements(PointF scaleDelta, PointF offsetVector, Rectangle referenceBounds)
        {
            ElementLayout.TryFitElements(this.Elements.ToList(), scaleDelta, offsetVector, referenceBounds);
            this.Dirty = true;
        }

        public void ScaleElementsFromOldBounds(
            int oldWidth,
            int oldHeight,
            int newWidth,
            int newHeight)
        {
            // Fits the old aspect ratio inside the new size. For 1200x800 (ratio 1.5) into
            // 900x900: width 900, height 600, difference (-300,-200). Into 1600x800: height 1066
            // exceeds 800, so height becomes 800, width 1200, and the difference is (0,0).
            double aspectRatio = (double)oldWidth / oldHeight;
            int width = newWidth;
            int height = (int)(width / aspectRatio);

            if (height > newHeight)
            {
                height = newHeight;
                width = (int)(height * aspectRatio);
            }

            // The size difference and (1,1) are passed to ResizeAllElements with the old bounds as
            // reference.
            PointF offsetVector = new PointF(width - oldWidth, height - oldHeight);
            this.ResizeAllElements(offsetVector, new PointF(1, 1), new Rectangle(0, 0, oldWidth, oldHeight));
        }

        public void ResizeDocument(int newWidth, int newHeight)
        {
            // Must run before Width and Height change, because it reads the current size as the
            // old bounds.
            this.ScaleElementsFromOldBounds(this.Width, this.Height, newWidth, newHeight);
            this.Width = newWidth;
            this.Height = newHeight;
        }

        #endregion

        #region Fields
        /// <summary>
        /// Snapshot and saved background image made by BeginEdit, used by CancelEdit and released
        /// by EndEdit.
        /// </summary>
        private Document tmpDoc = null;

        private Bitmap oldBackgroundBitmap = null;
        private string oldSvgXML = null;

        #endregion

        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            // Releases the background image, then every element, and finally empties the list.
            if (this.BackgroundImage != null)
            {
                this.BackgroundImage.Dispose();
                this.BackgroundImage = null;
            }

            foreach (Element elem in this.Elements)
            {
                elem.Dispose();
            }

            this.Elements.Clear();
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// Holds one chunk of Update's work: shared read-only rectangle arrays plus the index range
        /// this chunk renders.
        /// </summary>
        private sealed class UpdateScansContext
        {
            private readonly Document document;
            private readonly SurfaceRenderer dst;
            private readonly Rectangle[] scaledScans;
            private readonly Rectangle[] scans;
            private readonly int length;
            private readonly int startIndex;

            public UpdateScansContext(Document document, SurfaceRenderer dst, Rectangle[] scans, Rectangle[] scaledScans, int startIndex, int length)
            {
                this.document = document;
                this.dst = dst;
                this.scans = scans;
                this.scaledScans = scaledScans;
                this.startIndex = startIndex;
                this.length = length;
            }

            /// <summary>
            /// Takes an object parameter so it can be queued as a work item; the argument is
            /// ignored and the context's own fields are used.
            /// </summary>
            public void UpdateScans(object context)
            {
                this.document.Render(this.dst, this.scans, this.scaledScans, this.startIndex, this.length, true);
            }
        }
        #endregion
    }
}
