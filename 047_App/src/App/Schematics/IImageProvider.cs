/*
 * Supplies an SVG icon, a caption and a raster image on request.
 */
namespace App.Schematics
{
    using System.Drawing;
    using DevExpress.Utils.Svg;

    public interface IImageProvider
    {
        SvgImage Icon { get; }

        string Caption { get; }

        Image GetImage();
    }
}
