/*
 * Reply type carrying device identity: Result groups string fields that describe the device and
 * its hardware and software build. None of the setters validate anything, so every field starts
 * null and keeps whatever text is assigned.
 */
namespace Axis2NPlugin
{
    public class Axis2NSystemInfo : Axis2NHTTPReply
    {
        private SystemInfo _result;

        public SystemInfo Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public class SystemInfo
        {
            private string _variant;
            /// <summary>
            /// Kept as text, so leading zeros and letters survive unchanged.
            /// </summary>
            private string _serialNumber;
            /// <summary>
            /// Versions are strings, so ordering them needs parsing; an ordinal string compare
            /// would put "10.0" before "9.0" because '1' sorts below '9'.
            /// </summary>
            private string _hwVersion;
            private string _swVersion;
            private string _buildType;
            /// <summary>
            /// Any of these fields may be null when a reply omits it, so consumers must handle
            /// missing values.
            /// </summary>
            private string _deviceName;

            public string Variant
            {
                get { return _variant; }
                set { _variant = value; }
            }
            public string SerialNumber
            {
                get { return _serialNumber; }
                set { _serialNumber = value; }
            }
            public string HwVersion
            {
                get { return _hwVersion; }
                set { _hwVersion = value; }
            }
            public string SwVersion
            {
                get { return _swVersion; }
                set { _swVersion = value; }
            }
            public string BuildType
            {
                get { return _buildType; }
                set { _buildType = value; }
            }
            public string DeviceName
            {
                get { return _deviceName; }
                set { _deviceName = value; }
            }
        }
    }
}
