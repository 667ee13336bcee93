namespace IXLAVO.Integriti.Design.Elements
{
    /// <summary>Marks an element whose content can be handed to the SVG document view.</summary>
    public interface ISvgDocument
    {
    }
}
