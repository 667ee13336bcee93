/*
 * Contract exposing a settable thumbnail and full-size bitmap pair.
 */
using System.Drawing;

namespace Utilities {
    public interface IPreviewImages
    {
        Bitmap Thumbnail { get; set; }
        Bitmap FullImage { get; set; }
    }
}
