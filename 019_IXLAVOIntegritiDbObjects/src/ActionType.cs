/*
 * Numbers each kind of action from None at 0 up to FloorLiftRestore at 39 and gives each of those
 * an IRDescription text. It then lays a second set of names over the same numbers. Every name
 * after FloorLiftRestore is an alias: it takes the value of the member it is set to and adds no
 * new number, so the defined range stays 0 to 39.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// The TypeConverter attribute names EnumDescriptionTypeConverter, so
	/// TypeDescriptor.GetConverter hands back that class instead of the default enum converter for
	/// this type.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ActionType
	{
		[IRDescriptionAttribute("(None)")]
		None = 0,
		[IRDescriptionAttribute("Control Area")]
		Area = 1,
		[IRDescriptionAttribute("Control Area List")]
		AreaList = 2,
		[IRDescriptionAttribute("Control Aux")]
		Aux = 3,
		[IRDescriptionAttribute("Control Aux List")]
		AuxList = 4,
		[IRDescriptionAttribute("Control Door")]
		Door = 5,
		[IRDescriptionAttribute("Control Door List")]
		DoorList = 6,

		/// <summary>
		/// The four lift values 7 to 10 pair one floor or a floor list with one car or a car list.
		/// FloorLiftRestore at 39 is the restore form.
		/// </summary>
		[IRDescriptionAttribute("Secure/Unsecure a floor on a lift car")]
		FloorLiftControl = 7,
		[IRDescriptionAttribute("Secure/Unsecure a floor on a lift car list")]
		FloorLiftListControl = 8,
		[IRDescriptionAttribute("Secure/Unsecure a floor list on a lift car")]
		FloorListLiftControl = 9,
		[IRDescriptionAttribute("Secure/Unsecure a floor list on a lift car list")]
		FloorListLiftListControl = 10,

		[IRDescriptionAttribute("Trigger Input")]
		TriggerInput = 11,
		[IRDescriptionAttribute("Set Area User is in")]
		SetUserArea = 12,
		[IRDescriptionAttribute("Set Area User Count")]
		SetAreaUserCount = 13,
		[IRDescriptionAttribute("Set Input Counters")]
		SetInputCounts = 14,
		[IRDescriptionAttribute("Control Siren")]
		Siren = 15,
		[IRDescriptionAttribute("Set Timer Variable")]
		SetTimer = 16,
		[IRDescriptionAttribute("Set Variable")]
		SetVariable = 17,
		[IRDescriptionAttribute("Control Air-conditioning")]
		AirCon = 18,
		[IRDescriptionAttribute("Macro Control")]
		Macro = 19,
		[IRDescriptionAttribute("Isolate")]
		Isolate = 20,
		[IRDescriptionAttribute("Comms Task Control")]
		CommsTask = 21,
		[IRDescriptionAttribute("Grant Amnesty")]
		GrantAmnesty = 22,
		[IRDescriptionAttribute("Set Air-conditioner Temperature")]
		AirconSetTemp = 23,

		[IRDescriptionAttribute("Call Floor")]
		CallFloor = 24,
		[IRDescriptionAttribute("Set Analog Auxiliary")]
		AnalogAux = 25,
		[IRDescriptionAttribute("Set Analog Auxiliary List")]
		AnalogAuxList = 26,
		[IRDescriptionAttribute("Execute Action List")]
		ActionList = 27,
		[IRDescriptionAttribute("Set Analog Input")]
		AnalogInput = 28,
		[IRDescriptionAttribute("Make XMIT for Area")]
		MakeXMITs = 29,
		[IRDescriptionAttribute("EN Function")]
		EnFunction = 30,
		[IRDescriptionAttribute("Reset Panel")]
		ResetPanel = 31,
		[IRDescriptionAttribute("Override Door Locked")]
		OverrideDoor = 32,
		[IRDescriptionAttribute("Control Locker")]
		ControlLocker = 33,
		[IRDescriptionAttribute("Battery Test")]
		BatteryTest = 34,
		[IRDescriptionAttribute("DOTL Warn Tone")]
		DOTLWarnTone = 35,
		[IRDescriptionAttribute("Location Buzzer Action")]
		LocationBuzzAction = 36,
		[IRDescriptionAttribute("OSDP Reader LED Action")]
		OSDPReaderLEDAction = 37,
		[IRDescriptionAttribute("OSDP Reader Text Action")]
		OSDPReaderTextAction = 38,
		[IRDescriptionAttribute("Restore a floor on a lift car")]
		FloorLiftRestore = 39,
		// Names the client's action image list uses (one entry per value 1..39; the NotUsed_N
		// names carry their number; LatchAuxList, SetAlert and SetAirconList by elimination).
		SetArea = Area, SetAreaList = AreaList, SetAux = Aux, SetAuxList = AuxList, SetDoor = Door,
		/// <summary>
		/// Several names share one value here. As a result, Enum.GetValues yields those numbers
		/// more than once, ToString or GetName on such a value may return either name, and a
		/// dictionary keyed by value built from GetValues meets duplicate keys. Compare values, not
		/// names.
		/// </summary>
		SetDoorList = DoorList, SetInput = TriggerInput, SetGeneralVariable = SetVariable, SetGeneralTimer = SetTimer,
		SetLift = FloorLiftControl, LockLift = FloorLiftListControl, SetLiftList = FloorListLiftControl,
		RunLift = FloorListLiftListControl, ActivateLiftCarLight = CallFloor, PulseAux = AnalogAux,
		/// <summary>
		/// Aliases follow their targets, not the order of this list: LatchAuxList is 27 through
		/// ActionList, and NotUsed_28 is 28 through AnalogInput. Renumbering a base member
		/// therefore moves every alias set to it as well.
		/// </summary>
		PulseAuxList = AnalogAuxList, LatchAuxList = ActionList, NotUsed_28 = AnalogInput, SetUser = SetUserArea,
		SetUserList = SetAreaUserCount, NotUsed_14 = SetInputCounts, NotUsed_15 = Siren, SetAircon = AirCon,
		SetAirconList = AirconSetTemp, SetMacro = Macro, NotUsed_20 = Isolate, NotUsed_21 = CommsTask,
		NotUsed_22 = GrantAmnesty, SetAlert = MakeXMITs, NotUsed_30 = EnFunction, SetController = ResetPanel,
		SetDoorLock = OverrideDoor, SetLocker = ControlLocker, NotUsed_34 = BatteryTest, NotUsed_35 = DOTLWarnTone,
		SetLocation = LocationBuzzAction, NotUsed_37 = OSDPReaderLEDAction, NotUsed_38 = OSDPReaderTextAction,
		SetFloor = FloorLiftRestore,

		// Input and output actions (the operator-command override check)
		InputOutput = TriggerInput
	}
}
