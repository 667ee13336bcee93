/*
 * Records a warning about a controller, holding the affected controller, an optional other entity
 * and an ErrorType for the sync error. Both the TypeId attribute and the Category override give
 * the Hardware category. The index pairs AffectedEntity, Controller and WarningType.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Hardware Warning", "Hardware Warnings")]
    [TypeId(WarningCategory.Hardware)]
    [Union]
    [Index("IX_Entity_Controller_Type", false, "AffectedEntity", "Controller", "WarningType")]
    public class HardwareWarning : SystemWarning
    {
        /// <summary>
        /// Leaves Controller, OtherEntity and SyncError at their defaults.
        /// </summary>
        public HardwareWarning()
        {

        }

        /// <summary>
        /// Passes warningType to the base constructor; OtherEntity is not set here and stays null
        /// unless assigned afterwards.
        /// </summary>
        public HardwareWarning(ControllerBase controller, WarningType warningType, ErrorType type) : base(warningType)
        {
            Controller = controller;
            SyncError = type;
        }

        protected override WarningCategory Category
        {
            get { return WarningCategory.Hardware; }
        }

        [Column]
        [IRDisplayName("Sync Error")]
        public ErrorType SyncError { get; set; }

        [ManyToOne(ColumnName = "Controller_ID", NotEnforced = true)]
        [IRDisplayName("Affected Controller")]
        public ControllerBase Controller { get; set; }

        [ManyToOne(ColumnName = "Other_Entity_ID", NotEnforced = true)]
        [IRDisplayName("Other Entity")]
        public Entity OtherEntity { get; set; }
    }
}
