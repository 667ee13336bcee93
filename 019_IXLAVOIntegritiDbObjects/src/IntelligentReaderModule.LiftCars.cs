/*
 * Adds more persisted settings to a reader module: door slots 7 and 8, each paired with a hardware
 * options property, two module-wide flags, and four lift car slots. No property has its own
 * backing field. Each getter and setter calls the class's GetValue or SetValue with a string key
 * equal to the property name, so all values sit in one shared store. Mapping attributes link each
 * door, hardware or lift car reference to a named ID column, and mark each flag as a column. The
 * IR attributes set the label, help text and group shown when editing.
 */
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.Doors;


namespace IXLAVO.Integriti.DbObjects
{
    public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Door 7 is a reference to another entity, stored through the Door7_ID column. Nothing in
        /// this class ties it to Door7HardwareOptions, so the two are set separately.
        /// </summary>
        [IRDisplayName("Door 7")]
        [IRDescription("Select a Door to be assigned to this Reader Module.  Access control for the nominated Door will be provided by this Module.")]
        [ManyToOneAttribute(ColumnName = "Door7_ID")]
        [IRCategory("Door Access Control")]
        public Door Door7
        {
            // The string key links this getter and setter to the stored value, so both must use
            // the same key.
            get { return GetValue<Door>("Door7"); }
            set { SetValue<Door>("Door7", value); }
        }

        /// <summary>
        /// Unlike Door7, this property carries the Composition attribute. Its reference is held in
        /// the Door7Hardware_ID column.
        /// </summary>
        [Composition]
        [IRCategory("Door Access Control")]
        [ManyToOneAttribute(ColumnName = "Door7Hardware_ID")]
        [IRDisplayName("Door 7 Hardware")]
        public DoorHardwareOptions Door7HardwareOptions
        {
            get { return GetValue<DoorHardwareOptions>("Door7HardwareOptions"); }
            set { SetValue<DoorHardwareOptions>("Door7HardwareOptions", value); }
        }

        /// <summary>
        /// Door 8 follows the same pattern as Door 7, with its own Door8_ID column.
        /// </summary>
        [IRDisplayName("Door 8")]
        [IRDescription("Select a Door to be assigned to this Reader Module.  Access control for the nominated Door will be provided by this Module.")]
        [ManyToOneAttribute(ColumnName = "Door8_ID")]
        [IRCategory("Door Access Control")]
        public Door Door8
        {
            get { return GetValue<Door>("Door8"); }
            set { SetValue<Door>("Door8", value); }
        }

        /// <summary>
        /// Door 8 hardware options pair with Door8 by naming only, as with slot 7.
        /// </summary>
        [Composition]
        [IRCategory("Door Access Control")]
        [ManyToOneAttribute(ColumnName = "Door8Hardware_ID")]
        [IRDisplayName("Door 8 Hardware")]
        public DoorHardwareOptions Door8HardwareOptions
        {
            get { return GetValue<DoorHardwareOptions>("Door8HardwareOptions"); }
            set { SetValue<DoorHardwareOptions>("Door8HardwareOptions", value); }
        }

        /// <summary>
        /// A single column-mapped bool flag for the whole module. Its description says it frees the
        /// valid and invalid outputs for general purpose use.
        /// </summary>
        [ColumnAttribute]
        [IRDisplayName("No Valid / Invalid Outputs")]
        [IRDescription("Disables the valid & invalid outputs so they can be used as general purpose AUX's (IFDAM / I2DAM not relevant for ILAM)")]
        [IRCategory("Door Access Control")]
        public bool NoLeds
        {
            get { return GetValue<bool>("NoLeds"); }
            set { SetValue<bool>("NoLeds", value); }
        }

        /// <summary>
        /// Per its description, this covers every door on the module, not only doors 7 and 8
        /// declared here.
        /// </summary>
        [ColumnAttribute]
        [IRDisplayName("Override EOL")]
        [IRDescription("Override the EOL requirement for REX and REN button Inputs on all Doors on this Module.  i.e. Only a Normally Open switch is required.")]
        [IRCategory("Door Access Control")]
        public bool OverrideEOL
        {
            get { return GetValue<bool>("OverrideEOL"); }
            set { SetValue<bool>("OverrideEOL", value); }
        }

        /// <summary>
        /// Each of the four lift car slots has its own LiftCarN_ID column. They are grouped under
        /// Lift Access Control, apart from the door settings.
        /// </summary>
        [IRDisplayName("Lift Car 1")]
        [IRDescription("Select a Lift Car to be assigned to this Reader Module.  Access control for the nominated Lift Car will be provided by this Module.")]
        [ManyToOneAttribute(ColumnName = "LiftCar1_ID")]
        [IRCategory("Lift Access Control")]
        public LiftCar LiftCar1
        {
            get { return GetValue<LiftCar>("LiftCar1"); }
            set { SetValue<LiftCar>("LiftCar1", value); }
        }

        [IRDisplayName("Lift Car 2")]
        [IRDescription("Select a Lift Car to be assigned to this Reader Module.  Access control for the nominated Lift Car will be provided by this Module.")]
        [ManyToOneAttribute(ColumnName = "LiftCar2_ID")]
        [IRCategory("Lift Access Control")]
        public LiftCar LiftCar2
        {
            get { return GetValue<LiftCar>("LiftCar2"); }
            set { SetValue<LiftCar>("LiftCar2", value); }
        }

        [IRDisplayName("Lift Car 3")]
        [IRDescription("Select a Lift Car to be assigned to this Reader Module.  Access control for the nominated Lift Car will be provided by this Module.")]
        [ManyToOneAttribute(ColumnName = "LiftCar3_ID")]
        [IRCategory("Lift Access Control")]
        public LiftCar LiftCar3
        {
            get { return GetValue<LiftCar>("LiftCar3"); }
            set { SetValue<LiftCar>("LiftCar3", value); }
        }
        
        [IRDisplayName("Lift Car 4")]
        [IRDescription("Select a Lift Car to be assigned to this Reader Module.  Access control for the nominated Lift Car will be provided by this Module.")]
        [ManyToOneAttribute(ColumnName = "LiftCar4_ID")]
        [IRCategory("Lift Access Control")]
        public LiftCar LiftCar4
        {
            get { return GetValue<LiftCar>("LiftCar4"); }
            set { SetValue<LiftCar>("LiftCar4", value); }
        }

    }
}
