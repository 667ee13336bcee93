namespace App.Ribbons
{
    /// <summary>The client's images under the name this program's files use (as 028's DesignTools.ImageResources does).</summary>
    public class RibbonImages : App.Schematics.ImageResources { }
}
