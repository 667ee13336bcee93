/*
 * Defines a cross-reference report that keeps the filtered-data settings (target type and filter)
 * but reports XRefReportResult rows instead of objects of the target type. Each row holds one item
 * and the lists of its inbound and outbound references. XRefItem describes one reference by its
 * relation name, type name and id, and loads the referenced object through the session. For
 * display it takes the Address when the object is an Entity, and otherwise the object's identity
 * as text.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects.Reports {
	[TypeId(ReportTypes.XReference)]
	[Union()]
	public class XRefDataReport : FilteredDataReport {

		public XRefDataReport() : base() { }

		public override ReportTypes Type { get { return ReportTypes.XReference; } }

		/// <summary>
		/// Overrides the base, which uses TargetType, so rows have this type whatever type is
		/// filtered.
		/// </summary>
		public override Type ReportResultDataType { get { return typeof(XRefReportResult); } }
    }

	public class XRefReportResult {

		/// <summary>
		/// Both lists start empty rather than null, so callers can add to them at once.
		/// </summary>
		public XRefReportResult() {
			this.InboundReferences = new List<XRefItem>();
			this.OutboundReferences = new List<XRefItem>();
        }

		private AbstractIntegritiObject _Item;
		public AbstractIntegritiObject Item {
			get { return this._Item; }
			set { this._Item = value; }
		}

		private List<XRefItem> _InboundReferences;
		public List<XRefItem> InboundReferences {
			get { return this._InboundReferences; }
			set { this._InboundReferences = value; }
		}

		private List<XRefItem> _OutboundReferences;
		public List<XRefItem> OutboundReferences {
			get { return this._OutboundReferences; }
			set { this._OutboundReferences = value; }
		}
	}

	public class XRefItem {

		public XRefItem(IXLAVO.ORM.ISession session) {

		}

		public XRefItem(IXLAVO.ORM.ISession session, String relationName, String type, object id) {
			this.RelationName = relationName;
			this.TypeName = type;
			this.m_ID = id;
			// With a null id, the relation, type name and id are still recorded, but nothing is
			// loaded, so Item and ItemID stay null.
			if (id == null) {
				return;
			}
			// If the loaded object is not an AbstractIntegritiObject, the cast yields null and
			// neither branch below sets ItemID.
			this.Item = session.GetObject(session.GetEntityType(type), id) as AbstractIntegritiObject;
			Entity ent = this.Item as Entity;
			if (ent != null) {
				this.ItemID = ent.Address;
			} else if (this.Item != null) {
				this.ItemID = this.Item.GetIdentity().ToString();
            }
		}

		private AbstractIntegritiObject _Item;
		public AbstractIntegritiObject Item {
			get { return this._Item; }
			set { this._Item = value; }
		}

		/// <summary>
		/// Holds the id exactly as passed to the constructor, including null.
		/// </summary>
		public object m_ID;

		private String _ItemID;
		public String ItemID {
			get { return this._ItemID; }
			set { this._ItemID = value; }
		}

		private String _TypeName;
		public String TypeName {
			get { return this._TypeName; }
			set { this._TypeName = value; }
		}

		private String _RelationName;
		public String RelationName {
			get { return this._RelationName; }
			set { this._RelationName = value; }
		}
	}
}
