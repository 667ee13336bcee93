/*
 * Defines a mapped alert view entity whose key is a fresh GUID per instance and whose group filter
 * is a many-to-many list, with a read-only grid column derived from those groups' names.
 */
namespace IXLAVO.Integriti.DbObjects.Alert
{
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    
    /// <summary>DbTable: AlertView
    /// </summary>
    [EntityDisplayName("Alert View", "Alert Views")]
    [Table]
    public class AlertView : IntegritiObject
    {
        public AlertView()
        {
            // Each new instance gets its own random key.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [IRDisplayName("Groups")]
        [IRDescription("Filter this alert view to specific groups. If no groups selected, will see all alerts.")]
        [ManyToMany("RefAlertViewGroup", LocalColumnName = "AlertView_ID", CascadeUpdate = CascadeType.Cascade, CascadeDelete = CascadeType.Cascade)]
        [IRCategory("Settings")]
        public List<AlertGroup> AssociatedGroups { get; set; }

        [IRDisplayName("Alert Groups")]
        [Column]
        [Visibility(Level = VisLevel.InGrid)]
        [ReadOnly(true)]
        public string GroupsDescription
        {
            // Rebuilt from the current group names on every read, so it reflects the latest list
            // contents.
            get => CSVEncoding.EncodeCSVDispalyString(AssociatedGroups.Select(c => c.Name));
            // Assigned values are discarded, so the column always derives from AssociatedGroups.
            set { }
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // An empty list means no group filter, matching the description that all alerts are
            // then seen.
            AssociatedGroups = new List<AlertGroup>();
        }
    }
}
