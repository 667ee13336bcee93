namespace DesignTools
{
    /// <summary>Resampling used when an image is drawn at another size.</summary>
    public enum Quadrant
    {
        First,
        Second,
    }
}

namespace IXLAVO.Integriti.Design.Elements
{
    /// <summary>How an element's size follows its content.</summary>
    public enum DynamicSizes
    {
        SizeWithBackground,
        MaintainHeight,
        Range,
    }
}

namespace DesignTools
{
    /// <summary>The kind of a vector document tool.</summary>
    public enum DesignTool
    {
        SelectAndEdit,
        PanMode,
        PositioningMode,
        AddLine,
        AddMultiSegmentLine,
        AddRectangle,
        AddEllipse,
        AddFreeformShape,
        AddLabel,
        AddIcon,
        AddBitmap,
    }
}
