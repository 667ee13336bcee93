/*
 * Adds five door slots, numbered 2 to 6, to the reader module. Each slot pairs a Door reference
 * with a DoorHardwareOptions record. None of the ten properties has a field of its own; each reads
 * and writes its value through the base class's Get and Set. Attributes give each property its
 * display name, category, description (doors only) and the column that holds the related record's
 * ID.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.Doors;


namespace IXLAVO.Integriti.DbObjects
{
	public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
		/// <summary>
		/// Each Door slot is a many-to-one reference, so its column holds only the door's ID, and
		/// more than one slot or module can name the same door row.
		/// </summary>
		[IRDisplayName("Door 2")]
		[IRDescription("Select a Door to be assigned to this Reader Module.  " +
			 "Access control for the nominated Door will be provided by this Module.")]
		[ManyToOne(ColumnName = "Door2_ID")]
		[IRCategoryAttribute("Door Access Control")]
        public Door Door2
		{
			// The value is kept wherever the base Get and Set keep it, so any behaviour on
			// assignment comes from Set, not from this property.
			get => Get<Door>();
			set => Set( value);
		}

		/// <summary>
		/// The hardware record has its own column and a Composition mark. Nothing in these setters
		/// links it to the slot's door, so the two are assigned separately.
		/// </summary>
		[IRDisplayName("Door 2 Hardware")]
		[ManyToOne(ColumnName = "Door2Hardware_ID")]
		[Composition]
		[IRCategoryAttribute("Door Access Control")]
		public DoorHardwareOptions Door2HardwareOptions
		{
			get => Get<DoorHardwareOptions>();
			set => Set( value);
		}


		[IRDisplayName("Door 3")]
		[IRDescription("Select a Door to be assigned to this Reader Module.  " +
			 "Access control for the nominated Door will be provided by this Module.")]
		[ManyToOne(ColumnName = "Door3_ID")]
		[IRCategoryAttribute("Door Access Control")]
		public Door Door3
		{
			get => Get<Door>();
			set => Set( value);
		}

		[IRDisplayName("Door 3 Hardware")]
		[ManyToOne(ColumnName = "Door3Hardware_ID")]
		[Composition]
		[IRCategoryAttribute("Door Access Control")]
		public DoorHardwareOptions Door3HardwareOptions
		{
			get => Get<DoorHardwareOptions>();
			set => Set( value);
		}


		/// <summary>
		/// A slot's two properties must keep matching column names. For example, slot 4 uses
		/// Door4_ID and Door4Hardware_ID.
		/// </summary>
		[IRDisplayName("Door 4")]
		[IRDescription("Select a Door to be assigned to this Reader Module.  " +
			 "Access control for the nominated Door will be provided by this Module.")]
		[ManyToOne(ColumnName = "Door4_ID")]
		[IRCategoryAttribute("Door Access Control")]
        public Door Door4
		{
			get => Get<Door>();
			set => Set( value);
		}

		[IRDisplayName("Door 4 Hardware")]
		[ManyToOne(ColumnName = "Door4Hardware_ID")]
		[Composition]
		[IRCategoryAttribute("Door Access Control")]
		public DoorHardwareOptions Door4HardwareOptions
		{
			get => Get<DoorHardwareOptions>();
			set => Set( value);
		}


		[IRDisplayName("Door 5")]
		[IRDescription("Select a Door to be assigned to this Reader Module.  " +
			 "Access control for the nominated Door will be provided by this Module.")]
		[ManyToOne(ColumnName = "Door5_ID")]
		[IRCategoryAttribute("Door Access Control")]
        public Door Door5
		{
			get => Get<Door>();
			set => Set( value);
		}

		[IRDisplayName("Door 5 Hardware")]
		[ManyToOne(ColumnName = "Door5Hardware_ID")]
		[Composition]
		[IRCategoryAttribute("Door Access Control")]
		public DoorHardwareOptions Door5HardwareOptions
		{
			get => Get<DoorHardwareOptions>();
			set => Set( value);
		}


		[IRDisplayName("Door 6")]
		[IRDescription("Select a Door to be assigned to this Reader Module.  " +
			 "Access control for the nominated Door will be provided by this Module.")]
		[ManyToOne(ColumnName = "Door6_ID")]
		[IRCategoryAttribute("Door Access Control")]
        public Door Door6
		{
			get => Get<Door>();
			set => Set( value);
		}

		[IRDisplayName("Door 6 Hardware")]
		[ManyToOne(ColumnName = "Door6Hardware_ID")]
		[Composition]
		[IRCategoryAttribute("Door Access Control")]
		public DoorHardwareOptions Door6HardwareOptions
		{
			// Every property here shares the Door Access Control category, so wherever these
			// attributes drive display, the slots are grouped together.
			get => Get<DoorHardwareOptions>();
			set => Set( value);
		}

	}
}
