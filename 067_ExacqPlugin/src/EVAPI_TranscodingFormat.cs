/*
 * Transcoding formats, numbered implicitly from None at 0 to H264 at 6.
 */
namespace ExacqPlugin
{
    public enum EVAPI_TranscodingFormat
    {
        None = 0,
        Scaled,
        Yuv,
        Rgb,
        JPEG,
        MPEG4,
        H264
    }
}
