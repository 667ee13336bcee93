namespace IXLAVO.Integration.Util
{
    public enum StreamMode
    {
        /// <summary>
        /// None is the default value, meaning neither live nor recorded streaming.
        /// </summary>
        None,
        Live,
        Playback,

        // The name the video plug-ins (067, 068) use for recorded footage.
        Archive = Playback,
        // The recorder plug-in's (067) names for live and stored video.
        Meta = Live,
        Stored = Playback
    }
}
