/*
 * Contract for any object that hands out an Image on request.
 */
using System.Drawing;

namespace Utilities {
    public interface IImageProvider
    {
        Image GetImage();
    }
}
