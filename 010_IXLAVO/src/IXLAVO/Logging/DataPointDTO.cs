/*
 * The flat shape a data point takes when serialized with Newtonsoft.Json. Each property is written
 * under its own name, except Timestamp, which is written as "T". Labels, Z, the timestamp and the
 * tags are nullable, so settings that ignore nulls drop them when unset. X and Y are plain
 * doubles, so they are always written, as 0 if never set. The empty public constructor lets the
 * JSON serializer create instances when reading the format back.
 */
#nullable enable
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace IXLAVO.Logging
{
    public class DataPointDTO
    {
        private string _plotId;
        private double _x;
        private string? _xLabel;
        private double _y;
        private string? _yLabel;
        private double? _z;
        private string? _zLabel;
        private DateTimeOffset? _timestamp;
        private Dictionary<string, string?>? _tags;

        public DataPointDTO()
        {
        }

        public string PlotId
        {
            get
            {
                return _plotId;
            }
            set
            {
                _plotId = value;
            }
        }

        public double X
        {
            get
            {
                return _x;
            }
            set
            {
                _x = value;
            }
        }

        public string? XLabel
        {
            get
            {
                return _xLabel;
            }
            set
            {
                _xLabel = value;
            }
        }

        public double Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }

        public string? YLabel
        {
            get
            {
                return _yLabel;
            }
            set
            {
                _yLabel = value;
            }
        }

        public double? Z
        {
            get
            {
                return _z;
            }
            set
            {
                _z = value;
            }
        }

        public string? ZLabel
        {
            get
            {
                return _zLabel;
            }
            set
            {
                _zLabel = value;
            }
        }

        /// <summary>
        /// The short key "T" is part of the serialized format, so renaming the property does not
        /// change the output, but changing this attribute does.
        /// </summary>
        [JsonProperty("T")]
        public DateTimeOffset? Timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        /// <summary>
        /// DataPoint fills this with a copy of its tag dictionary. An empty dictionary is still
        /// written as {}, while null is left out under ignore-null settings.
        /// </summary>
        public Dictionary<string, string?>? Tags
        {
            get
            {
                return _tags;
            }
            set
            {
                _tags = value;
            }
        }
    }
}
