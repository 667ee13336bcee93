/*
 * Configures a report that returns objects of one chosen type, selected by a filter expression.
 * Both the type and the filter are persisted as strings: the type's full name and an XML column.
 * Typed properties convert to and from those strings. TargetType caches the Type it resolves,
 * while FilterExpression is deserialized again on every read. The report adds start and end date
 * parameters to those of its base configuration.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects.Reports {
	[Union()]
	[TypeId(ReportTypes.FilteredData)]
	public class FilteredDataReport : ReportConfiguration {

		public FilteredDataReport() : base() { }

		public override ReportTypes Type { get { return ReportTypes.FilteredData; } }

		public override List<ReportGlobalParameter> GetGlobalParameters()
		{
			List<ReportGlobalParameter> li = base.GetGlobalParameters();
			// Both dates default to the time of the call, so an unedited range covers almost no
			// time.
			li.Add(new ReportGlobalParameter(ReportDefinition.rp_StartDate, DateTime.Now, TS.Translate("The start of this reports date range")));
			li.Add(new ReportGlobalParameter(ReportDefinition.rp_EndDate, DateTime.Now, TS.Translate("The end of this reports date range")));
			return li;
		}

		/// <summary>
		/// Report rows are objects of the target type, and this is null while TargetType cannot be
		/// resolved.
		/// </summary>
		public override Type ReportResultDataType { get { return this.TargetType; } }

		private string _TargetTypeName;
		[Column]
		public string TargetTypeName {
			get {
				return this._TargetTypeName;
			}
			set {
				this._TargetTypeName = value;
			}
		}

		/// <summary>
		/// Only TargetTypeName is persisted and serialized. The Type is rebuilt from that name on
		/// read.
		/// </summary>
		[NonSerialized]
		private Type _TargetType;

		[XmlIgnore]
		[EntityType]
		[IRDisplayName("Type")]
		[PersistedProperty("TargetTypeName")]
		[IRDescription("This query is intended to return a collection of this object / entity type")]
		public Type TargetType {
			get {
				// Resolved lazily and cached. The FullName is looked up in the loaded assemblies
				// too; when none has it the result is null and the lookup is retried on the next
				// read.
				if (null == this._TargetType && !String.IsNullOrEmpty(this.TargetTypeName)) {
					this._TargetType = ReflectionHelper.GetType(this.TargetTypeName);
				}
				return this._TargetType;
			}
			// Keeps the persisted name in step with the cached Type. Assigning null clears both.
			set {
				this._TargetType = value;
				if (value != null) {
					this.TargetTypeName = value.FullName;
				} else {
					this.TargetTypeName = null;
				}
			}
		}

		private string _XmlFilterExpression;
		[Column(FieldType = System.Data.DbType.Xml)]
		public string XmlFilterExpression {
			get {
				return this._XmlFilterExpression;
			}
			set {
				this._XmlFilterExpression = value;
			}
		}

		[Visibility(VisLevel.Hidden)]
		[IRCategory("Filters")]
		[IRDisplayName("Filter Expression")]
		[IRDescription("The filter expression that specifies which of the target Type will be included in the report")]
		public FilterExpression FilterExpression {
			get {
				// Each read returns a newly deserialized object, so changes made to it are kept
				// only if it is assigned back through the setter.
				return SerializeHelper.DeserializeItem<FilterExpression>(this.XmlFilterExpression);
			}
			set {
				this.XmlFilterExpression = SerializeHelper.SerializeItem<FilterExpression>(value);
			}
		}

		protected override void Preconstructor()
		{
			// Assigning through the property writes the new AggregateExpression into
			// XmlFilterExpression before the base preparation runs.
			this.FilterExpression = new AggregateExpression();
			base.Preconstructor();
		}
	}
}
