/*
 * Models one lock actuator as an XML element, built either empty or from an Integriti door whose
 * configuration is a DormakabaDoorConfiguration. The door constructor copies the name, device
 * type, buzzer, light ring and timing settings from that configuration and fills the rest with
 * fixed values. XmlSerializer finds the public ShouldSerialize methods by their names, and each
 * one passes its property to ShouldSerializeValue. When Slim is set, that method drops dates left
 * at DateTime.MinValue, false flags and zero integers, so a slim document carries only meaningful
 * values.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using Support;
using System;
using System.Xml.Serialization;

namespace TorreNo
{
	/// <summary>
	/// The element type is written as "Actuator", not under the class name.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(TypeName = "Actuator")]
	public class DormakabaActuator : DormakabaDataClass
	{
		/// <summary>
		/// XmlSerializer needs a parameterless constructor. This one also creates an empty
		/// whitelist so that a new instance has a Whitelist to fill.
		/// </summary>
		public DormakabaActuator()
		{
			Whitelist = new DormakabaWhitelist();
		}
		/// <summary>
		/// Unlike the parameterless constructor, this one never creates a Whitelist. If the door's
		/// configuration is not a DormakabaDoorConfiguration, it returns at once and every property
		/// keeps its default value.
		/// </summary>
		public DormakabaActuator(IXLAVO.Integriti.DbObjects.Door door)
		{
			var data = door.Configuration as DormakabaDoorConfiguration;
			if (data == null)
				return;

			// The battery level, family, version and the technology strings below are fixed values
			// and are not read from the door.
			BatteryLevel = 363;
			Family = "SALTO Entry";
			LogicalName = door.Name;
			// The numeric enum value and its description text are both stored, so the XML carries
			// the id and a readable name.
			DeviceTypeId = (int)data.DormakabaDoorType;
			DeviceType = IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(data.DormakabaDoorType);
			AccessBeepEnabled = data.ActivateBuzzer;
			LightRingEnabled = data.ActivateLightRing;
			AdjustClockEnabled = true;
			// Timings are written with TimeSpan.ToString, so an unlock time of 5 seconds becomes
			// "00:00:05".
			BoltOpenDuration = TimeSpan.FromSeconds(data.UnlockTimeStandard.TotalSeconds).ToString();
			// Same pattern in minutes: a lock timer of 2 minutes becomes "00:02:00".
			BoltRecreationTime = TimeSpan.FromMinutes(data.LockTimer.TotalMinutes).ToString();
			WhitelistMode = "";
			SupportedWhitelistModes = "RSN";
			MediaTechnology = "MIFARE";
			MifareActivatedTechnologies = "MIFARE_DESFIRE_EV1";
			Version = "1.25.100";
			EnergyOptionsSupported = true;
			// GetCardTechnology ignores its argument, so this is always the same string as the
			// activated technologies on the next line.
			LegicAdvantTechnologyPriority = GetCardTechnology(DormakabaCardIDType.MIFARE_DESFIRE_EV1);
			LegicAdvantActivatedTechnologies = "MIFARE_DESFIRE_EV1";
			DoorCommandsEnabled = false;
			DoorLockModeReportingEnabled = true;
			WirelessAvailable = true;
			ConnectedToGateway = false;
			OiFOptionsSupported = true;
			MobileAccessNFCSupported = true;
			MobileAccessBLESupported = true;
			BoltOptionsSupported = true;
			TimeZoneId = "GMT";
			ProgrammingMaster = new DormakabaProgrammingMaster();
			// Every check on the door sensor is switched on. ProgrammingMaster and DoorSensor are
			// the only child elements this constructor creates; TimePro and Gateway stay null.
			DoorSensor = new DormakabaDoorSensor()
			{
				OpenTooLongEnabled = true,
				PermanentlyOpenedCheckEnabled = true,
				PermOpenedCheckOnOfflineEnabled = true,
				BreakInButDidNotOpenCheckEnabled = true,
				LockedButWasNotClosedCheckEnabled = true
			};
		}

		/// <summary>
		/// Not written to XML. It only switches the trimming done in ShouldSerializeValue.
		/// </summary>
		[XmlIgnore]
		public bool Slim { get; set; }

		[XmlAttribute]
		public DateTime Modified { get; set; }

		[XmlAttribute]
		public string KeyplanIndex { get; set; }

		[XmlAttribute]
		public string Keyplan { get; set; }

		[XmlAttribute]
		public string VirtualKeyplan { get; set; }

		[XmlAttribute]
		public string LogicalName { get; set; }

		[XmlAttribute]
		public string GUID { get; set; }

		/// <summary>
		/// Typed view over the GUID string. Reading it throws if GUID is null or not a valid GUID.
		/// </summary>
		[XmlIgnore]
		public Guid RealGUID
		{
			get { return Guid.Parse(GUID); }
			// Stores the standard hyphenated form in upper case, so GUID text written through this
			// setter is always upper case.
			set { GUID = value.ToString().ToUpper(); }
		}

		[XmlAttribute]
		public string Version { get; set; }

		[XmlAttribute]
		public bool AdjustClockEnabled { get; set; }

		[XmlAttribute]
		public string Family { get; set; }

		[XmlAttribute]
		public int DeviceTypeId { get; set; }

		[XmlAttribute]
		public string DeviceType { get; set; }

		[XmlAttribute]
		public int BatteryLevel { get; set; }

		[XmlAttribute]
		public DateTime BatteryLevelDateTime { get; set; }

		[XmlAttribute]
		public string MediaTechnology { get; set; }

		[XmlAttribute]
		public string MifareActivatedTechnologies { get; set; }

		[XmlAttribute]
		public string LogReporting { get; set; }

		[XmlAttribute]
		public int TimeZone { get; set; }

		[XmlAttribute]
		public string TimeZoneId { get; set; }

		[XmlAttribute]
		public bool AccessBeepEnabled { get; set; }

		[XmlAttribute]
		public bool LightRingEnabled { get; set; }

		[XmlAttribute]
		public bool ActuatorTracebackEnabled { get; set; }

		[XmlAttribute]
		public string BoltOpenDuration { get; set; }

		[XmlAttribute]
		public bool BoltOptionsSupported { get; set; }

		[XmlAttribute]
		public string BoltRecreationTime { get; set; }

		[XmlAttribute]
		public string WhitelistMode { get; set; }

		[XmlAttribute]
		public string SupportedWhitelistModes { get; set; }

		[XmlAttribute]
		public bool OiFOptionsSupported { get; set; }

		[XmlAttribute]
		public bool MobileAccessNFCSupported { get; set; }

		[XmlAttribute]
		public bool MobileAccessBLESupported { get; set; }

		[XmlAttribute]
		public bool EnergyOptionsSupported { get; set; }

		[XmlAttribute]
		public bool WirelessAvailable { get; set; }

		[XmlAttribute]
		public bool ConnectedToGateway { get; set; }

		[XmlAttribute]
		public string LegicAdvantActivatedTechnologies { get; set; }

		[XmlAttribute]
		public string LegicAdvantTechnologyPriority { get; set; }

		[XmlAttribute]
		public bool DoorCommandsEnabled { get; set; }

		[XmlAttribute]
		public bool DoorLockModeReportingEnabled { get; set; }

		[XmlElement]
		public DormakabaProgrammingMaster ProgrammingMaster { get; set; }

		[XmlElement]
		public DormakabaDoorSensor DoorSensor { get; set; }

		[XmlElement]
		public DormakabaTimePro TimePro { get; set; }

		[XmlElement]
		public DormakabaWhitelist Whitelist { get; set; }

		[XmlAttribute]
		public string JoinState { get; set; }

		[XmlAttribute]
		public string JoinGatewayName { get; set; }

		[XmlAttribute]
		public string GatewayIndex { get; set; }

		[XmlElement]
		public DormakabaGateway Gateway { get; set; }

		[XmlAttribute]
		public bool IsNew { get; set; }

		/// <summary>
		/// The XmlSerializer calls this by naming convention. Each ShouldSerialize method below
		/// passes the property name and the boxed value, so the per-type rules live in one place.
		/// </summary>
		public bool ShouldSerializeModified()
		{
			return ShouldSerializeValue(nameof(Modified), Modified);
		}

		public bool ShouldSerializeAdjustClockEnabled()
		{
			return ShouldSerializeValue(nameof(AdjustClockEnabled), AdjustClockEnabled);
		}

		public bool ShouldSerializeDeviceTypeId()
		{
			return ShouldSerializeValue(nameof(DeviceTypeId), DeviceTypeId);
		}

		public bool ShouldSerializeBatteryLevel()
		{
			return ShouldSerializeValue(nameof(BatteryLevel), BatteryLevel);
		}

		public bool ShouldSerializeBatteryLevelDateTime()
		{
			return ShouldSerializeValue(nameof(BatteryLevelDateTime), BatteryLevelDateTime);
		}

		public bool ShouldSerializeTimeZone()
		{
			return ShouldSerializeValue(nameof(TimeZone), TimeZone);
		}

		public bool ShouldSerializeAccessBeepEnabled()
		{
			return ShouldSerializeValue(nameof(AccessBeepEnabled), AccessBeepEnabled);
		}

		public bool ShouldSerializeLightRingEnabled()
		{
			return ShouldSerializeValue(nameof(LightRingEnabled), LightRingEnabled);
		}

		public bool ShouldSerializeActuatorTracebackEnabled()
		{
			return ShouldSerializeValue(nameof(ActuatorTracebackEnabled), ActuatorTracebackEnabled);
		}

		public bool ShouldSerializeBoltOptionsSupported()
		{
			return ShouldSerializeValue(nameof(BoltOptionsSupported), BoltOptionsSupported);
		}

		public bool ShouldSerializeOiFOptionsSupported()
		{
			return ShouldSerializeValue(nameof(OiFOptionsSupported), OiFOptionsSupported);
		}

		public bool ShouldSerializeMobileAccessNFCSupported()
		{
			return ShouldSerializeValue(nameof(MobileAccessNFCSupported), MobileAccessNFCSupported);
		}

		public bool ShouldSerializeMobileAccessBLESupported()
		{
			return ShouldSerializeValue(nameof(MobileAccessBLESupported), MobileAccessBLESupported);
		}

		public bool ShouldSerializeEnergyOptionsSupported()
		{
			return ShouldSerializeValue(nameof(EnergyOptionsSupported), EnergyOptionsSupported);
		}

		public bool ShouldSerializeWirelessAvailable()
		{
			return ShouldSerializeValue(nameof(WirelessAvailable), WirelessAvailable);
		}

		public bool ShouldSerializeConnectedToGateway()
		{
			return ShouldSerializeValue(nameof(ConnectedToGateway), ConnectedToGateway);
		}

		public bool ShouldSerializeDoorCommandsEnabled()
		{
			return ShouldSerializeValue(nameof(DoorCommandsEnabled), DoorCommandsEnabled);
		}

		public bool ShouldSerializeDoorLockModeReportingEnabled()
		{
			return ShouldSerializeValue(nameof(DoorLockModeReportingEnabled), DoorLockModeReportingEnabled);
		}

		/// <summary>
		/// Returns true when Slim is false, so a full document writes all of these attributes. With
		/// Slim set, the property name picks a rule by type; a name with no rule falls through to
		/// true.
		/// </summary>
		private bool ShouldSerializeValue(string propertyName, object value)
		{
			if (!Slim)
				return true;

			switch (propertyName)
			{
				case nameof(Modified):
				case nameof(BatteryLevelDateTime):
					// Unset dates default to DateTime.MinValue, so such a date is left out of slim
					// output, while any real timestamp is written.
					return value != null && (DateTime)value != DateTime.MinValue;

				case nameof(AdjustClockEnabled):
				case nameof(AccessBeepEnabled):
				case nameof(LightRingEnabled):
				case nameof(ActuatorTracebackEnabled):
				case nameof(BoltOptionsSupported):
				case nameof(OiFOptionsSupported):
				case nameof(MobileAccessNFCSupported):
				case nameof(MobileAccessBLESupported):
				case nameof(EnergyOptionsSupported):
				case nameof(WirelessAvailable):
				case nameof(ConnectedToGateway):
				case nameof(DoorCommandsEnabled):
				case nameof(DoorLockModeReportingEnabled):
					// Only true flags appear in slim output. For example, DoorCommandsEnabled,
					// which the door constructor sets to false, is omitted.
					return value != null && (bool)value;

				case nameof(TimeZone):
				case nameof(BatteryLevel):
				case nameof(DeviceTypeId):
					// A zero integer is omitted. With Slim set, the door constructor's
					// BatteryLevel of 363 is written, while a TimeZone never assigned (0) is not.
					return value != null && (int)value != 0;

				default:
					return true;
			}
		}

		/// <summary>
		/// The card type argument does not affect the result. Every call returns the same
		/// technology string.
		/// </summary>
		private static string GetCardTechnology(DormakabaCardIDType cardType)
		{
			return "MIFARE_DESFIRE_EV1";
		}
	}
}
