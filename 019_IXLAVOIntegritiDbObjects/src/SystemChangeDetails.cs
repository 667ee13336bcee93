using System;
using System.Collections.Concurrent;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Keeps track of any modifications or creations on items in Integriti
	/// </summary>
	[Serializable]
	[Table]
	[Index("IX_ChangeType_ChangedObjectID", false, "ChangeType", "ChangedObjectID", "ChangeTime")]
	public class SystemChangeDetails : DBObject
	{
        /// <summary>
        /// Generated in the constructor rather than by the database, so the key is known before the
        /// record is saved.
        /// </summary>
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// The name of changed item 
        /// </summary>
        [Column]
        [IRDisplayName("Changed Object Name")]
        public string ChangedObjectName { get; set; }

        /// <summary>
        /// UUID of the object that is being created/changed
        /// </summary>
        [IRDisplayName("Changed Object ID")]
        [Column]
        public string ChangedObjectID { get; set; }

        /// <summary>
        /// Every instance gets a new random ID and the local time with its UTC offset. A record
        /// loaded through the ORM may pass through this constructor first, so both values are only
        /// defaults until stored values are assigned.
        /// </summary>
        public SystemChangeDetails() {
            ID = Guid.NewGuid();
            ChangeTime = DateTimeOffset.Now;
        }

        /// <summary>
        /// Time that the change occurred
        /// </summary>
        [Column]
        [IRDisplayName("Change Time")]
        public DateTimeOffset ChangeTime { get; set; }

        /// <summary>
        /// What object type was changed
        /// </summary>
        [IRDisplayName("Change Type")]
        [Column]
        public SystemChangeType ChangeType { get; set; }

        /// <summary>
        /// The previous state of the object being changed
        /// </summary>
        [Column]
        [IRDisplayName("Old Version")]
        public string OldVersion { get; set; }

        /// <summary>
        /// The new state of the object being changed
        /// </summary>
        [Column]
        [IRDisplayName("New Version")]
        public string NewVersion { get; set; }
	}
}
