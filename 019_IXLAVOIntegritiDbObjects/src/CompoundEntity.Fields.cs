/*
 * Holds the stored settings of a compound entity as eight numbered slots. Each slot has three
 * parts: a referenced Entity, a flag that inverts that entity's logic, and a logical operator that
 * relates it to the other entities. Entity references are mapped as many-to-one links through a
 * named key column, while the flag and the operator are plain columns. The IR attributes supply
 * the display name, the description and the shared "Entity Options" category for each property.
 * Nothing here evaluates the slots; the properties are only read and written by the code that uses
 * this partial class.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	public partial class CompoundEntity
	{
		/// <summary>
		/// Slot 1 reference. ManyToOne stores the target's key in the column named by ColumnName
		/// rather than under the property name. Renaming the property leaves the stored column as
		/// it is, but editing the string changes which column is read. TypeFilter lists the
		/// fourteen types offered for this slot, from inputs and doors to lift cars and users.
		/// </summary>
		[ManyToOne(ColumnName = "Entitiy1_ID")]
        [TypeFilter(typeof(Input), typeof(Auxiliary), typeof(Area), typeof(Door), typeof(TimePeriod),
            typeof(Schedule), typeof(AreaList), typeof(DoorList), typeof(AuxiliaryList), typeof(LiftFloor),
            typeof(LiftFloorList), typeof(LiftCar), typeof(LiftCarList), typeof(User)
            )]             
            [IRDisplayName("Entity 1"), IRDescription("Select an Entity to include in this Compound Entity.")]
            [IRCategory("Entity Options")]
		    public Entity Entity1 { get; set; }

		/// <summary>
		/// A plain boolean column that defaults to false, so Entity 1's logic is used as it is
		/// until this flag is set.
		/// </summary>
		[Column, IRDisplayName("Invert Entity 1")]
            [IRDescription("Enable this option if you require the logic for this Entity to be Inverted.")]
            [IRCategory("Entity Options")]
            public bool InvertEntity1 { get; set; }

        /// <summary>
        /// Stored as a BinaryLogicalOperator.OperatorType value in its own column; when it is never
        /// set, it holds the enum's zero member, as every C# enum does by default.
        /// </summary>
        [Column, IRDisplayName("Logical Relation 1")]
        [IRDescription("Select the logical relationship of this Entity to the other Entities")]
        [IRCategory("Entity Options")]
		public BinaryLogicalOperator.OperatorType Operator1 { get; set; }

		/// <summary>
		/// Slot 2 follows slot 1's pattern exactly, including the type list. Each slot carries its
		/// own copy of that list, so a type that should be selectable everywhere has to be added to
		/// all eight TypeFilter attributes.
		/// </summary>
		[ManyToOne(ColumnName = "Entitiy2_ID")]
		[TypeFilter(typeof(Input), typeof(Auxiliary), typeof(Area), typeof(Door), typeof(TimePeriod),
			typeof(Schedule), typeof(AreaList), typeof(DoorList), typeof(AuxiliaryList), typeof(LiftFloor),
			typeof(LiftFloorList), typeof(LiftCar), typeof(LiftCarList), typeof(User)
			)]
		[IRDisplayName("Entity 2"), IRDescription("Select an Entity to include in this Compound Entity.")]
		[IRCategory("Entity Options")]
		public Entity Entity2 { get; set; }

		[Column, IRDisplayName("Invert Entity 2")]
		[IRDescription("Enable this option if you require the logic for this Entity to be Inverted.")]
		[IRCategory("Entity Options")]
		public bool InvertEntity2 { get; set; }

		/// <summary>
		/// The operator belongs to its own slot; how the eight operators are combined into one
		/// result is not decided in this class.
		/// </summary>
		[Column, IRDisplayName("Logical Relation 2")]
		[IRDescription("Select the logical relationship of this Entity to the other Entities")]
		[IRCategory("Entity Options")]
		public BinaryLogicalOperator.OperatorType Operator2 { get; set; }

		/// <summary>
		/// The key column for slot 3 keeps the same numbered pattern and spelling as the other
		/// slots, Entitiy3_ID.
		/// </summary>
		[ManyToOne(ColumnName = "Entitiy3_ID")]
		[TypeFilter(typeof(Input), typeof(Auxiliary), typeof(Area), typeof(Door), typeof(TimePeriod),
			typeof(Schedule), typeof(AreaList), typeof(DoorList), typeof(AuxiliaryList), typeof(LiftFloor),
			typeof(LiftFloorList), typeof(LiftCar), typeof(LiftCarList), typeof(User)
			)]
		[IRDisplayName("Entity 3"), IRDescription("Select an Entity to include in this Compound Entity.")]
		[IRCategory("Entity Options")]
		public Entity Entity3 { get; set; }

		[Column, IRDisplayName("Invert Entity 3")]
		[IRDescription("Enable this option if you require the logic for this Entity to be Inverted.")]
		[IRCategory("Entity Options")]
		public bool InvertEntity3 { get; set; }

		[Column, IRDisplayName("Logical Relation 3")]
		[IRDescription("Select the logical relationship of this Entity to the other Entities")]
		[IRCategory("Entity Options")]
		public BinaryLogicalOperator.OperatorType Operator3 { get; set; }

		/// <summary>
		/// An unset reference is null. This partial class does not check the slots for gaps, so for
		/// example Entity 4 can be set while Entity 3 is empty.
		/// </summary>
		[ManyToOne(ColumnName = "Entitiy4_ID")]
		[TypeFilter(typeof(Input), typeof(Auxiliary), typeof(Area), typeof(Door), typeof(TimePeriod),
			typeof(Schedule), typeof(AreaList), typeof(DoorList), typeof(AuxiliaryList), typeof(LiftFloor),
			typeof(LiftFloorList), typeof(LiftCar), typeof(LiftCarList), typeof(User)
			)]
		[IRDisplayName("Entity 4"), IRDescription("Select an Entity to include in this Compound Entity.")]
		[IRCategory("Entity Options")]
		public Entity Entity4 { get; set; }

		[Column, IRDisplayName("Invert Entity 4")]
		[IRDescription("Enable this option if you require the logic for this Entity to be Inverted.")]
		[IRCategory("Entity Options")]
		public bool InvertEntity4 { get; set; }

		[Column, IRDisplayName("Logical Relation 4")]
		[IRDescription("Select the logical relationship of this Entity to the other Entities")]
		[IRCategory("Entity Options")]
		public BinaryLogicalOperator.OperatorType Operator4 { get; set; }

		/// <summary>
		/// Slot 5 is mapped the same way: a key column Entitiy5_ID, the shared type list, and
		/// display text that differs only in its number.
		/// </summary>
		[ManyToOne(ColumnName = "Entitiy5_ID")]
		[TypeFilter(typeof(Input), typeof(Auxiliary), typeof(Area), typeof(Door), typeof(TimePeriod),
			typeof(Schedule), typeof(AreaList), typeof(DoorList), typeof(AuxiliaryList), typeof(LiftFloor),
			typeof(LiftFloorList), typeof(LiftCar), typeof(LiftCarList), typeof(User)
			)]
		[IRDisplayName("Entity 5"), IRDescription("Select an Entity to include in this Compound Entity.")]
		[IRCategory("Entity Options")]
		public Entity Entity5 { get; set; }

		[Column, IRDisplayName("Invert Entity 5")]
		[IRDescription("Enable this option if you require the logic for this Entity to be Inverted.")]
		[IRCategory("Entity Options")]
		public bool InvertEntity5 { get; set; }

		[Column, IRDisplayName("Logical Relation 5")]
		[IRDescription("Select the logical relationship of this Entity to the other Entities")]
		[IRCategory("Entity Options")]
		public BinaryLogicalOperator.OperatorType Operator5 { get; set; }

		/// <summary>
		/// A slot added or removed from this sequence changes the stored columns, so it has to
		/// match the table behind this class.
		/// </summary>
		[ManyToOne(ColumnName = "Entitiy6_ID")]
		[TypeFilter(typeof(Input), typeof(Auxiliary), typeof(Area), typeof(Door), typeof(TimePeriod),
			typeof(Schedule), typeof(AreaList), typeof(DoorList), typeof(AuxiliaryList), typeof(LiftFloor),
			typeof(LiftFloorList), typeof(LiftCar), typeof(LiftCarList), typeof(User)
			)]
		[IRDisplayName("Entity 6"), IRDescription("Select an Entity to include in this Compound Entity.")]
		[IRCategory("Entity Options")]
		public Entity Entity6 { get; set; }

		[Column, IRDisplayName("Invert Entity 6")]
		[IRDescription("Enable this option if you require the logic for this Entity to be Inverted.")]
		[IRCategory("Entity Options")]
		public bool InvertEntity6 { get; set; }

		[Column, IRDisplayName("Logical Relation 6")]
		[IRDescription("Select the logical relationship of this Entity to the other Entities")]
		[IRCategory("Entity Options")]
		public BinaryLogicalOperator.OperatorType Operator6 { get; set; }

		/// <summary>
		/// Slot 7 repeats the same attribute set; only the column name and the display number
		/// change.
		/// </summary>
		[ManyToOne(ColumnName = "Entitiy7_ID")]
		[TypeFilter(typeof(Input), typeof(Auxiliary), typeof(Area), typeof(Door), typeof(TimePeriod),
			typeof(Schedule), typeof(AreaList), typeof(DoorList), typeof(AuxiliaryList), typeof(LiftFloor),
			typeof(LiftFloorList), typeof(LiftCar), typeof(LiftCarList), typeof(User)
			)]
		[IRDisplayName("Entity 7"), IRDescription("Select an Entity to include in this Compound Entity.")]
		[IRCategory("Entity Options")]
		public Entity Entity7 { get; set; }

		[Column, IRDisplayName("Invert Entity 7")]
		[IRDescription("Enable this option if you require the logic for this Entity to be Inverted.")]
		[IRCategory("Entity Options")]
		public bool InvertEntity7 { get; set; }

		[Column, IRDisplayName("Logical Relation 7")]
		[IRDescription("Select the logical relationship of this Entity to the other Entities")]
		[IRCategory("Entity Options")]
		public BinaryLogicalOperator.OperatorType Operator7 { get; set; }

		/// <summary>
		/// This is the last slot, and the class declares no ninth, so one compound entity of this
		/// shape refers to at most eight entities.
		/// </summary>
		[ManyToOne(ColumnName = "Entitiy8_ID")]
		[TypeFilter(typeof(Input), typeof(Auxiliary), typeof(Area), typeof(Door), typeof(TimePeriod),
			typeof(Schedule), typeof(AreaList), typeof(DoorList), typeof(AuxiliaryList), typeof(LiftFloor),
			typeof(LiftFloorList), typeof(LiftCar), typeof(LiftCarList), typeof(User)
			)]
		[IRDisplayName("Entity 8"), IRDescription("Select an Entity to include in this Compound Entity.")]
		[IRCategory("Entity Options")]
		public Entity Entity8 { get; set; }

		[Column, IRDisplayName("Invert Entity 8")]
		[IRDescription("Enable this option if you require the logic for this Entity to be Inverted.")]
		[IRCategory("Entity Options")]
		public bool InvertEntity8 { get; set; }

		/// <summary>
		/// Operator8 is stored and displayed like the other seven operators; nothing in this class
		/// gives the operator of the last slot a different role.
		/// </summary>
		[Column, IRDisplayName("Logical Relation 8")]
		[IRDescription("Select the logical relationship of this Entity to the other Entities")]
		[IRCategory("Entity Options")]
		public BinaryLogicalOperator.OperatorType Operator8 { get; set; }
	}
}
