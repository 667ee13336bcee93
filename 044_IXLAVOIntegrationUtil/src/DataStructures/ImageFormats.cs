/*
 * Lists ten image formats, each tagged with an IRDescriptionAttribute label string. No values are
 * set explicitly, so members number from Png = 0 to Icon = 9 in declaration order, and reordering
 * them changes any stored numbers.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;

using System.ComponentModel;

namespace IXLAVO.Integration.Util.DataStructures
{
    /// <summary>
    /// Consumers that go through TypeDescriptor, such as property grids, get
    /// EnumDescriptionTypeConverter for this type instead of the default enum converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ImageFormats
    {
        [IXLAVO.Util.Translation.IRDescriptionAttribute("PNG")]
        Png,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("JPEG")]
        Jpeg,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("BMP")]
        Bmp,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Memory BMP")]
        MemoryBmp,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("EMF")]
        Emf,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("WMF")]
        Wmf,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("GIF")]
        Gif,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("TIFF")]
        Tiff,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("EXIF")]
        Exif,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("ICON")]
        Icon
    }
}
