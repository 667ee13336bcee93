/*
 * A mutable sample for a named plot, with X and Y values, an optional Z, a label for each axis, an
 * optional timestamp and string tags. The setters return the same instance so calls can be
 * chained. Converting to string copies the fields into a DataPointDTO and serializes it as compact
 * JSON, leaving out null properties. The result is wrapped between [data-v1] and [/data-v1]
 * markers, which sets it apart inside log text. ToString uses that same conversion.
 */
#nullable enable
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace IXLAVO.Logging
{
    public class DataPoint
    {
        private string _plotId;
        private double _x;
        private string? _xLabel;
        private double _y;
        private string? _yLabel;
        private double? _z;
        private string? _zLabel;
        private DateTimeOffset? _timestamp;
        /// <summary>
        /// Set once in the constructor to the same dictionary as _tagValues, so this read-only view
        /// always reflects later SetTag calls.
        /// </summary>
        private IReadOnlyDictionary<string, string?> _tags;
        /// <summary>
        /// The only store that SetTag writes to; callers see it only through Tags.
        /// </summary>
        private readonly Dictionary<string, string?> _tagValues;

        public DataPoint(string plotId)
        {
            PlotId = plotId;
            _tagValues = new Dictionary<string, string?>();
            Tags = _tagValues;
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

        public IReadOnlyDictionary<string, string?> Tags
        {
            get
            {
                return _tags;
            }
            private set
            {
                _tags = value;
            }
        }

        /// <summary>
        /// Each setter overwrites the value and its label together, e.g. new DataPoint("p").SetX(1,
        /// "s").SetY(2.5, "V") gives X 1 labelled s and Y 2.5 labelled V.
        /// </summary>
        public DataPoint SetX(double x, string label)
        {
            X = x;
            XLabel = label;
            return this;
        }

        public DataPoint SetY(double y, string label)
        {
            Y = y;
            YLabel = label;
            return this;
        }

        /// <summary>
        /// Passing null clears Z, and the serializer's null handling then leaves Z out of the JSON.
        /// </summary>
        public DataPoint SetZ(double? z, string label)
        {
            Z = z;
            ZLabel = label;
            return this;
        }

        public DataPoint SetTag(string key, string? val)
        {
            // Uses indexer assignment, so a repeated key replaces the earlier value instead of
            // throwing.
            _tagValues[key] = val;
            return this;
        }

        /// <summary>
        /// Used for non-string values: null is stored as a null tag value, and anything else is
        /// stored as its ToString text.
        /// </summary>
        public DataPoint SetTag(string key, object val)
        {
            var tagKey = key;
            string? text;
            if (val == null)
            {
                text = null;
            }
            else
            {
                text = val.ToString();
            }
            return SetTag(tagKey, text);
        }

        public override string ToString()
        {
            return (string)this;
        }

        /// <summary>
        /// Dereferences v without a check, so converting a null DataPoint throws. For example,
        /// PlotId p with X 1 and Y 2 and nothing else set gives
        /// [data-v1]{"PlotId":"p","X":1.0,"Y":2.0,"Tags":{}}[/data-v1].
        /// </summary>
        public static implicit operator string(DataPoint v)
        {
            var data = new DataPointDTO
            {
                PlotId = v.PlotId,
                X = v.X,
                XLabel = v.XLabel,
                Y = v.Y,
                YLabel = v.YLabel,
                Z = v.Z,
                ZLabel = v.ZLabel,
                Timestamp = v.Timestamp,
                Tags = new Dictionary<string, string?>(v._tagValues)
            };
            return string.Concat(new string[]
            {
                "[data-v1]",
                JsonConvert.SerializeObject(data, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }),
                "[/data-v1]"
            });
        }
    }
}
