/*
 * Maps rows of the SystemWarning table to a slimmer ORM object that names SystemWarning as its
 * alternate permission type. Attributes on each property control how the ORM fills it and how the
 * UI labels, groups and shows it.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using System;

namespace IXLAVO.Integriti.DbObjects {
	[AlternatePermissionType(typeof(SystemWarning))]
	[TableAttribute(Name = "SystemWarning")]

	public class SystemWarningSlim : IXLAVO.ORM.DBObject, IPermissionableObject {

		/// <summary>
		/// Filled by a raw SQL projection of SystemWarning.TypeID instead of a column with this
		/// property's name.
		/// </summary>
		[ProjectedColumn(RawSQL = "SystemWarning.TypeID")]
		[IRDisplayName("Warning Category")]
		[IRCategory("Warning Details")]
		public WarningCategory WarningCategory {get; set;}

		[PrimaryKey]
		public System.Guid ID {get; set;}

		/// <summary>
		/// DelayLoad(false) loads the site together with the row, joined through the Site_ID
		/// column, and ReadOnly(true) keeps it from being edited.
		/// </summary>
		[DelayLoad(false)]
		[Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
		[ReadOnly(true)]
		[ManyToOne(ColumnName = "Site_ID")]
		[IRDisplayName("Site")]
		public SiteKeyword Site {get; set;}

		[IRDisplayName("Warning Type")]
		[Column]
		[IRCategory("Warning Details")]
		public WarningType WarningType {get; set;}

		[IRDescription("Select the time this warning is suppressed until. This warning will be hidden from the warnings list until the specified time.")]
		[IRCategory("Warning Options")]
		[IRDisplayName("Suppressed Until")]
		[Column]
		public System.DateTimeOffset SuppressedUntil {get; set;}

		/// <summary>
		/// Only the raw long key is stored here, with no mapped object behind it.
		/// </summary>
		[Column]
		public long AffectedEntity_ID {get; set;}
	}//Class SystemWarningSlim
}//Namespace
