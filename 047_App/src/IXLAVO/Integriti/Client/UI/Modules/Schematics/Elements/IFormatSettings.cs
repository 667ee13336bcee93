namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{
    /// <summary>
    /// A presenter format that keeps the SVG markup of its picture beside the bitmap.
    /// </summary>
    public interface IFormatSettings
    {
        string SvgXML { get; set; }
    }
}
