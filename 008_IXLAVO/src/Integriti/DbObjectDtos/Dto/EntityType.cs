/*
 * Gives every entity kind a fixed 16-bit code, so each member's value comes from its explicit
 * number and not from where it is declared. General entities sit in 0x00xx, module kinds in 0x01xx
 * and non-module records in 0x02xx.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
	/// <summary>
	/// With ushort as the base type, every value must fit 0 to 0xFFFF. Casting a number that has no
	/// named member gives an unnamed value; it does not throw.
	/// </summary>
	public enum EntityType : ushort
	{
		/// <summary>
		/// Zero is default(EntityType), so a field that is never set reads as None.
		/// </summary>
		None = 0,

		User = 0x0001,
		Input = 0x0002,
		LanModule = 0x0003,
		DoorType = 0x0004,
		MenuGroup = 0x0005,
		ProcessGroup = 0x0006,
		QPairGroup = 0x0007,
		FobTemplate = 0x0008,
		Reader = 0x0009,
		Button = 0x000A,
		GenericEntity = 0x000B,
		TimePeriod = 0x000C,
		LcdMsg = 0x000D,
		Schedule = 0x000E,
		GeneralVariable = 0x000F,
		Area = 0x0010,
		AreaList = 0x0011,
		Door = 0x0012,
		DoorList = 0x0013,
		Floor = 0x0014,
		FloorList = 0x0015,
		LiftCar = 0x0016,
		LiftCarList = 0x0017,
		Aux = 0x0018,
		AuxList = 0x0019,
		Siren = 0x001A,
		NamedAction = 0x001B,
		Interlock = 0x001C,
		Count = 0x001D,
		Preset = 0x001E,
		AreaTimer = 0x001F,
		TelNum = 0x0020,
		TNumList = 0x0021,
		Process = 0x0022,
		File = 0x0023,
		CardFormat = 0x0024,
		GeneralTimer = 0x0025,
		Macro = 0x0026,
		CardTemplate = 0x0027,
		Calibration = 0x0028,
		Compare = 0x0029,
		AirCon = 0x002A,
		EndOfLine = 0x002B,
		Holiday = 0x002C,
		CommsTask = 0x002D,
		DNSName = 0x002E,
		CompoundEntity = 0x0031,       // Entities that are made up of sub-entities.
		LiftGroup = 0x0032,
		LiftType = 0x0033,
		Apartment = 0x0035,
		Location = 0x0036,
		AutomationPrimitive = 0x0037,
		ActionList = 0x0038,
		ForeignEntity = 0x0039,
		Locker = 0x003A,
		LockerBank = 0x003B,
		/// <summary>
		/// These three qualified types are listed with the general entities, but their numbers,
		/// 0x0159 to 0x015B, fall in the 0x01xx range used by modules.
		/// </summary>
		QualifiedDoorType = 0x0159,
		NetworkInterface = 0x015A,
		QualifiedLiftType = 0x015B,

		//	Module entity definitions
		ControlModule = 0x0101,
		/// <summary>
		/// Module codes skip 0x0103 to 0x010B and 0x010D to 0x0110.
		/// </summary>
		LCDTerminal = 0x0102,
		LANPowerSupply = 0x010c,
		GraphicTerminal = 0x0111,
		Expander = 0x0112,
		TwoDoorReader = 0x0113,        // This is a hybrid control/reader module
		FourDoorReader = 0x0114,       // This is a hybrid control/reader module
		RadioExpander = 0x0115,
		VirtualModule = 0x0116,

		//	Non-module Record Entities
		Controller = 0x0201,
		/// <summary>
		/// Code 0x0202 has no member between Controller and UserQualification.
		/// </summary>
		UserQualification = 0x0203,
		LocationList = 0x0204,

		/// <summary>
		/// At 0xff00 this code is far above every other member, so it cannot clash with the grouped
		/// ranges.
		/// </summary>
		UnknownEntity = 0xff00,
	}
}
