/*
 * Defines the stored data of a control module that belongs to a controller. ORM attributes map its
 * received flag, end-of-line selections and country to columns or linked rows. The IR attributes
 * give each setting its display name, description and category. The module and entity kinds are
 * fixed overrides that report every instance as a control module.
 */
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Threading;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
	public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
	{
		/// <summary>
		/// Static and shared by all instances, this set holds 33 names: Reader1 to Reader16,
		/// ReaderSummary, Door1 to Door8 and the eight matching door hardware option names.
		/// </summary>
		private static HashSet<string> dynamicPropertyNames = new HashSet<string>()
		{
			"Reader1", "Reader2", "Reader3", "Reader4", "Reader5", "Reader6", "Reader7", "Reader8",
			"Reader9", "Reader10", "Reader11", "Reader12", "Reader13", "Reader14", "Reader15", "Reader16",
			"ReaderSummary",
			"Door1", "Door2", "Door3", "Door4", "Door5", "Door6", "Door7", "Door8",
			"Door1HardwareOptions", "Door2HardwareOptions", "Door3HardwareOptions", "Door4HardwareOptions",
			"Door5HardwareOptions", "Door6HardwareOptions", "Door7HardwareOptions", "Door8HardwareOptions"
		};

		/// <summary>
		/// Passes the owning controller and module number straight to the base; this class sets no
		/// state of its own here.
		/// </summary>
		public ControlModule(Controller controller, int number) : base(controller, number)
		{
		}

		/// <summary>
		/// The parameterless form leaves base state to the base default constructor.
		/// </summary>
		public ControlModule()
		{
		}

		public override ModuleType ModuleType
		{
			get { return ModuleType.ControlModule; }
		}

		protected override EntityType EntityType
		{
			get { return EntityType.ControlModule; }
		}

		[Column]
		public bool ControlModuleReceived { get; set; }

		/// <summary>
		/// Each of the four EOL ranges covers eight zones in a row, with range n spanning zones
		/// 8n-7 to 8n; for example, n = 3 gives zones 17 to 24. Each is stored as a many-to-one
		/// link to an EndOfLine row through the named column.
		/// </summary>
		[ManyToOne(ColumnName = "EOLRange1")]
		[IRDescription("Select End of Line Configuration for zones 1 to 8 inclusive.")]
		[IRDisplayName("EOL for Zones 1 to 8")]
		[IRCategory("Inputs")]
		[DeclarativeSynchronization]
		public EndOfLine EOLRange1 { get; set; }

		[ManyToOne(ColumnName = "EOLRange2")]
		[IRDescription("Select End of Line Configuration for zones 9 to 16 inclusive.")]
		[IRDisplayName("EOL for Zones 9 to 16")]
		[IRCategory("Inputs")]
		[DeclarativeSynchronization]
		public EndOfLine EOLRange2 { get; set; }

		[ManyToOne(ColumnName = "EOLRange3")]
		[IRDescription("Select End of Line Configuration for zones 17 to 24 inclusive.")]
		[IRDisplayName("EOL for Zones 17 to 24")]
		[IRCategory("Inputs")]
		[DeclarativeSynchronization]
		public EndOfLine EOLRange3 { get; set; }

		[ManyToOne(ColumnName = "EOLRange4")]
		[IRDescription("Select End of Line Configuration for zones 25 to 32 inclusive.")]
		[IRDisplayName("EOL for Zones 25 to 32")]
		[IRCategory("Inputs")]
		[DeclarativeSynchronization]
		public EndOfLine EOLRange4 { get; set; }

		/// <summary>
		/// Stored directly as a column value, unlike the EOL settings, which link to other rows.
		/// </summary>
		[Column]
		[IRDescription("Select the Country in which the Controller is being installed. \r\nThis ensures that Controllers comply with local standards. \r\ne.g.  Operation of the built-in modem complies with local telecommunications standards.")]
		[IRDisplayName("Country")]
		[IRCategory("Locale Settings")]
		[DeclarativeSynchronization]
		public CountryType Country { get; set; }
	}
}
