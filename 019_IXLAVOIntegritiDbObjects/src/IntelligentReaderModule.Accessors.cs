/*
 * Each of the module's eight lift car slots, two cache times, thirty-nine numbered flags, line
 * ending, numeric setting, two serial ports and crypt mode is read and written through a pair of
 * private methods. Each method is a single expression that forwards to the same-named property of
 * this instance, so no state lives here beyond those properties. The getters and setters are
 * independent of one another, and no call order is required.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using PostSharp.Patterns.Model;
using System.Xml.Serialization;
using Reader = IXLAVO.Integriti.DbObjects.Reader;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A 4 Door Reader module
    /// </summary>
    public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The getter goes through the property rather than a field, so whatever logic the
        /// property's own accessor runs also applies on every read made through this method.
        /// </summary>
        private LiftCar GetLiftCarSlot1() => LiftCarSlot1;

        /// <summary>
        /// The value is passed straight to the property with no null or range check here, so a null
        /// slot is stored or rejected only as the property itself decides. Slots 2 to 8 below
        /// follow the same pattern.
        /// </summary>
        private void SetLiftCarSlot1(LiftCar value) => LiftCarSlot1 = value;

        private LiftCar GetLiftCarSlot2() => LiftCarSlot2;

        private void SetLiftCarSlot2(LiftCar value) => LiftCarSlot2 = value;

        private LiftCar GetLiftCarSlot3() => LiftCarSlot3;

        private void SetLiftCarSlot3(LiftCar value) => LiftCarSlot3 = value;

        private LiftCar GetLiftCarSlot4() => LiftCarSlot4;

        private void SetLiftCarSlot4(LiftCar value) => LiftCarSlot4 = value;

        private LiftCar GetLiftCarSlot5() => LiftCarSlot5;

        private void SetLiftCarSlot5(LiftCar value) => LiftCarSlot5 = value;

        private LiftCar GetLiftCarSlot6() => LiftCarSlot6;

        private void SetLiftCarSlot6(LiftCar value) => LiftCarSlot6 = value;

        private LiftCar GetLiftCarSlot7() => LiftCarSlot7;

        private void SetLiftCarSlot7(LiftCar value) => LiftCarSlot7 = value;

        private LiftCar GetLiftCarSlot8() => LiftCarSlot8;

        private void SetLiftCarSlot8(LiftCar value) => LiftCarSlot8 = value;

        /// <summary>
        /// CacheTime resolves through the Reader alias declared at the top of the file, so both
        /// cache time accessors keep working if another type named CacheTime comes into scope.
        /// </summary>
        private Reader.CacheTime GetCacheTime1() => CacheTime1;

        private void SetCacheTime1(Reader.CacheTime value) => CacheTime1 = value;

        private Reader.CacheTime GetCacheTime2() => CacheTime2;

        private void SetCacheTime2(Reader.CacheTime value) => CacheTime2 = value;

        /// <summary>
        /// The flag accessors from Flag1 to Flag39 are all plain pass-throughs. A flag set to false
        /// through its setter reads back false through its getter, unless the property itself
        /// changes the value.
        /// </summary>
        private bool GetFlag1() => Flag1;

        private void SetFlag1(bool value) => Flag1 = value;

        private bool GetFlag2() => Flag2;

        private void SetFlag2(bool value) => Flag2 = value;

        private bool GetFlag3() => Flag3;

        private void SetFlag3(bool value) => Flag3 = value;

        private bool GetFlag4() => Flag4;

        private void SetFlag4(bool value) => Flag4 = value;

        private bool GetFlag5() => Flag5;

        private void SetFlag5(bool value) => Flag5 = value;

        private bool GetFlag6() => Flag6;

        private void SetFlag6(bool value) => Flag6 = value;

        private bool GetFlag7() => Flag7;

        private void SetFlag7(bool value) => Flag7 = value;

        private bool GetFlag8() => Flag8;

        private void SetFlag8(bool value) => Flag8 = value;

        private bool GetFlag9() => Flag9;

        private void SetFlag9(bool value) => Flag9 = value;

        private bool GetFlag10() => Flag10;

        private void SetFlag10(bool value) => Flag10 = value;

        private bool GetFlag11() => Flag11;

        private void SetFlag11(bool value) => Flag11 = value;

        private bool GetFlag12() => Flag12;

        private void SetFlag12(bool value) => Flag12 = value;

        private bool GetFlag13() => Flag13;

        private void SetFlag13(bool value) => Flag13 = value;

        private bool GetFlag14() => Flag14;

        private void SetFlag14(bool value) => Flag14 = value;

        private bool GetFlag15() => Flag15;

        private void SetFlag15(bool value) => Flag15 = value;

        private bool GetFlag16() => Flag16;

        private void SetFlag16(bool value) => Flag16 = value;

        private bool GetFlag17() => Flag17;

        private void SetFlag17(bool value) => Flag17 = value;

        /// <summary>
        /// The line ending is forwarded as an EndOfLine value without conversion. Any value of that
        /// type, including one not defined as a named member, reaches the property unchanged.
        /// </summary>
        private EndOfLine GetLineEnding() => LineEnding;

        private void SetLineEnding(EndOfLine value) => LineEnding = value;

        /// <summary>
        /// The full long range is passed through in both directions. For example, a value of -1 set
        /// here reads back as -1, because no clamping happens at this level.
        /// </summary>
        private long GetNumericSetting() => NumericSetting;

        private void SetNumericSetting(long value) => NumericSetting = value;

        /// <summary>
        /// The two serial port accessors hand over the Rs232 value as given, with no copy made
        /// here, so changes made to a returned value follow whatever semantics Rs232 has as a type.
        /// </summary>
        private Rs232 GetSerialPort1() => SerialPort1;

        private void SetSerialPort1(Rs232 value) => SerialPort1 = value;

        private Rs232 GetSerialPort2() => SerialPort2;

        private void SetSerialPort2(Rs232 value) => SerialPort2 = value;

        /// <summary>
        /// The flag numbering continues after the serial port accessors. Flag18 and Flag19 behave
        /// exactly like the earlier flags.
        /// </summary>
        private bool GetFlag18() => Flag18;

        private void SetFlag18(bool value) => Flag18 = value;

        private bool GetFlag19() => Flag19;

        private void SetFlag19(bool value) => Flag19 = value;

        /// <summary>
        /// The crypt mode is passed through as an OSDPCryptMode value, and no check against the
        /// serial settings above is made here.
        /// </summary>
        private OSDPCryptMode GetCryptMode() => CryptMode;

        private void SetCryptMode(OSDPCryptMode value) => CryptMode = value;

        private bool GetFlag20() => Flag20;

        private void SetFlag20(bool value) => Flag20 = value;

        private bool GetFlag21() => Flag21;

        private void SetFlag21(bool value) => Flag21 = value;

        private bool GetFlag22() => Flag22;

        private void SetFlag22(bool value) => Flag22 = value;

        private bool GetFlag23() => Flag23;

        private void SetFlag23(bool value) => Flag23 = value;

        private bool GetFlag24() => Flag24;

        private void SetFlag24(bool value) => Flag24 = value;

        private bool GetFlag25() => Flag25;

        private void SetFlag25(bool value) => Flag25 = value;

        private bool GetFlag26() => Flag26;

        private void SetFlag26(bool value) => Flag26 = value;

        private bool GetFlag27() => Flag27;

        private void SetFlag27(bool value) => Flag27 = value;

        private bool GetFlag28() => Flag28;

        private void SetFlag28(bool value) => Flag28 = value;

        private bool GetFlag29() => Flag29;

        private void SetFlag29(bool value) => Flag29 = value;

        private bool GetFlag30() => Flag30;

        private void SetFlag30(bool value) => Flag30 = value;

        private bool GetFlag31() => Flag31;

        private void SetFlag31(bool value) => Flag31 = value;

        private bool GetFlag32() => Flag32;

        private void SetFlag32(bool value) => Flag32 = value;

        private bool GetFlag33() => Flag33;

        private void SetFlag33(bool value) => Flag33 = value;

        private bool GetFlag34() => Flag34;

        private void SetFlag34(bool value) => Flag34 = value;

        private bool GetFlag35() => Flag35;

        private void SetFlag35(bool value) => Flag35 = value;

        private bool GetFlag36() => Flag36;

        private void SetFlag36(bool value) => Flag36 = value;

        private bool GetFlag37() => Flag37;

        private void SetFlag37(bool value) => Flag37 = value;

        private bool GetFlag38() => Flag38;

        private void SetFlag38(bool value) => Flag38 = value;

        private bool GetFlag39() => Flag39;

        /// <summary>
        /// Flag39 closes the set. Its setter, like all the setters in this class, returns nothing
        /// and reports no failure of its own.
        /// </summary>
        private void SetFlag39(bool value) => Flag39 = value;
    }
}
