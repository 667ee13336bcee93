/*
 * Holds one audio input channel's settings as plain settable properties with a parameterless
 * constructor, so Json.NET can fill them by property name; nothing here checks ranges or links
 * fields.
 */
using Newtonsoft.Json;

namespace HanwhaTechwinPlugin
{
    public class AudioInput
    {
        public AudioInput() { }

        public int Channel { get; set; }
        public int SampleRate { get; set; }
        public bool Enable { get; set; }
        public AudioMode Mode { get; set; }
        public AudioSource Source { get; set; }
        public bool PowerOnExternalMic { get; set; }
        public string EncodingType { get; set; }
        public string Bitrate { get; set; }
        public int Gain { get; set; }
        public bool NoiseReduction { get; set; }
        public int NoiseReductionSensitivity { get; set; }
    }
}
