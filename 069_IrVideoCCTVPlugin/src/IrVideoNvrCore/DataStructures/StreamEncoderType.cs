namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// StreamType
    /// </summary>
    public enum StreamEncoderType
    {
        /// <summary>
        /// H264
        /// </summary>
        H264 = 0x1,
        /// <summary>
        /// H265
        /// </summary>
        H265 = 0x2,
        /// <summary>
        /// H264 MAIN
        /// </summary>
        H264_MAIN = 0x4,
        /// <summary>
        /// H264 HIGH
        /// </summary>
        H264_HIGH = 0x5,
        /// <summary>
        /// H265 MAIN
        /// </summary>
        H265_MAIN = 0x8

    }

}
