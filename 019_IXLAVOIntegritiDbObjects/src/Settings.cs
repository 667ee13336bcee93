/*
 * Maps one named setting to a database table through attribute mapping, with a Guid primary key, a
 * Name column declared unique, and a string column and an object column for its value. It also
 * nests an enum of authentication modes whose members carry display descriptions for a type
 * converter.
 */
using System;
using System.ComponentModel;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// stores key/value pairs for system settings
    /// </summary>
    [Serializable()]
    [Table]
    public class Settings : DBObject
    {
        public const string k_ReviewStorageStrategy = "ReviewStorageStrategy";

        public const string k_WelcomeWizardHasRun = "WelcomeWizardHasRun";

        public Settings()
        {
            // A fresh Guid is assigned here, so every new instance has a key from the start.
            this.ID = Guid.NewGuid();
        }

        public Settings(Guid Id)
        {
            // Keeps the given Guid, so an instance can carry an existing key.
            this.ID = Id;
        }


        #region Properties
        [PrimaryKey()]
        public Guid ID { get; set; }

        /// <summary>
        /// Declared unique, so Name marks a single row.
        /// </summary>
        [Column(Unique = true)]
        public string Name
        {
            get;
            set;
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AuthenticationMode
        {
            [IRDescription("Mixed Mode")]
            MixedMode = 0,
            /// <summary>
            /// BuiltIn is -1, so the numeric order differs from the declaration order.
            /// </summary>
            [IRDescription("Built In")]
            BuiltIn = -1,
            [IRDescription("Active Directory")]
            ActiveDirectory = 1,
        }

        [Column]
        public string StringValue
        {
            get;
            set;
        }

        /// <summary>
        /// Mapped as DbType.Object, so this column takes an untyped value beside StringValue.
        /// </summary>
        [Column(FieldType = DbType.Object)]
        public object Value
        {
            get ;
            set;
        }
            
        #endregion
    }
}
