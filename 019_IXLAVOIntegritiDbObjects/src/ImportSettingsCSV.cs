/*
 * Stores CSV import settings as an XML string in a record keyed by a Guid. ToString returns the
 * name, or an empty string when none is set.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("CSV Import Settings", "CSV Import Settings")]
    [Table]
    [Serializable]
    public class ImportSettingsCSV : IntegritiObject
    {
        public ImportSettingsCSV() : base() { ID = Guid.NewGuid(); }
        public ImportSettingsCSV(Guid serverId) : this()
        {
            // Replaces the random ID set by the parameterless constructor with the given server
            // Guid.
            ID = serverId;
            Name = "";
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlSettings { get; set; }


        public override string ToString()
        {
            if (Name != null)
            {
                return Name;
            }
            return "";
        }
    }


}
