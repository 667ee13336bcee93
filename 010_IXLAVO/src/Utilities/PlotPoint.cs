using System;
using System.Collections.Generic;

namespace Utilities
{
	/// <summary>
	/// Defines a data point to be plotted
	/// </summary>
	public class PlotPoint
	{
		/// <summary>Name of the plot who will draw the data point, and optionally the category route</summary>
		/// <remarks>First entry is the plot name, and the rest are it's category</remarks>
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

		/// <summary>List of tags for grouping, segregating, and otherwise categorizing data</summary>
		public Dictionary<string, string> Tags { get; set; }
	}
}
