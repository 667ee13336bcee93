// Stand-in for the design tools' missing image resources: the same blank placeholders as the client's
// (App.Schematics.ImageResources), under the name the tools use in their own namespace.
namespace DesignTools
{
    public class ImageResources : App.Schematics.ImageResources { }
}
