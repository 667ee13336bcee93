/*
 * Maps one stored detail record of an alert to a database table through the ORM attributes,
 * linking each row many-to-one to its parent Alert. A few extra properties carry related objects
 * for display alongside the stored columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    /// <summary>
    /// The index is built over the Alert reference, so the details belonging to one alert can be
    /// looked up by that link.
    /// </summary>
    [IXLAVO.ORM.Mapping.Index("IX_AlertDetail_AlertID", false, new string[] { nameof(Alert) })]
    [Table]
    public class AlertDetail : DBObject
    {
        public AlertDetail()
        {
            // Starting with an empty list lets callers add entities without first checking for
            // null.
            AffectedEntities = new List<Entity>();
        }
        // The database fills this ID as an auto number on insert, which is why it is read-only and
        // hidden in the property grid.
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [ReadOnly(true)]
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        [IXLAVO.Util.Translation.IRDescription("The ID of this object in the database.")]
        [IXLAVO.Util.Translation.IRDisplayName("Database ID")]
        public long ID { get; set; }

        [Column(FieldLength=255)]
        public string AlertKey { get; set; }

        [IRDisplayName("Time Generated")]
        [Column]
        public DateTimeOffset DateTimeGenerated { get; set; }

        [IRDisplayName("Message")]
        [Column]
        public string Message {get;set;}

        [ManyToOne]

        public Alert Alert { get; set; }

        [Column]
        [IRDisplayName("Is Restore")]
        public bool IsRestore { get; set; }


        [Column]
        public Guid TriggerId { get; set; }





        // These five properties carry no Column or relation attribute, so they are display data
        // only and are not stored with the row.
        public List<Entity> AffectedEntities { get; set; }
        public IntegratedDevice IntegratedDevice { get; set; }
        public CustomItemInstance CustomItem { get; set; }
        public RTLSAsset RTLSAsset { get; set; }
        public Entity NavigationDeviceInstance { get; set; }
    }
}
