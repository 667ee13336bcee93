/*
 * Maps an air conditioner belonging to a controller onto a database table through ORM attributes.
 * It holds its temperature sensor inputs, its damper and compressor auxiliaries, its timing limits
 * and its zone settings. Each timing is stored as a raw long tick column, and a TimeSpan property
 * reads and writes that same column, so the two views cannot drift apart. The two list relations
 * are created empty in Preconstructor, which runs the base version first.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[EntityDisplayName("Air Conditioner", "Air Conditioners")]
	[Table]
	[TypeId(EntityType.AirCon)]
	public class AirConditioner : ControllerEntity
	{
		/// <summary>
		/// The converter shows the IRDescription text, such as "Heat pump", in place of the member
		/// name; the numeric values 0 to 4 are set explicitly.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum Mode
		{
			[IRDescription("Off")]
			Off = 0,
			[IRDescription("Heat")]
			Heating = 1,
			[IRDescription("Cool")]
			Cooling = 2,
			[IRDescription("Ventilate")]
			Ventilating = 3,
			[IRDescription("Heat pump")]
			Heatpump = 4
		}

		public AirConditioner(Controller controller, int number)
			: base(controller, number)
		{
		}

		public AirConditioner()
		{
		}

		/// <summary>
		/// Returns the same EntityType value that the TypeId attribute declares on the class.
		/// </summary>
		protected override EntityType EntityType
		{
			get
			{
				return EntityType.AirCon;
			}
		}
		
		protected override void Preconstructor()
		{
			// The base setup runs first, and the lists are created after it, so both relations
			// start as empty lists rather than null.
			base.Preconstructor();
			TempSensors = new List<Input>();
			Dampers = new List<Auxiliary>();
		}
		
		[IRDisplayName("Temperature Sensors")]
		[IRDescription("Up to 8 inputs used for temperature sensing.")]
		[ManyToMany("RefSensors", LocalColumnName = "AirConditioner_ID", PreserveOrder = true)]
		public List<Input> TempSensors { get; set; }

		[IRDisplayName("Damper Auxiliaries")]
		[IRDescription("Up to 8 auxiliaries for zone dampers.")]
		[ManyToMany("RefDampers", LocalColumnName = "AirConditioner_ID", PreserveOrder = true)]
		public List<Auxiliary> Dampers { get; set; }

		[IRDisplayName("Compressor Auxiliary")]
		[IRDescription("Air-conditioner compressor auxiliary")]
		[ManyToOne(ColumnName = "CompressorAux_ID")]
		public Auxiliary Compressor { get; set; }

		[IRDisplayName("2nd Compressor Auxiliary")]
		[IRDescription("Optional Air-conditioner 2nd compressor auxiliary")]
		[ManyToOne(ColumnName = "Compressor2_ID")]
		public Auxiliary Compressor2 { get; set; }

		[IRDisplayName("Reverse Compressor Auxiliary")]
		[IRDescription("Auxiliary for air-conditioning reverse cycle On/Off")]
		[ManyToOne(ColumnName = "ReverseAux_ID")]
		public Auxiliary ReverseCompressor { get; set; }
	
		[IRDisplayName("Fan Auxiliary")]
		[IRDescription("Auxiliary for AirCon Fan control.")]
		[ManyToOne(ColumnName = "FanAux_ID")]
		public Auxiliary Fan { get; set; }
	
		[IRDisplayName("Fresh Air Damper Auxiliary")]
		[IRDescription("Auxiliary for AirCon Fresh Air Damper Control.")]
		[ManyToOne(ColumnName = "FreshDamperAux_ID")]
		public Auxiliary FreshAirDamper { get; set; }
	
		[IRDisplayName("Bypass Damper Auxiliary")]
		[IRDescription("Auxiliary for AirCon Bypass Damper Control")]
		[ManyToOne(ColumnName = "BypassDamperAux_ID")]
		public Auxiliary BypassDamper { get; set; }


		/// <summary>
		/// One tick is 100 ns, so 90 seconds is stored as 900,000,000.
		/// </summary>
		[Column]
		public long MinCompressorOnTimeTicks { get; set; }
		
		/// <summary>
		/// The editor caps input at 6,553,500 ms, which is 1 h 49 min 13.5 s, the limit the
		/// description rounds down. The getter rebuilds the TimeSpan from the ticks each time it is
		/// read.
		/// </summary>
		[PersistedProperty(nameof(MinCompressorOnTimeTicks))]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask="h 'hours' mm 'mins' ss.f 'secs'")]
		[IRDisplayName("Minimum Compressor 'On' Time")]
		[IRDescription("Minimum Compressor On Time.\r\nA Value of up to 1 Hr, 49 Min and 13 Seconds can be entered.")]
		public TimeSpan MinCompressorOnTime
		{
			get
			{
				return TimeSpan.FromTicks(MinCompressorOnTimeTicks);
			}
			set
			{
				MinCompressorOnTimeTicks = value.Ticks;
			}
		}
		
		/// <summary>
		/// Stored the same way as MinCompressorOnTimeTicks, in 100 ns ticks.
		/// </summary>
		[Column]
		public long MinCompressorOffTimeTicks { get; set; }

		[PersistedProperty(nameof(MinCompressorOffTimeTicks))]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask="h 'hours' mm 'mins' ss.f 'secs'")]
		[IRDisplayName("Minimum Compressor 'Off' Time")]
		[IRDescription("Minimum Compressor Off Time.\r\nA Value of up to 1 Hr, 49 Min and 13 Seconds can be entered.")]
		public TimeSpan MinCompressorOffTime
		{
			get
			{
				return TimeSpan.FromTicks(MinCompressorOffTimeTicks);
			}
			set
			{
				MinCompressorOffTimeTicks = value.Ticks;
			}
		}

		
		/// <summary>
		/// Raw tick column behind DamperTime, using the same scale and editor limit as the
		/// compressor times.
		/// </summary>
		[Column]
		public long DamperTimeTicks { get; set; }

		[IRDisplayName("Damper Time")]
		[IRDescription("Damper On Time.\r\nA Value of up to 1 Hr, 49 Min and 13 Seconds can be entered.")]
		[PersistedProperty(nameof(DamperTimeTicks))]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask="h 'hours' mm 'mins' ss.f 'secs'")]
		public TimeSpan DamperTime
		{
			get
			{
				return TimeSpan.FromTicks(DamperTimeTicks);
			}
			set
			{
				DamperTimeTicks = value.Ticks;
			}
		}

		[IRDescription("Defines the Airconditioning Zone where the Return Air Damper is located.")]
		[Column]
		[IRDisplayName("Return Air Zone")]
		public byte ReturnZone { get; set; }
		
		[IRDescription("Defines the minimum number of zone dampers that can be open before the compressor bypass damper will be closed. \r\nIf less than this number of zone dampers are open, the bypass damper output will turn off thus opening the bypass damper to\r\nlessen air flow from the fan.\r\nIf this option is left at 0, the bypass damper will remain closed.")]
		[Column]
		[IRDisplayName("Minimum Bypass Zones")]
		public byte MinBypassZones { get; set; }

		[IRDisplayName("Dead-band")]
		[IRDescription("Defines in degrees, the dead-band.")]
		[Column(FieldLength=10,FieldPrecission=1)]
		public decimal DeadBand { get; set; }
		
	}
}
