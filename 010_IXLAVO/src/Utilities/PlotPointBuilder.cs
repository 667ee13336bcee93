using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Utilities
{
	/// <summary>
	/// Helper object for constructing PlotPoint objects
	/// </summary>
	public class PlotPointBuilder
    {
		// plot grouping Tags & Values
		readonly Dictionary<string, string> _tags;

        /// <summary>
        /// Construct a PlotPointBuilder object, with the specified plot id.
        /// </summary>
        /// <param name="plotId">Plot Id and Category Path</param>
        public PlotPointBuilder(string plotId)
        {
            PlotId = plotId;

            // create the Tag dictionary for this plot
            _tags = new Dictionary<string, string>();
            // Tags is a read-only view of the same dictionary, so later WithTag calls show through
            // it.
            Tags = _tags;
        }

		/// <summary>Name of the plot who will draw the data point, and optionally the category route</summary>
		/// <remarks>Example: MyPlot/Category1/Category2</remarks>
        public string PlotId { get; set; }

		/// <summary>X coordinate of the data point</summary>
		public double X { get; set; }

		/// <summary>X Axis Label of the data point</summary>
		public string XLabel { get; set; }

		/// <summary>Y coordinate of the data point</summary>
		public double Y { get; set; }

		/// <summary>Y Axis Label of the data point</summary>
		public string YLabel { get; set; }

		/// <summary>Z coordinate of the data point</summary>
		public double? Z { get; set; }

		/// <summary>Z Axis Label of the data point</summary>
		public string ZLabel { get; set; }

		/// <summary>Timestamp of a time series data point</summary>
		public DateTimeOffset? Timestamp { get; set; }

		/// <summary>List of Tags for grouping, segregating, and otherwise categorizing data</summary>
		public IReadOnlyDictionary<string, string> Tags { get; private set; }

        /// <summary>Construct a plot with a specific X value</summary>
		public PlotPointBuilder WithX(double x, string xLabel)
        {
            X = x;
            XLabel = xLabel;
            return this;
        }

		/// <summary>Construct a plot with a specific Y value</summary>
		public PlotPointBuilder WithY(double y, string yLabel)
        {
            Y = y;
            YLabel = yLabel;
            return this;
        }

		/// <summary>Construct a plot with a specific Z value</summary>
		public PlotPointBuilder WithZ(double? z, string zLabel)
		{
			Z = z;
			ZLabel = zLabel;
			return this;
		}

		/// <summary>Add a tag to a specified value</summary>
		public PlotPointBuilder WithTag(string tag, string value)
        {
            // Indexer assignment, so repeating a tag replaces its earlier value. A null tag throws
            // ArgumentNullException.
            _tags[tag] = value;
            return this;
        }

		/// <summary>Add a tag to a specified value</summary>
		public PlotPointBuilder WithTag(string tag, object value)
		{
			// A null object is passed on as a null string value.
			return WithTag(tag, value?.ToString());
		}

		/// <summary>Convert the items into a json string.</summary>
		public override string ToString()
        {
            return ToJsonString();
        }

        /// <summary>Convert the items into a json string.</summary>
        public string ToJsonString()
        {
	        // Null labels, Z and Timestamp are left out. X and Y are always written, as 0 if never
	        // set. Tags is a copy, so later WithTag calls do not change this string.
	        var json = JsonConvert.SerializeObject(new PlotPoint
	        {
		        PlotId = PlotId,
		        X = X,
		        XLabel = XLabel,
		        Y = Y,
		        YLabel = YLabel,
		        Z = Z,
		        ZLabel = ZLabel,
		        Timestamp = Timestamp,
		        Tags = new Dictionary<string, string>(_tags)
	        }, Formatting.None, new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore});

	        // For PlotId "MyPlot/Cat", X 1 and Y 2 with no tags, this gives
	        // plotly({"PlotId":"MyPlot/Cat","X":1.0,"Y":2.0,"Tags":{}}).
	        return "plotly(" + json + ")";
        }
    }

}
