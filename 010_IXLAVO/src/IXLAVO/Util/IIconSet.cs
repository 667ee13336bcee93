/*
 * A pair of settable large and small bitmaps that make up one icon.
 */
using System.Drawing;

// ReSharper disable CheckNamespace
namespace IXLAVO.Util
{
    public interface IIconSet
    {
        Bitmap Large { get; set; }
        Bitmap Small { get; set; }
    }
}
