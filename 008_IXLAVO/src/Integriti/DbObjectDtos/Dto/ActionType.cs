using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
	/// <summary>
	/// Values follow declaration order from None = 0; inserting a member shifts every later code,
	/// so add new ones only at the end.
	/// </summary>
	public enum ActionType
	{
		None,
		Area,
		AreaList,
		Aux,
		AuxList,
		Door,
		DoorList,
		FloorLiftControl,
		FloorLiftListControl,
		FloorListLiftControl,
		FloorListLiftListControl,
		TriggerInput,
		SetUserArea,
		SetAreaUserCount,
		SetInputCounts,
		Siren,
		SetTimer,
		SetVariable,
		AirCon,
		Macro,
		Isolate,
		CommsTask,
		GrantAmnesty,
		AirconSetTemp,
		CallFloor,
		AnalogAux,
		AnalogAuxList,
		ActionList,
		AnalogInput,
		MakeXMITs,
		EnFunction,
		ResetPanel,
		OverrideDoor,
		ControlLocker,
		BatteryTest,
	}


	public enum ActionEdgeType
	{
		/// <summary>
		/// Trigger action on male edge
		/// </summary>
		Assert,

		/// <summary>
		/// Trigger action on female edge
		/// </summary>
		DeAssert
	}

	public enum ActionPredicate
	{
		None,
		TurnOn,
		TurnOff,
		Toggle
	}

	/// <summary>
	/// Explicit int base with implicit values, so Normal is 0 and the rest count up in order.
	/// </summary>
	public enum AreaActionTypes : int
	{
		Normal,
		/// <summary>
		/// Start deferred arming - if in delay mode then do exit delay, pulse output relay and start 26Int timer.
		/// </summary>
		Defer,
		TwentyFourHour,
		CancelExitDelay,
		Arm1stStage,
		Arm2ndStage,
		ArmIfSecure,
		FailArmUnsealed,
		IsolateAndArm
	}

	/// <summary>
	/// Stored as a byte, which leaves room for at most 256 values.
	/// </summary>
	public enum DoorActionGenre : byte
	{
		/// <summary>
		/// Subject to policy checks
		/// </summary>
		Normal,

		/// <summary>
		/// Marks door as overridden. Action subject to policy checks
		/// </summary>
		Override,

		/// <summary>
		/// Unmarks door as overridden. Action subject to policy checks
		/// </summary>
		Resume,

		/// <summary>
		/// Not subject to policy checks
		/// </summary>
		ForceEvenIfOverridden,
	}

	public enum LiftFloorStates
	{
		Unknown,
		Secured,
		Desecured,
	}
}
