/*
 * Models per-channel recording settings: storage behavior such as overwrite and auto-delete, the
 * recording stream setup, overlapped recording IDs and the manual recording mode. All are plain
 * properties Json.NET can populate, with no checks across fields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HanwhaTechwinPlugin
{
    public class RecordingStorage
    {
        public RecordingStorage() { }

        public int Channel { get; set; }
        public bool Enable { get; set; }
        public bool OverWrite { get; set; }
        public bool DiskEndBeep { get; set; }
        public bool AutoDeleteEnable { get; set; }
        /// <summary>
        /// Stored as given; nothing here ties it to AutoDeleteEnable, so a day count can be kept
        /// while deletion is off.
        /// </summary>
        public int AutoDeleteDays { get; set; }
    }

    public class RecordingSetup
    {
        public RecordingSetup() { }
        public int Channel { get; set; }
        /// <summary>
        /// Explicitly set to Unknown, so a setup whose codec was never assigned reads that way
        /// whatever the enum's zero member is.
        /// </summary>
        public EncodingType Codec { get; set; } = EncodingType.Unknown;
        public double FullFrameBandwidth { get; set; }
        public double FullFrameRate { get; set; }
        public double KeyFrameBandWidth { get; set; }
        public double KeyFrameRate { get; set; }
        public RecordOverlap RecordOverlap { get; set; }
        public string Resolution { get; set; }
        public int FrameRate { get; set; }
        public int CompressionLevel { get; set; }
        public string SourceProfile { get; set; }
        public string NormalMode { get; set; }
        public string EventMode { get; set; }
        public string PreEventDuration { get; set; }
        public string PostEventDuration { get; set; }
        public RecordedVideoFileType RecordedVideoFileType { get; set; }
        public bool AudioEnable { get; set; }
        public double BitrateLimit { get; set; }
    }

    public class OverlappedRecording
    {
        public OverlappedRecording() { }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<int> OverlappedIDList { get; set; }
    }

    public class ManualRecording
    {
        public ManualRecording() { }
        public ManualRecordingMode Mode { get; set; }
    }
}
