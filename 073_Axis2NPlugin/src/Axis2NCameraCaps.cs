/*
 * Reply type describing video capabilities: Result carries a list of JPEG resolutions as unsigned
 * width and height pairs and a list of video sources. Both lists only store values. Nothing
 * validates them, so a reply may leave either one null or hold duplicate entries.
 */
using System.Collections.Generic;

namespace Axis2NPlugin
{
    public class Axis2NCameraCaps : Axis2NHTTPReply
    {
        private VideoInfo _result;

        public VideoInfo Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public class VideoInfo
        {
            private List<Resolution> _jpegResolution;
            private List<VideoSource> _sources;

            public List<Resolution> JPEGResolution
            {
                get { return _jpegResolution; }
                set { _jpegResolution = value; }
            }
            public List<VideoSource> Sources
            {
                get { return _sources; }
                set { _sources = value; }
            }

            /// <summary>
            /// Width and height are unsigned, so negative sizes can't be stored, but zero is
            /// allowed and is not rejected.
            /// </summary>
            public class Resolution
            {
                private uint _width;
                private uint _height;

                public uint Width
                {
                    get { return _width; }
                    set { _width = value; }
                }
                public uint Height
                {
                    get { return _height; }
                    set { _height = value; }
                }
            }

            /// <summary>
            /// Source is kept as raw text with no parsing of its format.
            /// </summary>
            public class VideoSource
            {
                private string _source;

                public string Source
                {
                    get { return _source; }
                    set { _source = value; }
                }
            }
        }
    }
}
