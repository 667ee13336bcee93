/*
 * Holds one audio output channel's decoding and playback settings as plain properties Json.NET can
 * populate; no value is checked or derived.
 */
using Newtonsoft.Json;

namespace HanwhaTechwinPlugin
{
    public class AudioOutput
    {
        public AudioOutput() { }

        public int Channel { get; set; }
        public int SampleRate { get; set; }
        public int UnitSize { get; set; }
        public string DecodingType { get; set; }
        public AudioMode Mode { get; set; }
        public string Bitrate { get; set; }
        public bool Enable { get; set; }
        public int Gain { get; set; }
    }
}
