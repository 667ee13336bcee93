namespace IXLAVO.Integriti.DbObjects
{
	using IXLAVO.ORM;
	using IXLAVO.ORM.Mapping;
	using System;
	using IXLAVO.ORM.Entity.Changes;
	using IXLAVO.Util.Translation;
	using System.ComponentModel;
	using Mapping = IXLAVO.ORM.Mapping;

	/// <summary>
	/// Defines the <see cref="EN32PinGroup" />.
	/// </summary>
	[Mapping.Table(Name = "ctEN32PinGroup")]
	[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
	public class EN32PinGroup : DBObject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EN32PinGroup"/> class.
		/// </summary>
		public EN32PinGroup()
		{

		}

		#region Properties

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		[Mapping.PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
		public int ID { get; set; }

		/// <summary>
		/// Gets or sets the StartAux.
		/// </summary>
		[ManyToOne(ColumnName = "StartAux_ID")]
		[IRDisplayName("Start Aux")]
		public Auxiliary StartAux { get; set; }

		/// <summary>
		/// Gets or sets the TestAux.
		/// </summary>
		[IRDescription(@"Aux for triggering the ATS Test input on the STU")]
		[ManyToOne(ColumnName = "TestAux_ID")]
		[IRDisplayName("ATS Test Aux")]
		public Auxiliary TestAux { get; set; }

		/// <summary>
		/// Gets or sets the StatusInput.
		/// </summary>
		[ManyToOne(ColumnName = "StatusInput_ID")]
		[IRDescription(@"Input to detect line fault from the STU")]
		[IRDisplayName("Line Fault Input")]
		public Input StatusInput { get; set; }

		/// <summary>
		/// Gets or sets the SinglePathFault.
		/// </summary>
		[ManyToOne(ColumnName = "SinglePathFault_ID")]
		[IRDisplayName("Single Path Fault Input")]
		[IRDescription(@"Reporting input for a single path ATE fault (for saving review, not a physical input)")]
		public Input SinglePathFault { get; set; }

		/// <summary>
		/// Gets or sets the DualPathFault.
		/// </summary>
		[IRDescription(@"reporting input for a dual path ATE fault (for saving review, not a physical input)")]
		[ManyToOne(ColumnName = "DualPathFault_ID")]
		[IRDisplayName("Dual Path Fault Input")]
		public Input DualPathFault { get; set; }

		/// <summary>
		/// Gets or sets the PinMap.
		/// </summary>
		[Composition]
		[ManyToOne(ColumnName = "CommsTaskPinMap_ID")]
		[IRDisplayName("Pin Map")]
		public CommsTaskPinMap PinMap { get; set; }

		/// <summary>
		/// Gets or sets the VerifyGroup.
		/// </summary>
		[IRDisplayName("Verify Group")]
		[Mapping.Column]
		public byte VerifyGroup { get; set; }

		#endregion

		/// <summary>
		/// The ToString.
		/// </summary>
		/// <returns>The <see cref="string"/>.</returns>
		public override string ToString()
		{
			// This always returns an empty string whatever the record holds, so anything that
			// shows the record through ToString gets no text.
			return string.Empty;
		}

		/// <summary>
		/// The Preconstructor.
		/// </summary>
		protected override void Preconstructor()
		{
			// Should do nothing else in here
			base.Preconstructor();
			// Each new record gets its own pin map rather than a shared one, and the Composition
			// attribute marks that map as owned by this record. It is assigned after the base call
			// so the base setup has already run when the map is created.
			PinMap = new CommsTaskPinMap();
		}
	}
}
