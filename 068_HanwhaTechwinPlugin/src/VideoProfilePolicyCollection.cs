/*
 * Models per-channel video profile policies: which profile number serves default, event, record,
 * network and live use, plus the live mode and the latest profile versions.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HanwhaTechwinPlugin
{
    public class VideoProfilePolicyCollection
    {
        /// <summary>
        /// Initialized empty, so a new collection can be looped over without a null check.
        /// </summary>
        public List<VideoProfilePolicy> VideoProfilePolicies { get; set; } = new List<VideoProfilePolicy>();
        public VideoProfilePolicyCollection() { }
    }

    public class VideoProfilePolicy
    {
        public VideoProfilePolicy() { }
        public int Channel { get; set; }
        public LiveMode LiveMode { get; set; }
        
        /// <summary>
        /// Nullable so an absent profile number stays distinct from profile 0.
        /// </summary>
        public int? DefaultProfile { get; set; }
        public int? EventProfile { get; set; }
        public int? RecordProfile { get; set; }
        public int? NetworkProfile { get; set; }
        public int? LiveProfile { get; set; }

        // The profile versions the child refresh gives a camera's MJPEG and H.264 profiles.
        public int? LatestVersion { get; set; }
        public int? LatestMJPEGVersion { get; set; }
        public int? LatestH264Version { get; set; }
    }
}
