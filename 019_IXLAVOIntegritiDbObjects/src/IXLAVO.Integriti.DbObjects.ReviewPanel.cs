/*
 * Stores a review panel's layout, keeping its time filter and data filter as XML text columns
 * beside a plain category column. Typed properties convert to and from that text on each access.
 */
using System;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[EntityDisplayName("ReviewPanel", "ReviewPanels")]
	[TypeId(PanelType.ReviewPanel)]
	[Union]
	public class ReviewPanelLayout : DockPanelLayout
	{
		public ReviewPanelLayout()
		{
		}

		[Column(FieldType = DbType.Xml)]
		public string ReviewTimeFilterSerialized { get; set; }

		/// <summary>
		/// Each get deserializes a fresh object, so changing the returned filter leaves the stored
		/// text untouched; assign it back to persist the change.
		/// </summary>
		public ReviewTimeFilter ReviewTimeFilter
		{
			get { return SerializeHelper.DeserializeItem<ReviewTimeFilter>(ReviewTimeFilterSerialized); }
			set { ReviewTimeFilterSerialized = SerializeHelper.SerializeItem<ReviewTimeFilter>(value); }
		}

		[Column(FieldType = DbType.Xml)]
		public string DataFilterSerialized { get; set; }

		/// <summary>
		/// Same text round trip as ReviewTimeFilter, used for the panel's data filter expression.
		/// </summary>
		public FilterExpression DataFilter
		{
			get { return SerializeHelper.DeserializeItem<FilterExpression>(DataFilterSerialized); }
			set { DataFilterSerialized = SerializeHelper.SerializeItem<FilterExpression>(value); }
		}

		[Column]
		public string Category { get; set; }
	}
}
