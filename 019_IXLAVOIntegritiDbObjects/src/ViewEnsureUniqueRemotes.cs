using System;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents a Fob remote on a card/user
    /// </summary>
    [Table( NoDDLChecking = true, Name = "V_EnsureUniqueRemotes" )]
    [Serializable]
    public class EnsureUniqueRemotes : ORM.DBObject
    {
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// ID of the card
        /// This IS the card object. Don't make another
        /// </summary>
        [ManyToOne( ColumnName = "ID" )]
        public Card Card { get; set; }

        /// <summary>
        /// ID of the user
        /// This IS the User object. Or... some other object that IS the unique ID
        /// </summary>
        [ManyToOne( ColumnName = "TUser_ID" )]
        public User User { get; set; }

        /// <summary>
        /// FOB data
        /// </summary>
        [Column]
        public string FobData { get; set; }
    }

    /// <summary>
    /// Represents a User's PIN key usage
    /// </summary>
    [Table( NoDDLChecking = true, Name = "V_EnsureUniqueSecurityPINs" )]
    [Serializable]
    public class EnsureUniqueSecurytyPINs : ORM.DBObject
    {
        /// <summary>
        /// ID of the User
        /// </summary>
        [PrimaryKey( ColumnName = "TUser_ID" )]
        public Int64 ID { get; set; }

        /// <summary>
        /// ID of the user
        /// This IS the User object. Or... some other usage of a unique ID
        /// </summary>
        [ManyToOne( ColumnName = "TUser_ID" )]
        public User User { get; set; }

        /// <summary>
        /// Partition this represents
        /// </summary>
        [Column]
        public Int32 PartitionID { get; set; }

        /// <summary>
        /// The pin
        /// </summary>
        [Column]
        public UInt32 SecurityPin { get; set; }
    }

}
