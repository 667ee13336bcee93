/*
 * Adds eight lift car references, a door 8 hardware reference and two boolean flags to the partial
 * ControlModule class. Each one is bound to its own database column through mapping attributes.
 * Every property reads and stores its value through the inherited GetValue and SetValue calls, and
 * the getters cast the returned object to the declared type. The display name, category and
 * description attributes group the eight lift car slots under one shared category and description
 * text.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Integriti.DbObjects.Doors;
using PostSharp.Aspects;


namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        /// <summary>
        /// LiftCar1 to LiftCar8 differ only in display name and foreign key column. Each slot reads
        /// and writes its own column, LiftCar1_ID through LiftCar8_ID, so any further slot would
        /// need a column name of its own.
        /// </summary>
        [IRDisplayName("Lift Car 1")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Module. \r\nAccess control for the nominated Lift will be provided by this Module")]
        [ManyToOne(ColumnName = "LiftCar1_ID")]
        public LiftCar LiftCar1
        {
            // This is a reference cast, so if GetValue returns null, the getter passes null
            // through instead of throwing.
            get { return (LiftCar)GetValue(); }
            set { SetValue(value); }
        }

        [IRDisplayName("Lift Car 2")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Module. \r\nAccess control for the nominated Lift will be provided by this Module")]
        [ManyToOne(ColumnName = "LiftCar2_ID")]
        public LiftCar LiftCar2
        {
            get { return (LiftCar)GetValue(); }
            set { SetValue(value); }
        }

        [IRDisplayName("Lift Car 3")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Module. \r\nAccess control for the nominated Lift will be provided by this Module")]
        [ManyToOne(ColumnName = "LiftCar3_ID")]
        public LiftCar LiftCar3
        {
            get { return (LiftCar)GetValue(); }
            set { SetValue(value); }
        }

        [IRDisplayName("Lift Car 4")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Module. \r\nAccess control for the nominated Lift will be provided by this Module")]
        [ManyToOne(ColumnName = "LiftCar4_ID")]
        public LiftCar LiftCar4
        {
            get { return (LiftCar)GetValue(); }
            set { SetValue(value); }
        }

        [IRDisplayName("Lift Car 5")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Module. \r\nAccess control for the nominated Lift will be provided by this Module")]
        [ManyToOne(ColumnName = "LiftCar5_ID")]
        public LiftCar LiftCar5
        {
            get { return (LiftCar)GetValue(); }
            set { SetValue(value); }
        }

        [IRDisplayName("Lift Car 6")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Module. \r\nAccess control for the nominated Lift will be provided by this Module")]
        [ManyToOne(ColumnName = "LiftCar6_ID")]
        public LiftCar LiftCar6
        {
            get { return (LiftCar)GetValue(); }
            set { SetValue(value); }
        }

        [IRDisplayName("Lift Car 7")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Module. \r\nAccess control for the nominated Lift will be provided by this Module")]
        [ManyToOne(ColumnName = "LiftCar7_ID")]
        public LiftCar LiftCar7
        {
            get { return (LiftCar)GetValue(); }
            set { SetValue(value); }
        }

        [IRDisplayName("Lift Car 8")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Module. \r\nAccess control for the nominated Lift will be provided by this Module")]
        [ManyToOne(ColumnName = "LiftCar8_ID")]
        public LiftCar LiftCar8
        {
            get { return (LiftCar)GetValue(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// This property is marked Composition as well as ManyToOne. It is the only door property
        /// here, and it links to its hardware options through Door8Hardware_ID.
        /// </summary>
        [IRDisplayName("Door 8 Hardware")]
        [IRCategory("Door Access Control")]
        [Composition]
        [ManyToOne(ColumnName = "Door8Hardware_ID")]
        public DoorHardwareOptions Door8HardwareOptions
        {
            // As with the lift cars, the reference cast lets a null value come back as null.
            get { return (DoorHardwareOptions)GetValue(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The property name differs from the mapped column Door1EnableReed. The database binding
        /// follows ColumnName, so the property name can change without changing the column.
        /// </summary>
        [Column(ColumnName = "Door1EnableReed")]
        public bool depricated_Door1EnableReed
        {
            // Unlike the reference casts above, this unboxes to bool, which throws if GetValue
            // returns null.
            get { return (bool)GetValue(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// This is bound to the Door2EnableReed column in the same way as the Door1 flag above.
        /// </summary>
        [Column(ColumnName = "Door2EnableReed")]
        public bool depricated_Door2EnableReed
        {
            get { return (bool)GetValue(); }
            set { SetValue(value); }
        }
    }

}
