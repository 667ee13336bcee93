/*
 * Declares the stored fields and relations of an alert for the IXLAVO ORM, using attributes to map
 * each property to a column or to a related entity. The same attributes supply the display names
 * and descriptions shown for those fields.
 */
using System;
using System.Xml.Serialization;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.Collections.Generic;
using IXLAVO.ORM.Entity;
using System.Linq;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    public partial class Alert : IXLAVO.ORM.DBObject, ICustomFieldProvidor, ILocationProvider
    {
        #region Properties
        
        /// <summary>
        /// Groups are linked through RefAlertGroup by this alert's Alert_ID column, with both
        /// update and delete set to cascade across that link.
        /// </summary>
        [ManyToMany("RefAlertGroup", LocalColumnName="Alert_ID", CascadeDelete=IXLAVO.ORM.Mapping.CascadeType.Cascade, CascadeUpdate=IXLAVO.ORM.Mapping.CascadeType.Cascade)]
        public System.Collections.Generic.List<AlertGroup> Groups { get; set; }
        /// <summary>
        /// Update and delete are set to cascade to the linked definition, so deleting an alert is
        /// configured to reach its definition too.
        /// </summary>
        [ManyToOne(CascadeUpdate=IXLAVO.ORM.Mapping.CascadeType.Cascade, CascadeDelete=IXLAVO.ORM.Mapping.CascadeType.Cascade)]
        [IRDisplayName("Alert Definition")]
        public AlertDefinition AlertDefinition { get; set; }
        [Column]
        [IRDisplayName("Priority")]
        [LoadWithStub]
        [IRDescription("How important this Alert has been set to be.")]
        public AlertPriority Priority { get; set; }
        [Column]
        public System.DateTimeOffset MutedUntil { get; set; }
        [Column]
        [IRDescription("How many times this Alert has been activated.")]
        [IRDisplayName("Activations")]
        public int TotalActivations { get; set; }
        /**<summary>How many current activations, e.g. how many inputs associated with this Alert are in an alarm state.</summary>**/
        [Column]
        [IRDisplayName("Outstanding Activations")]
        [IRDescription("The number of current activations. \r\ne.g. How many inputs associated with this Alert are in an alarm state.")]
        public int OutstandingActivations { get; set; }
        
        [Column]
        [IRDisplayName("Claim Count")]
        public int ClaimCount { get; set; }
        [Column]
        public System.DateTimeOffset ClaimTimeout { get; set; }
        [Column]
        public System.DateTimeOffset FinalizeTimeout { get; set; }
        /// <summary>
        /// Marked as a composition, so the affected entities are treated as owned parts of this
        /// alert.
        /// </summary>
        [OneToMany]
        [Composition]
        public System.Collections.Generic.List<AlertAfectedEntity> AffectedEntities { get; set; }
        
        /// <summary>
        /// The link to Area is marked as not enforced, and the area is set to load on demand rather
        /// than with the alert.
        /// </summary>
        [ManyToOne(NotEnforced=true)]
        [DelayLoad(true)]
        [IRDisplayName("Area")]
        public Area Area { get; set; }
        
        #endregion
    }
}
