using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM;
    using IXLAVO.Util.Translation;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Serialization;
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Stores Card Assignment History Records
    /// </summary>
    [Serializable]
    [EntityDisplayName("Card Assignment History", "Card Assignment History Records")]
    [Table(Name = "VCardAssignmentHistory", NoDDLChecking = true)]
    public class CardAssignmentHistory : DBObject
    {
        /// <summary>
        /// ID is the only [PrimaryKey] member, so it is the sole key the mapping has for telling
        /// one history row from another. Every other member is marked [ReadOnly(true)], and the
        /// class maps to VCardAssignmentHistory with NoDDLChecking set, so the schema is not
        /// checked against these properties. A property added or renamed here has to match a column
        /// that already exists in that source. Within each record, User_ID (long) and UserID
        /// (string) are separate columns, as are CardID (Guid) and CardNumber (string). LocalTime
        /// is kept as a string, so sorting on it compares text rather than time.
        /// </summary>
        [PrimaryKey]
        public string ID { get; set; }

        /// <summary>
        /// Local Time
        /// </summary>Local Time
        [IRDisplayName("Local Time")]
        [ReadOnly(true)]
        [Column]
        public string LocalTime { get; set; }

        /// <summary>
        /// User ID
        /// </summary>User ID
        [IRDisplayName("User ID")]
        [ReadOnly(true)]
        [Column]
        public string UserID { get; set; }

        /// <summary>
        /// Current User Name
        /// </summary>Current User Name
        [IRDisplayName("Current User Name")]
        [ReadOnly(true)]
        [Column]
        public string CurrentUserName { get; set; }

        /// <summary>
        /// Audited User Name
        /// </summary>Audited User Name
        [IRDisplayName("Audited User Name")]
        [ReadOnly(true)]
        [Column]
        public string AuditedUserName { get; set; }

        /// <summary>
        /// Action
        /// </summary>Action
        [IRDisplayName("Action")]
        [ReadOnly(true)]
        [Column]
        public CollectionItemChangeType Action { get; set; }

        /// <summary>
        /// Card Number
        /// </summary>Card Number
        [IRDisplayName("Card Number")]
        [ReadOnly(true)]
        [Column]
        public string CardNumber { get; set; }

        /// <summary>
        /// Actor
        /// </summary>Actor
        [IRDisplayName("Actor")]
        [ReadOnly(true)]
        [Column]
        public string Actor { get; set; }

        /// <summary>
        /// Card ID
        /// </summary>Card ID
        [IRDisplayName("Card ID")]
        [ReadOnly(true)]
        [Column]
        public Guid CardID { get; set; }

        /// <summary>
        /// Audit ID
        /// </summary>Audit ID
        [IRDisplayName("Audit ID")]
        [ReadOnly(true)]
        [Column]
        public int AuditID { get; set; }

        /// <summary>
        /// User Db ID
        /// </summary>User Db ID
        [IRDisplayName("User Db ID")]
        [ReadOnly(true)]
        [Column]
        public long User_ID { get; set; }
    }
}
