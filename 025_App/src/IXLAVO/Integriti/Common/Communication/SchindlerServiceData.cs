/*
 * Holds service-side state for a Schindler integration: the row version user synchronisation has
 * reached and a controller ID. The class is marked Serializable and has an empty constructor.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
	[Serializable]
	public class SchindlerServiceData
	{
		public SchindlerServiceData()
		{
		}

		[IRCategoryAttribute("Service Data"), IRDisplayNameAttribute("User Sync RowVersion"), IRDescriptionAttribute("The RowVersion of where the user sync program is up to")]
		public long UserSyncRowVersion { get; set; }

		public int SchindlerControllerId { get; set; }
	}
}
