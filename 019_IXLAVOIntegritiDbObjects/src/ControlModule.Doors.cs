/*
 * Sets up part of the control module's door access settings, with properties that link door slots
 * 3 to 8 on this module to Door records and DoorHardwareOptions records. The ORM attributes map
 * each property as a many-to-one reference through its own ID column. No getter or setter keeps a
 * field here; each hands storage to the Get and Set calls. The display attributes put all of them
 * in one category for editing.
 */
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The Composition attribute sets the hardware options apart from the Door references,
        /// which do not carry it. Each slot's hardware record is its own reference, stored in
        /// Door3Hardware_ID.
        /// </summary>
        [IRDisplayName("Door 3 Hardware")]
        [ManyToOne(ColumnName = "Door3Hardware_ID")]
        [IRCategory("Door Access Control")]
        [Composition]
        public DoorHardwareOptions Door3HardwareOptions
        {
            // With no backing field, the value goes through Get and Set, so whatever they do on
            // read and write applies alike to every door property here.
            get { return Get(); }
            set { Set(value); }
        }
        /// <summary>
        /// All door slots share the same description text. Only the column name and display name
        /// change from slot to slot, so copying a slot means changing both.
        /// </summary>
        [ManyToOne(ColumnName = "Door4_ID")]
        [IRCategory("Door Access Control")]
        [IRDescription("Select a Door to be assigned to this Module. \r\nThe nominated Door will be controlled and monitored by this Module.")]
        [IRDisplayName("Door 4")]
        public Door Door4
        {
            get { return Get(); }
            set { Set(value); }
        }
        [IRDisplayName("Door 4 Hardware")]
        [ManyToOne(ColumnName = "Door4Hardware_ID")]
        [IRCategory("Door Access Control")]
        [Composition]
        public DoorHardwareOptions Door4HardwareOptions
        {
            get { return Get(); }
            set { Set(value); }
        }
        /// <summary>
        /// Door 5 through Door 7 repeat this pattern, each with its own Door and hardware ID
        /// columns.
        /// </summary>
        [ManyToOne(ColumnName = "Door5_ID")]
        [IRCategory("Door Access Control")]
        [IRDescription("Select a Door to be assigned to this Module. \r\nThe nominated Door will be controlled and monitored by this Module.")]
        [IRDisplayName("Door 5")]
        public Door Door5
        {
            get { return Get(); }
            set { Set(value); }
        }
        [IRDisplayName("Door 5 Hardware")]
        [ManyToOne(ColumnName = "Door5Hardware_ID")]
        [IRCategory("Door Access Control")]
        [Composition]
        public DoorHardwareOptions Door5HardwareOptions
        {
            get { return Get(); }
            set { Set(value); }
        }
        [ManyToOne(ColumnName = "Door6_ID")]
        [IRCategory("Door Access Control")]
        [IRDescription("Select a Door to be assigned to this Module. \r\nThe nominated Door will be controlled and monitored by this Module.")]
        [IRDisplayName("Door 6")]
        public Door Door6
        {
            get { return Get(); }
            set { Set(value); }
        }
        [IRDisplayName("Door 6 Hardware")]
        [ManyToOne(ColumnName = "Door6Hardware_ID")]
        [IRCategory("Door Access Control")]
        [Composition]
        public DoorHardwareOptions Door6HardwareOptions
        {
            get { return Get(); }
            set { Set(value); }
        }
        [ManyToOne(ColumnName = "Door7_ID")]
        [IRCategory("Door Access Control")]
        [IRDescription("Select a Door to be assigned to this Module. \r\nThe nominated Door will be controlled and monitored by this Module.")]
        [IRDisplayName("Door 7")]
        public Door Door7
        {
            get { return Get(); }
            set { Set(value); }
        }
        [IRDisplayName("Door 7 Hardware")]
        [ManyToOne(ColumnName = "Door7Hardware_ID")]
        [IRCategory("Door Access Control")]
        [Composition]
        public DoorHardwareOptions Door7HardwareOptions
        {
            get { return Get(); }
            set { Set(value); }
        }
        /// <summary>
        /// Door 8 follows the same mapping pattern, stored in Door8_ID.
        /// </summary>
        [ManyToOne(ColumnName = "Door8_ID")]
        [IRCategory("Door Access Control")]
        [IRDescription("Select a Door to be assigned to this Module. \r\nThe nominated Door will be controlled and monitored by this Module.")]
        [IRDisplayName("Door 8")]
        public Door Door8
        {
            get { return Get(); }
            set { Set(value); }
        }
    }
}
