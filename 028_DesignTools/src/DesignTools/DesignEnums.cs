namespace DesignTools
{
    /// <summary>Resampling used when an image is drawn at another size.</summary>
    public enum Quadrant
    {
        First,
        Second,
    }

    /// <summary>How an element's size follows its content.</summary>
    public enum DynamicSizes
    {
        SizeWithBackground,
        MaintainHeight,
        Range,
    }
}
