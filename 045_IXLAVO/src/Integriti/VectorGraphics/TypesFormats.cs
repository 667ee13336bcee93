/*
 * Plain data classes describe a map and its drawing grid as JSON, using Newtonsoft.Json attributes
 * that give each property a fixed camelCase key. Every value is nullable and marked to be skipped
 * when null, so a sparse object serializes only the fields that were set, and keys absent from
 * incoming JSON stay null. MapFormat nests a GridFormat along with shape and image formats. Each
 * color appears twice: as an HTML string, which is serialized, and as a Color that the serializer
 * ignores.
 */
namespace IXLAVO.Integriti.VectorGraphics
{
	using System.Collections.Generic;
	using System.Drawing;

	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;

	/// <summary>
	/// Grid display and snapping settings for a map; MapFormat carries it under the "gridFormat"
	/// key.
	/// </summary>
	public class GridFormat
	{
		#region Properties

		/// <summary>
		/// With NullValueHandling.Ignore, leaving this null drops "isEnabled" from the output
		/// entirely rather than writing null, so a reader cannot tell "unset" from "omitted".
		/// </summary>
		[JsonProperty(PropertyName = "isEnabled", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsEnabled { get; set; }

		[JsonProperty(PropertyName = "isSnappingEnabled", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsSnappingEnabled { get; set; }

		[JsonProperty(PropertyName = "gridSize", NullValueHandling = NullValueHandling.Ignore)]
		public VGVec2D GridSize { get; set; }

		[JsonProperty(PropertyName = "majorGridLineColor", NullValueHandling = NullValueHandling.Ignore)]
		public string HTMLMajorGridLineColor { get; set; }

		/// <summary>
		/// The serializer never reads or writes this property, and nothing in this class copies it
		/// to or from HTMLMajorGridLineColor, so setting one leaves the other unchanged. The same
		/// holds for the other Color/HTML pairs.
		/// </summary>
		[JsonIgnore]
		public Color? MajorGridLineColor { get; set; }

		[JsonProperty(PropertyName = "minorGridLineColor", NullValueHandling = NullValueHandling.Ignore)]
		public string HTMLMinorGridLineColor { get; set; }

		[JsonIgnore]
		public Color? MinorGridLineColor { get; set; }

		[JsonProperty(PropertyName = "selectedGridLineColor", NullValueHandling = NullValueHandling.Ignore)]
		public string HTMLSelectedGridLineColor { get; set; }

		[JsonIgnore]
		public Color? SelectedGridLineColor { get; set; }

		#endregion Properties
	}

	/// <summary>
	/// Describes one map: identity, size, zoom, background styling, georeferencing data, edit flags
	/// and nested grid, field-of-view shape and background image formats.
	/// </summary>
	public class MapFormat
	{
		#region Properties

		[JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
		public string Id { get; set; }

		[JsonProperty(PropertyName = "newMapId", NullValueHandling = NullValueHandling.Ignore)]
		public string NewMapId { get; set; }

		[JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "size", NullValueHandling = NullValueHandling.Ignore)]
		public VGVec2D Size { get; set; }

		[JsonProperty(PropertyName = "zoomExtent", NullValueHandling = NullValueHandling.Ignore)]
		public VGVec2D ZoomExtent { get; set; }

		[JsonProperty(PropertyName = "isElementDynamicVisibilityEnabled", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsElementDynamicVisibilityEnabled { get; set; }

		[JsonProperty(PropertyName = "isElementDynamicSizeEnabled", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsElementDynamicSizeEnabled { get; set; }

		[JsonProperty(PropertyName = "backgroundFillColor", NullValueHandling = NullValueHandling.Ignore)]
		public string HTMLBackgroundFillColor { get; set; }

		[JsonIgnore]
		public Color? BackgroundFillColor { get; set; }

		[JsonProperty(PropertyName = "backgroundStrokeColor", NullValueHandling = NullValueHandling.Ignore)]
		public string HTMLBackgroundStrokeColor { get; set; }

		[JsonIgnore]
		public Color? BackgroundStrokeColor { get; set; }

		[JsonProperty(PropertyName = "backgroundStrokeWidth", NullValueHandling = NullValueHandling.Ignore)]
		public int? BackgroundStrokeWidth { get; set; }

		[JsonProperty(PropertyName = "cornerControlPoints", NullValueHandling = NullValueHandling.Ignore)]
		public List<ControlPoint> CornerControlPoints { get; set; }

		/// <summary>
		/// Each inner list is a separate sequence of points. The JSON key
		/// "geoReferenceCoordinateList" is spelled differently from the property name, and only the
		/// key string affects the serialized form.
		/// </summary>
		[JsonProperty(PropertyName = "geoReferenceCoordinateList", NullValueHandling = NullValueHandling.Ignore)]
		public List<List<VGVec2D>> GeoReferencedCoordinateList { get; set; }

		[JsonProperty(PropertyName = "isGeoReferencedCoordinatesFinalized", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsGeoReferencedCoordinatesFinalized { get; set; }

		[JsonProperty(PropertyName = "isLocationEditEnabled", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsLocationEditEnabled { get; set; }

		[JsonProperty(PropertyName = "minZ", NullValueHandling = NullValueHandling.Ignore)]
		public double? MinZ { get; set; }

		[JsonProperty(PropertyName = "hasAlerts", NullValueHandling = NullValueHandling.Ignore)]
		public bool? HasAlerts { get; set; }

		[JsonProperty(PropertyName = "isEditEnabled", NullValueHandling = NullValueHandling.Ignore)]
		public bool? IsEditEnabled { get; set; }

		[JsonProperty(PropertyName = "searchRank", NullValueHandling = NullValueHandling.Ignore)]
		public int? SearchRank { get; set; }

		[JsonProperty(PropertyName = "gridFormat", NullValueHandling = NullValueHandling.Ignore)]
		public GridFormat GridFormat { get; set; }

		/// <summary>
		/// Stored under the key "fovShapeFormatData", not "fovShapeFormat", so JSON written with
		/// the shorter name is not bound to this property.
		/// </summary>
		[JsonProperty(PropertyName = "fovShapeFormatData", NullValueHandling = NullValueHandling.Ignore)]
		public ShapeFormat FovShapeFormat { get; set; }

		[JsonProperty(PropertyName = "backgroundImageFormatData", NullValueHandling = NullValueHandling.Ignore)]
		public ImageFormat BackgroundImageFormat { get; set; }

		#endregion Properties
	}
}
