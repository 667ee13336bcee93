/*
 * Declares the stored fields of an alert record as plain auto-properties: priority, mute and
 * timeout times, activation and claim counts, and links to related areas, doors, inputs, users,
 * locations and modules. The class attributes map it to a table, record its changes and define
 * three composite indexes, each starting with State.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Newtonsoft.Json;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    [RecordChanges]
    [Table]
    [TypeDescriptionProvider(typeof(DBObjectPropertyDescriptorProvider))]
    [Index("IX_State_LastUpdated", false, new string[] { "State", "DateTimeUpdated", "Priority" })]
    [Index("IX_State_Key", false, new string[] { "State","AlertKey", "AlertDefinition" })]
    [Index("IX_State_Timeouts", false, new string[] { "State", "AlertDefinition", "IntegratedDevice", "RTLSAsset", "ClaimTimeout", "FinalizeTimeout" })]
    [InterceptCriteria(typeof(BaseCriteriaInterceptor), ApplyToSubclasses = true)]
    public partial class Alert : DBObject, CustomFieldDescriptors.ICustomFieldProvidor, ILocationProvider
    {
        #region Declarations

        // Priority is the third key of IX_State_LastUpdated, after State and DateTimeUpdated.
        public AlertPriority Priority { get; set; }
        // Holds DateTimeOffset.MinValue until assigned.
        public DateTimeOffset MutedUntil { get; set; }
        public int TotalActivations { get; set; }
        public int OutstandingActivations { get; set; }
        public int ClaimCount { get; set; }
        // ClaimTimeout and FinalizeTimeout are the last two keys of IX_State_Timeouts.
        public DateTimeOffset ClaimTimeout { get; set; }
        public DateTimeOffset FinalizeTimeout { get; set; }
        // Has no initializer, so it stays null until assigned.
        public List<AlertAfectedEntity> AffectedEntities { get; set; }
        public Area Area { get; set; }
        public Door Door { get; set; }
        public Input Input { get; set; }
        public Auxiliary Auxiliary { get; set; }
        public User User { get; set; }
        public ProcessGroup ProcessGroup { get; set; }
        public Location Location { get; set; }
        public LANModuleBase LANModule { get; set; }
        public TimePeriod TimePeriod { get; set; }

        #endregion
    }
}
