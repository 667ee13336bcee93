using System.ComponentModel;

namespace IxdalinPlugin
{
    /// <summary>
    /// Determine the video format of the exported video.
    /// Asf is left for backwards compatability with previous versions.
    /// </summary>
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum ExportVideoFormat
    {
        /// <summary>
        /// Values are implicit, so Asf must stay first: removing or moving it renumbers Mov and
        /// MP4.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)] Asf,
        [IXLAVO.Util.Translation.IRDescription(".mov")]Mov,
        [IXLAVO.Util.Translation.IRDescription(".mp4")]MP4,
    }
}
