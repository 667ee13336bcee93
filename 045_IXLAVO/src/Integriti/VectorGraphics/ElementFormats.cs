using System.Collections.Generic;
using System.Drawing;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.VectorGraphics
{
    /// <summary>
    /// Element settings exchanged as JSON with the drawing view. Null members are left out, so an
    /// update carries only the fields that are set.
    /// </summary>
    public class ElementFormat
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("elementType", NullValueHandling = NullValueHandling.Ignore)]
        public string ElementType { get; set; }

        [JsonProperty("groupId", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId { get; set; }

        [JsonProperty("position", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D Position { get; set; }

        [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D Location { get; set; }

        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D Size { get; set; }

        [JsonProperty("isEditHidden", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsEditHidden { get; set; }

        [JsonProperty("isEditLocked", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsEditLocked { get; set; }

        [JsonProperty("rotateAngle", NullValueHandling = NullValueHandling.Ignore)]
        public double? RotateAngle { get; set; }

        [JsonProperty("anchorPosition", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D AnchorPosition { get; set; }

        [JsonProperty("staticAnchorPosition", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D StaticAnchorPosition { get; set; }

        [JsonProperty("cornerRadius", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D CornerRadius { get; set; }

        [JsonProperty("zoomVisibleRange", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D ZoomVisibleRange { get; set; }

        [JsonProperty("zoomBehaviourDisableExtent", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D ZoomBehaviourDisableExtent { get; set; }

        [JsonProperty("staticVisibility", NullValueHandling = NullValueHandling.Ignore)]
        public int? StaticVisibility { get; set; }

        [JsonProperty("staticPositionType", NullValueHandling = NullValueHandling.Ignore)]
        public int? StaticPositionType { get; set; }

        [JsonProperty("dynamicVisibilityType", NullValueHandling = NullValueHandling.Ignore)]
        public int? DynamicVisibilityType { get; set; }

        [JsonProperty("dynamicSizeType", NullValueHandling = NullValueHandling.Ignore)]
        public int? DynamicSizeType { get; set; }

        [JsonProperty("flipDirection", NullValueHandling = NullValueHandling.Ignore)]
        public int? FlipDirection { get; set; }

        [JsonProperty("isSelectable", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsSelectable { get; set; }

        [JsonProperty("isRenderSelectionEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsRenderSelectionEnabled { get; set; }

        [JsonProperty("isMouseTagEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsMouseTagEnabled { get; set; }

        [JsonProperty("mouseTagText", NullValueHandling = NullValueHandling.Ignore)]
        public string MouseTagText { get; set; }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty("isAspectRatioPreserved", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsAspectRatioPreserved { get; set; }

        [JsonProperty("pathPoints", NullValueHandling = NullValueHandling.Ignore)]
        public List<float[]> PathPoints { get; set; }

        [JsonProperty("isClosedPath", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsClosedPath { get; set; }

        [JsonProperty("isOfTypeLine", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsOfTypeLine { get; set; }

        [JsonProperty("fovPresetId", NullValueHandling = NullValueHandling.Ignore)]
        public string FovPresetId { get; set; }

        [JsonProperty("radius", NullValueHandling = NullValueHandling.Ignore)]
        public double? Radius { get; set; }

        [JsonProperty("startAngle", NullValueHandling = NullValueHandling.Ignore)]
        public double? StartAngle { get; set; }

        [JsonProperty("endAngle", NullValueHandling = NullValueHandling.Ignore)]
        public double? EndAngle { get; set; }

        [JsonProperty("elementPresenterId", NullValueHandling = NullValueHandling.Ignore)]
        public string ElementPresenterId { get; set; }

        [JsonProperty("fovProviderName", NullValueHandling = NullValueHandling.Ignore)]
        public string FovProviderName { get; set; }

        [JsonProperty("shapeFormatData", NullValueHandling = NullValueHandling.Ignore)]
        public ShapeFormat ShapeFormat { get; set; }

        [JsonProperty("imageFormatData", NullValueHandling = NullValueHandling.Ignore)]
        public ImageFormat ImageFormat { get; set; }

        [JsonProperty("labelFormatData", NullValueHandling = NullValueHandling.Ignore)]
        public LabelFormat LabelFormat { get; set; }

        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public int? Index { get; set; }

        [JsonProperty("fovType", NullValueHandling = NullValueHandling.Ignore)]
        public int? FovType { get; set; }

        [JsonProperty("isEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsEnabled { get; set; }

        [JsonProperty("isUsingPresenterSettings", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsUsingPresenterSettings { get; set; }

        [JsonProperty("isAutoSizeEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsAutoSizeEnabled { get; set; }

        [JsonProperty("positionType", NullValueHandling = NullValueHandling.Ignore)]
        public int? PositionType { get; set; }

        [JsonProperty("statusLabelElementFormat", NullValueHandling = NullValueHandling.Ignore)]
        public ElementFormat StatusLabelElementFormat { get; set; }

        [JsonProperty("pathPointUpdateFormat", NullValueHandling = NullValueHandling.Ignore)]
        public PathPointUpdateFormat PathPointUpdateFormat { get; set; }

        [JsonIgnore]
        public Font Font { get; set; }

        [JsonProperty("fontSize", NullValueHandling = NullValueHandling.Ignore)]
        public float? FontSize { get; set; }

        [JsonProperty("fontFamily", NullValueHandling = NullValueHandling.Ignore)]
        public string FontFamily { get; set; }

        [JsonProperty("isBold", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsBold { get; set; }

        [JsonProperty("isItalic", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsItalic { get; set; }

        [JsonProperty("isUnderline", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsUnderline { get; set; }

        [JsonProperty("isLineThrough", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsLineThrough { get; set; }

        [JsonProperty("isBestFitEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsBestFitEnabled { get; set; }

        [JsonProperty("horizontalAlignType", NullValueHandling = NullValueHandling.Ignore)]
        public int? HorizontalAlignType { get; set; }

        [JsonProperty("verticalAlignType", NullValueHandling = NullValueHandling.Ignore)]
        public int? VerticalAlignType { get; set; }

        [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
        public string Text { get; set; }

        [JsonProperty("fovElementUpdateFormatList", NullValueHandling = NullValueHandling.Ignore)]
        public List<FovElementUpdateFormat> FovElementUpdateFormatList { get; set; }

        public void AddFovElementUpdateFormat(FovElementUpdateFormat format)
        {
            if (FovElementUpdateFormatList == null)
                FovElementUpdateFormatList = new List<FovElementUpdateFormat>();
            FovElementUpdateFormatList.Add(format);
        }
    }

    /// <summary>
    /// One change to the FOV elements of an element, applied by the view in list order.
    /// </summary>
    public class FovElementUpdateFormat
    {
        public enum FovElementUpdateType
        {
            Create,
            Add,
            Remove,
            Delete,
            SetPresetId,
            SetProperties
        }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("updateType")]
        public FovElementUpdateType UpdateType { get; set; }

        [JsonProperty("elementFormat", NullValueHandling = NullValueHandling.Ignore)]
        public ElementFormat ElementFormat { get; set; }

        public FovElementUpdateFormat(string id, FovElementUpdateType updateType)
        {
            Id = id;
            UpdateType = updateType;
        }
    }

    /// <summary>One path point added, removed or moved at Index.</summary>
    public class PathPointUpdateFormat
    {
        public enum PathPointUpdateTypes
        {
            Add,
            Remove,
            Update
        }

        [JsonProperty("pathPointUpdateType")]
        public PathPointUpdateTypes PathPointUpdateType { get; set; }

        [JsonProperty("index")]
        public int Index { get; set; }

        [JsonProperty("position", NullValueHandling = NullValueHandling.Ignore)]
        public VGVec2D Position { get; set; }
    }

    /// <summary>An image as the view takes it: SVG text or a base64 bitmap.</summary>
    public class ImageData
    {
        public enum ImageTypes
        {
            SVG,
            Raster,
            BITMAP = Raster
        }

        [JsonProperty("type")]
        public ImageTypes Type { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public string Data { get; set; }

        public ImageData()
        {
        }

        public ImageData(ImageTypes type, string data)
        {
            Type = type;
            Data = data;
        }
    }

    public class ShapeFormat
    {
        [JsonProperty("isStrokeEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsStrokeEnabled { get; set; }

        [JsonProperty("strokeWidth", NullValueHandling = NullValueHandling.Ignore)]
        public int? StrokeWidth { get; set; }

        [JsonProperty("opacity", NullValueHandling = NullValueHandling.Ignore)]
        public float? Opacity { get; set; }

        [JsonProperty("fillColor", NullValueHandling = NullValueHandling.Ignore)]
        public string HTMLFillColor { get; set; }

        [JsonIgnore]
        public Color? FillColor { get; set; }

        [JsonProperty("strokeColor", NullValueHandling = NullValueHandling.Ignore)]
        public string HTMLStrokeColor { get; set; }

        [JsonIgnore]
        public Color? StrokeColor { get; set; }

        [JsonProperty("animationFormat", NullValueHandling = NullValueHandling.Ignore)]
        public AnimationFormat AnimationFormatData { get; set; }
    }

    public class ImageFormat
    {
        [JsonProperty("imageData", NullValueHandling = NullValueHandling.Ignore)]
        public ImageData ImageData { get; set; }

        [JsonProperty("imageOpacity", NullValueHandling = NullValueHandling.Ignore)]
        public float? ImageOpacity { get; set; }

        [JsonProperty("isOverlayEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsOverlayEnabled { get; set; }

        [JsonProperty("animationFormat", NullValueHandling = NullValueHandling.Ignore)]
        public AnimationFormat AnimationFormatData { get; set; }
    }

    public class LabelFormat
    {
        [JsonProperty("textOpacity", NullValueHandling = NullValueHandling.Ignore)]
        public float? TextOpacity { get; set; }

        [JsonProperty("textColor", NullValueHandling = NullValueHandling.Ignore)]
        public string HTMLTextColor { get; set; }

        [JsonIgnore]
        public Color? TextColor { get; set; }

        [JsonProperty("statusPositionType", NullValueHandling = NullValueHandling.Ignore)]
        public int? StatusPositionType { get; set; }

        [JsonProperty("animationFormat", NullValueHandling = NullValueHandling.Ignore)]
        public AnimationFormat AnimationFormatData { get; set; }
    }

    public class LayerFormat
    {
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public int? Index { get; set; }

        [JsonProperty("isVisible", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsVisible { get; set; }

        [JsonProperty("defaultVisibility", NullValueHandling = NullValueHandling.Ignore)]
        public bool? DefaultVisibility { get; set; }

        [JsonProperty("isMenuViewable", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsMenuViewable { get; set; }

        [JsonProperty("elementIds", NullValueHandling = NullValueHandling.Ignore)]
        public List<System.Guid> ElementIds { get; set; }

        [JsonProperty("toAddElementIds", NullValueHandling = NullValueHandling.Ignore)]
        public List<System.Guid> ToAddElementIds { get; set; }

        [JsonProperty("toRemoveElementIds", NullValueHandling = NullValueHandling.Ignore)]
        public List<System.Guid> ToRemoveElementIds { get; set; }

        /// <summary>Whether this format carries a change to the layer's element list.</summary>
        public virtual bool ElementListUpdatesAvailable()
        {
            return ElementIds != null || ToAddElementIds != null || ToRemoveElementIds != null;
        }
    }

    public class Layer
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("layerFormat")]
        public LayerFormat LayerFormat { get; set; } = new LayerFormat();

        public Layer(int id)
        {
            Id = id;
        }
    }

    /// <summary>
    /// A map as first sent to the view: its id and name go into its MapFormat.
    /// </summary>
    public class VGSchematicMap
    {
        public MapFormat MapFormat { get; } = new MapFormat();

        public VGSchematicMap(string id, string name)
        {
            MapFormat.Id = id;
            MapFormat.Name = name;
        }
    }

    /// <summary>
    /// A map of a map group and the building (group) name the view puts it under.
    /// </summary>
    public class OverlappingMap
    {
        [JsonProperty("id")]
        public System.Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// A named set of presenter rules; elements refer to it by id.
    /// </summary>
    public class ElementPresenter
    {
        public const string DefaultPresenterId = "00000000-0000-0000-0000-000000000000";

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("presenterRuleList")]
        public List<PresenterRule> PresenterRuleList { get; } = new List<PresenterRule>();

        public ElementPresenter(string id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    public class PresenterRule
    {
        [JsonProperty("shapeFormatData", NullValueHandling = NullValueHandling.Ignore)]
        public ShapeFormat ShapeFormatData { get; set; }

        [JsonProperty("imageFormatData", NullValueHandling = NullValueHandling.Ignore)]
        public ImageFormat ImageFormatData { get; set; }

        [JsonProperty("labelFormatData", NullValueHandling = NullValueHandling.Ignore)]
        public LabelFormat LabelFormatData { get; set; }
    }
}
