/*
 * Defines the abstract base for drawable design elements on a schematic surface. It holds vector
 * position, size and anchor values, zoom and label settings, and editing flags, most of them shown
 * in a property editor through the IR attributes. An IEditableObject edit cycle snapshots opacity
 * and forwards BeginEdit, CancelEdit and EndEdit to ElementDetails, and a committed edit raises
 * NotifyDirty. Rendering runs from RenderUnchecked through the ROI-range RenderImpl, which calls
 * the abstract single-ROI RenderImpl for each ROI that touches Bounds. Opacity changes flag the
 * blend op for lazy rebuild in CompileBlendOp, and field-of-view child elements are kept as XML
 * until first read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DesignTools;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Details;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.Design.Elements
{
    /// <summary>
    /// Subclasses supply the type, the pixel and vector bounds, hit testing, translate and scale,
    /// and single-ROI drawing. The base class holds the shared settings, the edit cycle and the ROI
    /// filtering.
    /// </summary>
    public abstract class Element : IEditableObject, IDisposable, IDynamicPropertyVisibility
    {
        public const float MIN_ELEMENTWIDTH = 10;

        public const float MIN_ELEMENTHEIGHT = 10;

        /// <summary>
        /// Set to true by Initialized(). Subclasses can read it to tell whether post-creation setup
        /// has already run.
        /// </summary>
        protected bool m_initialized;

        /// <summary>
        /// Lazily built cache of field-of-view children. While it is null, the FovElements getter
        /// rebuilds it from m_fovElementsXML.
        /// </summary>
        private List<Element> m_fovElements;
        /// <summary>
        /// Raw XML stored by the FovElementsXML setter. It is parsed only when FovElements is first
        /// read with an empty cache.
        /// </summary>
        private string m_fovElementsXML;

        #region Properties

        /// <summary>
        /// Public field marked XmlIgnore, so it is never persisted and is hidden from the property
        /// grid.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public int ZIndex;

        /// <summary>
        /// The type of this element.
        /// </summary>
        [Browsable(false)]
        public abstract ElementTypes ElementType { get; }

        /// <summary>
        /// The bounds of this element, in pixel units.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public abstract Rectangle Bounds { get; }

        /// <summary>
        /// The bounds of this element, in vectorgraphics units.
        /// </summary>
        [Browsable(false),XmlIgnore]
        public abstract RectangleF VGBounds { get; }

        /// <summary>
        /// Backing value for VecPositionX and VecPositionY, which change its X and Y in place
        /// rather than replacing the Vec2D.
        /// </summary>
        public virtual Vec2D VecPosition { get; set; } = new Vec2D(0, 0);

        /// <summary>
        /// Defaults to 1×1. The VecSizeWidth and VecSizeHeight setters map any non-positive value
        /// to 1, so editing through them never produces a zero size.
        /// </summary>
        public virtual Vec2D VecSize { get; set; } = new Vec2D(1, 1);

        [Browsable(false)]
        public virtual Vec2D VecAnchorPosition { get; set; } = new Vec2D(0, 0);

        /// <summary>
        /// The size of this element.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public abstract Size Size { get; }

        [IRCategory("Status/Label")]
        [IRDescription("Show/Hide Element Status when mouse is over the Element. In order to show appropriate text, use the Status/Hover Text setting of Element Presenter.")]
        [IRDisplayName("Show Status on Mouse Hover")]
        public bool IsMouseTagEnabled { get; set; } = true;

        /// <summary>
        /// Label position and size in vector units. The 10×10 default applies until it is set.
        /// </summary>
        public Vec2D VecTagPosition { get; set; } = new Vec2D(0, 0);

        public Vec2D VecTagSize { get; set; } = new Vec2D(10, 10);

        /// <summary>
        /// Not serialized. UpdateStaticAnchorPosition recomputes it from VecSize and
        /// StaticPositionType.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public Vec2D VecStaticAnchorPosition { get; set; } = new Vec2D(0, 0);

        [IRCategory("Selection")]
        [IRDisplayName("Selectable")]
        [IRDescription("Enable Element Selection Using Mouse.")]
        public bool IsSelectable { get; set; } = true;

        [IRDescription("Draw Selection Area when Element Selected.")]
        [IRCategory("Selection")]
        [IRDisplayName("Draw")]
        public bool IsRenderSelectionAreaEnabled { get; set; } = true;



        /// <summary>
        /// Starts true so the first CompileBlendOp always builds an op. OpacityUpdated sets it back
        /// to true.
        /// </summary>
        private bool m_regenerateBlendOp = true;


        /// <summary>
        /// Initializes a new instance of the <see cref="Element"/> class.
        /// </summary>
        public Element()
        {
            // m_opacity already starts at 255, so this assignment passes the setter's equality
            // check and OpacityUpdated does not run during construction.
            Opacity = 255;

            Visible = true;

            // Each construction gets a fresh Guid. ID is not XmlIgnore, so the identity is written
            // out with the element.
            ID = System.Guid.NewGuid();
            ZoomHVPosition = ZoomHVPositions.CenterCenter;
            DynamicSize = DynamicSizes.SizeWithBackground;
            DynamicVisibility = DynamicVisibilities.VisibleAlways;

            TagPositionType = TagPositionTypes.PresenterSetting;

            // Starting with Disabled makes IsPropertyVisible show DynamicSize and hide
            // StaticVisibility by default.
            StaticPositionType = StaticPositionTypes.Disabled;
            StaticVisibility = StaticVisibilties.MapSelection;
            IsEditLocked = false;
            IsEditHidden = false;
            Description = "";
        }
        #endregion


        #region Methods

        /// <summary>
        /// Called by the framework before adding this element to the shape templates collection.
        /// </summary>
        /// <param name="location">The unsnapped location this element will be placed.</param>
        public virtual void InitializeDefaultSettings(PointF location)
        {
        }

        /// <summary>
        /// Called after this element has been created.
        /// </summary>
        public virtual void Initialized()
        {
            // Overrides that run their own setup should still call this so m_initialized becomes
            // true.
            m_initialized = true;
        }

        #endregion

        #region IEditableObject Implementation

        /// <summary>
        /// List of field-of-view child elements. It is kept out of the XML and the property grid
        /// and persisted only through FovElementsXML.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public List<Element> FovElements
        {
            get
            {
                // Once the cache is filled (or a list is assigned), later reads return it without
                // parsing the XML again.
                if (m_fovElements != null)
                {
                    return m_fovElements;
                }

                // FovSectorElement and FovFreeFormShapeElement are passed as extra known types for
                // the polymorphic list. The ?? fallback makes sure the cache is never null after
                // this line, even when deserialization yields null.
                m_fovElements = SerializeHelper.DeserializeItem<List<Element>>(m_fovElementsXML, new[] { typeof(FovSectorElement), typeof(Shapes.FovFreeFormShapeElement) }) ?? new List<Element>();

                // This reads the property again, but m_fovElements is already set, so the call
                // returns the cache instead of recursing.
                foreach (var item in FovElements)
                {
                    var fov = item as IFovElement;

                    if (fov != null)
                    {
                        // Each child that implements IFovElement is given this element as its
                        // parent. Children of other types are left as they are.
                        fov.ParentElement = this;
                    }
                }

                return m_fovElements;
            }
            set
            {
                // The assigned list replaces the cache, and m_fovElementsXML is not touched. If
                // null is assigned, the next read rebuilds the list from the last stored XML.
                m_fovElements = value;
            }
        }

        [Browsable(false)]
        public string FovElementsXML
        {
            // The getter always serializes the live FovElements list, so the XML written on save
            // follows the current children rather than the string that was loaded. Reading it
            // forces the lazy deserialization first.
            get
            {
                // An empty list is written as "", not as an empty XML list.
                if (!this.FovElements.Any())
                {
                    return "";
                }

                return SerializeHelper.SerializeItem(FovElements, new[] { typeof(FovSectorElement), typeof(Shapes.FovFreeFormShapeElement) }, false);
            }
            // The setter only stores the string, and parsing waits for the first FovElements read.
            // If the list is already cached, a new string has no effect until the cache is
            // cleared.
            set { m_fovElementsXML = value; }
        }

        [Browsable(false)]
        public Guid ID { get; set; }

        [IRDisplayName("Description")]
        [Browsable(true)]
        [IRCategory("Editing Settings")]
        public string Description { get; set; }


        [IRCategory("Editing Settings")]
        [Browsable(true)]
        [IRDisplayName("Locked")]
        public bool IsEditLocked { get; set; }

        /// <summary>
        /// XmlIgnore means the hidden flag is not saved, so every loaded or newly created element
        /// starts visible in the editor.
        /// </summary>
        [IRDisplayName("Hidden")]
        [XmlIgnore, Browsable(true), IRCategory("Editing Settings")]
        public bool IsEditHidden { get; set; }


        [Browsable(false)]
        public string ElementTypeDescription { get { return GetElementTypeDescription(); } }

        /// <summary>
        /// The base returns "". Subclasses override it with a label, as the group and icon elements
        /// do.
        /// </summary>
        protected virtual string GetElementTypeDescription()
        {
            return "";
        }


        /// <summary>
        /// Returns a string indicating the state of the element
        /// </summary>
        public string ElementDetailsDescription
        {
            get { return GetElementDetailsDescription(); }
        }

        protected virtual string GetElementDetailsDescription()
        {
            // Without details the description is empty rather than null, so callers can show it
            // directly.
            if (ElementDetails == null)
            {
                return "";
            }

            return ElementDetails.ToString();
        }

        [DisplayFormat(DataFormatString = "{0:0.00}", ApplyFormatInEditMode = true)]
        [IRDisplayName("X Position"), XmlIgnore]
        [IRCategory("Positioning")]
        public double VecPositionX
        {
            get => VecPosition.X;
            // Negative and zero inputs are clamped to 0. For example, -5 becomes 0 and 12.3 stays
            // 12.3.
            set => VecPosition.X = value > 0 ? value : 0;
        }

        [DisplayFormat(DataFormatString = "{0:0.00}", ApplyFormatInEditMode = true)]
        [IRCategory("Positioning")]
        [IRDisplayName("Y Position"), XmlIgnore]
        public double VecPositionY
        {
            get => VecPosition.Y;
            // Uses the same clamp as X: any value ≤ 0 becomes 0.
            set => VecPosition.Y = value > 0 ? value : 0;
        }

        /// <summary>
        /// The width of the element.
        /// </summary>
        [IRCategory("Positioning"), Range(0.0d, double.MaxValue)]
        [IRDisplayName("Width")]
        [DisplayFormat(DataFormatString = "{0:0.00}", ApplyFormatInEditMode = true), XmlIgnore]
        public double VecSizeWidth
        {
            get => VecSize.X;
            // Any value ≤ 0 becomes 1. For example, 0 becomes 1, -3 becomes 1 and 2.5 stays 2.5.
            set => VecSize.X = value > 0 ? value : 1;
        }

        /// <summary>
        /// The height of the element.
        /// </summary>
        [IRCategory("Positioning"), Range(0.0d, double.MaxValue)]
        [DisplayFormat(DataFormatString = "{0:0.00}", ApplyFormatInEditMode = true), XmlIgnore]
        [IRDisplayName("Height")]
        public double VecSizeHeight
        {
            get => VecSize.Y;
            // Uses the same rule as width: non-positive heights are stored as 1.
            set => VecSize.Y = value > 0 ? value : 1;
        }

        [IRDescription("")]
        [IRDisplayName("GPS Position")]
        [IRCategory("Positioning")]
        public virtual Vec2D VecGPSPosition { get; set; }

        [IRDisplayName("Dynamic Size")]
        [IRDescription("Size With Background: The element grows and shrinks with the background.\r\nConstant Size: The element maintains a fixed size irrespective of the zoom level. \r\nConstant Size Within Zoom Range: The element maintains a fixed size only within the specified zoom range.")]
        [IRCategory("Zoom Behaviour")]
        public DynamicSizes DynamicSize { get; set; }

        /// <summary>
        /// Shown in the editor only while DynamicSize is Range (see IsPropertyVisible).
        /// </summary>
        [IRDescription("Specify the start zoom value in percentage.\r\nSpecify a zoom range in percentage within which you want the element to maintain a fixed size.")]
        [IRCategory("Zoom Behaviour")]
        [IRDisplayName("Dynamic Size Zoom Range Start (%)")]
        public uint ZoomDisableRangeMin { get; set; }

        [IRDisplayName("Dynamic Size Zoom Range End (%)")]
        [IRDescription("Specify the end zoom value in percentage.\r\nSpecify a zoom range in percentage within which you want the element to maintain a fixed size.\r\nSpecify 0 if you want it to be the maximum zoom value of the document.")]
        [IRCategory("Zoom Behaviour")]
        public uint ZoomDisableRangeMax { get; set; }

        [IRDisplayName("Dynamic Size Zoom Position")]
        [IRDescription("Select one of the predefined position or specify a position relative to which the element will be positioned.")]
        [Browsable(false)]
        [IRCategory("Zoom Behaviour")]
        public ZoomHVPositions ZoomHVPosition { get; set; }

        [IRDescription("The position relative to which the element will have a fixed size.")]
        [XmlIgnore]
        [Browsable(false)]
        [IRCategory("Zoom Behaviour")]
        [IRDisplayName("Specify Dynamic Size Zoom Position")]
        public Point ZoomPosition { get; set; }

        /// <summary>
        /// When this is VisibleRange, IsPropertyVisible shows ZoomVisibilityRangeMin and
        /// ZoomVisibilityRangeMax.
        /// </summary>
        [IRDisplayName("Dynamic Visibility")]
        [IRCategory("Zoom Behaviour")]
        [IRDescription("Select if you want the element to be visible\r\n- all the time\r\n- or within a given zoom range. You will need to specify the Dynamic Visibility Zoom Range Start and End.")]
        public DynamicVisibilities DynamicVisibility { get; set; }

        [IRDisplayName("Dynamic Visibility Zoom Range Start (%)")]
        [IRCategory("Zoom Behaviour")]
        [IRDescription("Specify a percentage zoom value starting from where you would want the element visible.")]
        public uint ZoomVisibilityRangeMin { get; set; }

        [IRCategory("Zoom Behaviour")]
        [IRDisplayName("Dynamic Visibility Zoom Range End (%)")]
        [IRDescription("Specify a percentage zoom value (greater then then starting value) upto where you would want the element visible. \r\nSpecify 0 if you would want the element visible up to the maximum zoom value of the document.")]
        public uint ZoomVisibilityRangeMax { get; set; }

        [IRCategory("Status/Label")]
        [IRDescription("Select appropriate label position with respect to Element position or select Disable to disable labels.")]
        [IRDisplayName("Label Position")]
        public TagPositionTypes TagPositionType { get; set; }

        public bool IsTagEnabled()
        {
            // Every TagPositionType other than Disabled counts as enabled, including the
            // PresenterSetting default.
            return TagPositionType != TagPositionTypes.Disabled;
        }

        [IRDisplayName("Label Size")]
        [IRCategory("Status/Label")]
        [IRDescription("Set the size of the Label")]
        public TagSizeTypes TagSizeType { get; set; }

        [IRCategory("Fixed Position")]
        [IRDisplayName("Fixed Position")]
        [IRDescription("The Position of the Element Remains Fixed With Respect to Window even when the Map is Moved.")]
        [XmlIgnore]
        [Browsable(false)]
        public StaticPositionTypes StaticPositionType { get; set; }

        [IRDescription("Select Visibility of this Fixed Position Element")]
        [IRDisplayName("Visibilty")]
        [IRCategory("Fixed Position")]
        [XmlIgnore]
        [Browsable(false)]
        public StaticVisibilties StaticVisibility { get; set; }

        /// <summary>
        /// Sets VecStaticAnchorPosition in place as a signed offset of the element's full width and
        /// height, pointing inward from the chosen window edge. For example, with VecSize (20, 10),
        /// TopRight gives (-20, 10) and BottomCenter gives (0, -10).
        /// </summary>
        public virtual void UpdateStaticAnchorPosition()
        {
            var w = VecSize.X;
            var h = VecSize.Y;

            switch (StaticPositionType)
            {
                // Left positions use +w, right positions use -w, top positions use +h and bottom
                // positions use -h. Center positions use 0 on that axis.
                case StaticPositionTypes.TopLeft:
                    Vec2DHelpers.Set(VecStaticAnchorPosition, w, h);
                    break;

                case StaticPositionTypes.TopCenter:
                    Vec2DHelpers.Set(VecStaticAnchorPosition, 0, h);
                    break;

                case StaticPositionTypes.TopRight:
                    Vec2DHelpers.Set(VecStaticAnchorPosition, -w, h);
                    break;

                case StaticPositionTypes.CenterLeft:
                    Vec2DHelpers.Set(VecStaticAnchorPosition, w, 0);
                    break;

                case StaticPositionTypes.CenterRight:
                    Vec2DHelpers.Set(VecStaticAnchorPosition, -w, 0);
                    break;

                case StaticPositionTypes.BottomLeft:
                    Vec2DHelpers.Set(VecStaticAnchorPosition, w, -h);
                    break;

                case StaticPositionTypes.BottomCenter:
                    Vec2DHelpers.Set(VecStaticAnchorPosition, 0, -h);
                    break;

                case StaticPositionTypes.BottomRight:
                    Vec2DHelpers.Set(VecStaticAnchorPosition, -w, -h);
                    break;

                // Disabled and any position without a case leave the anchor at its previous value.
                default:
                    break;
            }
        }


        [XmlIgnore, Browsable(false)]
        public ElementStyle Settings
        {
            get => m_settings;
            // Nothing happens when the same value is assigned again. Otherwise the updating hook
            // runs while the old style is still in place and the updated hook runs after the new
            // one is stored, so overrides can detach from the old value and attach to the new one.
            set
            {
                if (m_settings != value)
                {
                    EnvironmentSettingsUpdating();
                    m_settings = value;
                    EnvironmentSettingsUpdated();
                }
            }
        }
        private ElementStyle m_settings;

        internal virtual void EnvironmentSettingsUpdating() { }

        internal virtual void EnvironmentSettingsUpdated() { }

        /// <summary>
        /// If the element is visible or not.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool Visible { get; set; }

        /// <summary>
        /// The angle to rotate this element clockwise, in degrees. Some elements require a multiple of 90 degrees.
        /// </summary>
        [IRDisplayName("Rotate Angle")]
        [IRDescription("The angle to rotate this element clockwise, in degrees. Some elements require a multiple of 90 degrees.")]
        [Browsable(true)]
        [IRCategory("Default Display Settings")]
        public double RotateAngle
        {
            // The raw angle is stored, and the getter reduces it with C#'s %, which keeps the
            // sign. For example, 450 reads as 90, 360 reads as 0 and -390 reads as -30.
            get => m_rotateAngle % 360.0;
            set => m_rotateAngle = value;
        }

        private double m_rotateAngle;


        /// <summary>
        /// The opacity of this element.
        /// </summary>
        [Browsable(false)]
        public int Opacity
        {
            get => m_opacity;
            set
            {
                // OpacityUpdated runs only on a real change, so reassigning the same value does
                // not force a blend-op rebuild.
                if (m_opacity != value)
                {
                    m_opacity = value;
                    OpacityUpdated();
                }
            }
        }
        private int m_opacity = 255;
      
        [IRDisplayName("Opacity")]
        [XmlIgnore]
        [IRCategory("Default Display Settings")]
        public byte OpacityProp
        {
            // Stored values above 255 read as 255. For example, an internal 300 is shown as 255.
            get => (byte)Math.Min(255, m_opacity);
            set => Opacity = value;
        }

        internal virtual void OpacityUpdated()
        {
            // This only marks the blend op as stale. The next CompileBlendOp rebuilds it, so
            // overrides should keep calling the base.
            this.m_regenerateBlendOp = true;
        }


        /// <summary>
        /// Miscellenous static element data.
        /// </summary>
        [Browsable(false)]
        public ElementDetails ElementDetails
        {
            get => m_elementDetails;
            set
            {
                // This uses the same ordered pattern as Settings: ElementDetailsUpdating, then the
                // assignment, then ElementDetailsUpdated, skipped when the value is unchanged.
                if (m_elementDetails != value)
                {
                    ElementDetailsUpdating();
                    m_elementDetails = value;
                    ElementDetailsUpdated();
                }
            }
        }
        private ElementDetails m_elementDetails;

        internal virtual void ElementDetailsUpdating()
        {
        }

        internal virtual void ElementDetailsUpdated()
        {
        }


        /// <summary>
        /// The type of blend function that will be used to composite this layer onto the data below it.
        /// </summary>
        internal IXLAVO.Integriti.Design.PDNStructures.PixelOps.BinaryPixelOp m_compiledBlendOp;

        /// <summary>
        /// Reuses the cached op unless an opacity change flagged it or none exists yet. Full
        /// opacity gets the plain normal blend, and any other value gets an opacity-weighted blend.
        /// For example, Opacity 128 builds NormalOpacityBlendOp(128).
        /// </summary>
        internal virtual void CompileBlendOp()
        {
            if (!m_regenerateBlendOp && m_compiledBlendOp != null)
            {
                return;
            }

            if (Opacity == 255)
            {
                m_compiledBlendOp = new IXLAVO.Integriti.Design.PDNStructures.PixelOps.NormalBlendOp();
            }
            else
            {
                m_compiledBlendOp = new DesignTools.NormalOpacityBlendOp(Opacity);
            }

            // Clearing the flag here makes later calls cheap until opacity changes again.
            this.m_regenerateBlendOp = false;
        }

        public void RefreshVisibility()
        {
            // Forces the element visible whatever its earlier state.
            Visible = true;
        }


        /// <summary>
        /// Public entry that calls the ROI-range overload directly. GroupElement overrides that
        /// overload to pass the same ROI range to each child.
        /// </summary>
        public void RenderUnchecked(
            SurfaceRenderer args,
            Rectangle[] roi,
            Rectangle[] scaledRoi,
            int startIndex,
            int length)
        {
            RenderImpl(args, roi, scaledRoi, startIndex, length);
        }

        /// <summary>
        /// Render this element.
        /// </summary>
        /// <param name="args">The data for backgrounds and such.</param>
        /// <param name="roi">The ROIs to render.</param>
        /// <param name="scaledRoi">The ROIs (as viewed by the user) to render.</param>
        protected void RenderImpl(
            SurfaceRenderer args,
            Rectangle[] roi,
            Rectangle[] scaledRoi)
        {
            // Renders every ROI by passing the whole array as the range 0..roi.Length.
            RenderImpl(args, roi, scaledRoi, 0, roi.Length);
        }

        /// <summary>
        /// Render this element.
        /// </summary>
        /// <param name="args">The data for backgrounds and such.</param>
        /// <param name="roi">The ROIs to render.</param>
        /// <param name="scaledRoi">The ROIs (as viewed by the user) to render.</param>
        protected virtual void RenderImpl(
            SurfaceRenderer args,
            Rectangle[] roi,
            Rectangle[] scaledRoi,
            int startIndex,
            int length)
        {
            // Render only ROIs that intersect with our bounds.
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                // roi and scaledRoi are parallel arrays indexed together, and only ROIs whose
                // pixel rectangle touches Bounds are drawn. For example, startIndex 2 with length
                // 3 checks indices 2, 3 and 4.
                if (roi[i].IntersectsWith(Bounds))
                {
                    RenderImpl(args, roi[i], scaledRoi[i]);
                }
            }
        }

        /// <summary>
        /// Render this element.
        /// </summary>
        /// <param name="args">The data for backgrounds and such.</param>
        /// <param name="roi">The ROI to render.</param>
        /// <param name="scaledRoi">The ROI (as viewed by the user) to render.</param>
        protected abstract void RenderImpl(
            SurfaceRenderer args,
            Rectangle roi,
            Rectangle scaledRoi);


        /// <summary>
        /// Returns true if a point intersects this element, false otherwise.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public abstract bool IsPointTouching(Point pt);


        public abstract bool IntersectsWithBounds(Rectangle bounds);


        /// <summary>
        /// field:NonSerialized keeps subscriber delegates out of binary serialization of the
        /// element.
        /// </summary>
        [field:NonSerialized]
        public event EventHandler<InvalidateEventArgs> Invalidated;

        protected virtual void OnInvalidated(InvalidateEventArgs e)
        {
            // The null check skips raising the event when nothing has subscribed.
            if (Invalidated != null)
            {
                Invalidated(this, e);
            }
        }

        /// <summary>
        /// Invalidates the specified region.
        /// </summary>
        /// <param name="roi">Region to invalidate.</param>
        public void Invalidate(Rectangle roi)
        {
            // Wraps the rectangle in InvalidateEventArgs and raises Invalidated through the
            // overridable OnInvalidated.
            OnInvalidated(new InvalidateEventArgs(roi));
        }


        internal abstract void Translate(PointF delta);

        internal abstract bool Scale(PointF scaleDelta, PointF offsetVector);


        [field:NonSerialized]
        public event EventHandler NotifyDirty;

        protected virtual void OnNotifyDirty()
        {
            if (NotifyDirty != null)
            {
                // Subscribers receive null EventArgs, so handlers must not read anything from the
                // second argument.
                NotifyDirty(this, null);
            }
        }


        public void BeginEdit()
        {
            // A repeated BeginEdit is ignored, so the opacity snapshot comes from the first call
            // of an edit and is not overwritten.
            if (m_editing)
            {
                return;
            }

            this.m_editing = true;
            OnBeginEdit();
        }


        internal virtual void OnBeginEdit()
        {
            // Opacity is the only value this base saves for rollback. Other element properties
            // keep their edited values after CancelEdit unless a subclass saves them too.
            m_storeOpacity = Opacity;

            if (ElementDetails != null)
            {
                // Nested details take part in the same edit cycle as the element.
                ElementDetails.BeginEdit();
            }
        }


        public void CancelEdit()
        {
            // CancelEdit without a prior BeginEdit does nothing, so the stored opacity is never
            // applied outside an edit.
            if (!m_editing)
            {
                return;
            }

            this.m_editing = false;
            OnCancelEdit();
        }

        internal virtual void OnCancelEdit()
        {
            // The value is restored through the setter, so when it differs OpacityUpdated runs and
            // the blend op is rebuilt on next use.
            Opacity = m_storeOpacity;

            if (ElementDetails != null)
            {
                ElementDetails.CancelEdit();
            }
        }


        public void EndEdit()
        {
            // EndEdit outside an edit does nothing and raises no dirty notification.
            if (!m_editing)
            {
                return;
            }

            this.m_editing = false;
            OnEndEdit();
            // NotifyDirty is raised only when an edit is committed. A cancelled edit does not
            // raise it.
            OnNotifyDirty();
        }

        internal virtual void OnEndEdit()
        {
            if (ElementDetails != null)
            {
                ElementDetails.EndEdit();
            }
        }


        /// <summary>
        /// Set by BeginEdit and cleared by CancelEdit or EndEdit before their hooks run.
        /// </summary>
        private bool m_editing;
        /// <summary>
        /// Opacity saved at BeginEdit, read only by OnCancelEdit.
        /// </summary>
        private int m_storeOpacity;
        #endregion

        #region IDisposable Interface

        /// <summary>
        /// Disposes this object and frees up any resources it was using.
        /// </summary>
        public void Dispose()
        {
            // Forwards to the virtual overload with disposing true, where subclasses release their
            // resources. The base overload does nothing.
            Dispose(true);
        }

        /// <summary>
        /// Disposes this object and frees up any resources it was using.
        /// </summary>
        /// <param name="disposing">If true, Dispose() was called before the object was about to be finalized.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion


        #region IDynamicPropertyVisibility Members

        /// <summary>
        /// Returns a value indicating whether or not the property with the given name
        /// should be visible in a property editor.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>True if the property should be visible, false if the property should be hidden.</returns>
        public virtual bool IsPropertyVisible(string propertyName)
        {
            // Links editor visibility to the mode properties. For example, with DynamicSize set to
            // Range both ZoomDisableRange fields are shown, and with any other value both are
            // hidden.
            switch (propertyName)
            {
                case nameof(ZoomDisableRangeMin):
                case nameof(ZoomDisableRangeMax):
                    return DynamicSize == DynamicSizes.Range;

                case nameof(ZoomVisibilityRangeMin):
                case nameof(ZoomVisibilityRangeMax):
                    return DynamicVisibility == DynamicVisibilities.VisibleRange;

                // DynamicSize is offered only while the element has no fixed window position.
                // StaticVisibility follows the opposite rule.
                case nameof(DynamicSize):
                    return StaticPositionType == StaticPositionTypes.Disabled;

                case nameof(StaticVisibility):
                    return StaticPositionType != StaticPositionTypes.Disabled;

                // Any property name not listed, including unknown names, is treated as visible.
                default:
                    return true;
            }
        }
        #endregion
    }
}
