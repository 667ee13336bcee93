/*
 * Describes a controller-attached LAN module as a persisted entity with battery, polling and
 * Unibus settings. Time settings are saved as tick counts and exposed as TimeSpan properties for
 * editing. The battery lifetime estimate is derived from rated years and ambient temperature.
 * Firmware and hardware revision come from the module's reported state. A name-keyed value store
 * lets derived classes keep extra property values without their own fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Security;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[Table]
	[EntityDisplayName("LAN Module", "LAN Modules")]
	public abstract partial class LANModuleBase : ControllerEntity, ILANModuleBaseCommon
	{
		// Values of the properties whose accessors keep them through GetValue/SetValue, by property
		// (or given) name.
		private System.Collections.Generic.Dictionary<string, object> storedValues;

		/// <summary>
		/// With CallerMemberName, a property getter that calls this with no argument looks up its
		/// own name. If nothing was ever set, or the name is absent, it returns null.
		/// </summary>
		protected object GetValue([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			object value;
			return storedValues != null && storedValues.TryGetValue(name, out value) ? value : null;
		}

		/// <summary>
		/// A stored value of another type, or null, gives default(T), so an unset int property
		/// reads as 0.
		/// </summary>
		protected T GetValue<T>([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			object value = GetValue(name);
			return value is T ? (T)value : default(T);
		}

		/// <summary>
		/// Creates the dictionary on the first write and overwrites any earlier value for the same
		/// name.
		/// </summary>
		protected void SetValue(object value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			if (storedValues == null)
				storedValues = new System.Collections.Generic.Dictionary<string, object>();
			storedValues[name] = value;
		}

		/// <summary>
		/// Takes the name first, so it cannot rely on CallerMemberName.
		/// </summary>
		protected void SetValue<T>(string name, T value)
		{
			SetValue(value, name);
		}

		protected dynamic Get([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			return GetValue(name);
		}

		protected T Get<T>([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			return GetValue<T>(name);
		}

		protected void Set(object value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			SetValue(value, name);
		}

		public abstract ModuleType ModuleType { get; }

		public LANModuleBase(Controller controller, int number) : base(controller, number)
		{
		}

		public LANModuleBase()
		{

		}

		/// <summary>
		/// Runs the base setup first and then gives new modules their defaults: an empty Unibus
		/// list, 25 degrees, a 3-year rating and the local current time as the installation date.
		/// </summary>
		protected override void Preconstructor()
		{
			base.Preconstructor();

			UnibusModules = new List<UnibusModule>();
			BatteryAmbientTemperature = 25;
			BatteryRatedLifeTimeYears = 3;
			BatteryInstallationDate   = DateTime.Now;
		}

		#region Battery Management Fields

		[IRDescription("Enter the date when the battery was installed")]
		[IRCategory("LAN Module")]
		[Column]
		[IRDisplayName("Battery Installation Date")]
		public DateTime BatteryInstallationDate { get; set; }

		[IRDisplayName("Battery Ambient Temperature")]
		[IRDescription("Enter the ambient temperature of the battery")]
		[IRCategory("LAN Module")]
		[Column]
		public int BatteryAmbientTemperature { get; set; }

		[IRCategory("LAN Module")]
		[IRDisplayName("Battery Life Time (years)")]
		[Column]
		[IRDescription("Enter the number of years the installed battery is rated for")]
		public int BatteryRatedLifeTimeYears { get; set; }

		[IRDisplayName("Battery Estimated Life Time (months)")]
		[IRCategory("LAN Module")]
		public int BatteryLifetimeEstimate
		{
			// Rated years become months, and a temperature factor is applied only above 25
			// degrees, with the temperature capped at 50. For example, 3 years at 35 degrees gives
			// 36 × 0.535 = 19.26, truncated to 19. At 50 degrees or above it gives 36 × 0.2395,
			// truncated to 8, and at 25 or below it stays 36.
			get
			{
				double numberOfMonths = BatteryRatedLifeTimeYears * 12d;
				if( BatteryAmbientTemperature > 25 )
				{
					// Temperature adjustment factor used when the temperature exceeds 25 degrees C
					// can estimate the life span reduction 
					int temperature = BatteryAmbientTemperature > 50 ? 50 : BatteryAmbientTemperature;
					numberOfMonths *= (temperature * temperature * 0.0011) - (temperature * 0.1132) + 3.1495;
				}
				return (int)numberOfMonths;
			}
		}

		[IRDisplayName("Battery Needs Replacement")]
		[IRCategory("LAN Module")]
		[IRDescription("This field will be set automatically by the system when the battery is determined to be too old, based on it's rated life, temperature and installation date.")]
		[Column]
		public bool BatteryNeedsReplacement { get; set; }

		#endregion

		#region BatteryTestTimeTicks & Battery Test Time

		/// <summary>
		/// The persisted form of BatteryTestTime, whose getter and setter only convert to and from
		/// these ticks.
		/// </summary>
		[Column]
		public long BatteryTestTimeTicks { get; set; }

		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 15300000, EditMask = "h 'hours' mm 'mins'")]
		[IRDisplayName("Battery Test Time")]
		[IRCategory("LAN Module")]
		[IRDescription("Enter a Battery Test Time in Hours and Minutes.  \r\nDetermines the battery test time for this Module.")]
		public TimeSpan BatteryTestTime
		{
			get { return TimeSpan.FromTicks(BatteryTestTimeTicks); }

			set { BatteryTestTimeTicks = value.Ticks; }
		}

		#endregion

		#region PollTimeTicks & PollTime
		/// <summary>
		/// The persisted form of PollTime, converted the same way.
		/// </summary>
		[Column]
		public long PollTimeTicks { get; set; }

		[IRDescription("Enter a Poll Time in Minutes, Seconds. The Poll time is the maximum amount of time a module can remain out of communication with the Control Module.")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 255000, EditMask = "m 'mins' ss 'secs'")]
		[IRDisplayName("LAN Poll Time")]
		[IRCategory("LAN Module")]
		public TimeSpan PollTime
		{
			get { return TimeSpan.FromTicks(PollTimeTicks); }

			set { PollTimeTicks = value.Ticks; }
		}
		#endregion

		[IRDisplayName("LAN Module Type")]
		[IRDescription("The Module Type of the LAN Module")]
		[Column]
		[IRCategory("LAN Module")]
		public LANModuleType LANModuleType { get; set; }

		[IRDisplayName("Unibus Devices")]
		[IRDescription("Define the Unibus Devices installed on relevant types of Integriti Expander Modules.")]
		[IRCategory("LAN Module")]
		[Audit(Enabled=false)]
		[DelayLoad(false)]
		[OneToMany( ColumnName="LANModule_ID", CascadeDelete=CascadeType.Cascade, CascadeUpdate=CascadeType.Cascade )]
		public List<UnibusModule> UnibusModules { get; set; }

		#region Device State

		/// <summary>
		/// Reflects the Modules reported firmware version from the ModuleState property.
		/// </summary>
		[ProjectedColumn(Alias = "FirmwareVersion", NotInSelect = true, RawSQL="(SELECT FirmwareVersion FROM EntityState WHERE EntityState.ID = LANModuleBase.ID)")]
		public string FirmwareVersion { get { return (State as ModuleState)?.FirmwareVersion; } }

		/// <summary>
		/// The module's reported hardware revision from the ModuleState property; 0 when none is reported.
		/// </summary>
		public int HardwareRevision { get { int.TryParse((State as ModuleState)?.HardwareRevision, out int revision); return revision; } }

		#endregion

		/// <summary>
		/// Returns a string of the count and type of readers that are defined for this module.
		/// </summary>
		protected string GetReaderSummary(List<Reader> readers)
		{
			// Drops null readers and those with type None before counting, so the total matches
			// the per-type counts.
			readers = readers.Where(r => r != null && r.ReaderType != ReaderHardwareType.None).ToList();
			// Each group becomes text like "2 X", joined with commas, where X is the type's
			// description. An empty list passes 0 and an empty string to the translated format.
			var readerTypeGrouping = readers.GroupBy(r => r.ReaderType).Where(g => g.Key != ReaderHardwareType.None)
				.Select(g => string.Format("{0} {1}", g.Count(), Misc.Description(g.Key)));
			string readerTypes = string.Join(", ", readerTypeGrouping);
			return TS.TranslateFS("{0} Readers in Use ({1})", readers.Count(), readerTypes);
		}
	}
}
