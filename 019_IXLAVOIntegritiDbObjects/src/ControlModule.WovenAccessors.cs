/*
 * Holds private get and set pairs for the stored fields of ControlModule. Each getter returns one
 * instance field unchanged, and each setter overwrites that same field with its argument. There is
 * no validation, conversion, locking or notification in any of them. The fields fall into groups:
 * bool flags, ushort, byte and int settings, strings, DNSName values, one Input, one
 * OSDPCryptMode, sixteen Reader slots, eight Door slots each paired with a DoorHardwareOptions
 * slot, and eight LiftCar slots. The pairs share no state beyond their own field, so they can be
 * called in any order.
 */
using System.Xml.Serialization;

using IXLAVO.Util.Translation;
using static IXLAVO.Util.Extensions;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.DbObjects.Doors;

using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IXLAVO.Integriti.DbObjects.IDoorAccessModule, IXLAVO.Integriti.DbObjects.IDynamicPropertyVisibility
    {
        /// <summary>
        /// Returns the stored flagAbe as it is. The other accessors in this group follow the same
        /// pattern: a getter gives back exactly what its setter last wrote.
        /// </summary>
        private bool GetFlagAbe()
        {
            return this.flagAbe;
        }

        /// <summary>
        /// Overwrites flagAbe unconditionally. Writing the value it already holds changes nothing,
        /// and no other field is touched.
        /// </summary>
        private void SetFlagAbe(bool value)
        {
            this.flagAbe = value;
        }

        /// <summary>
        /// Reads flagAbf directly, with no lookup or computation.
        /// </summary>
        private bool GetFlagAbf()
        {
            return this.flagAbf;
        }

        /// <summary>
        /// Stores the flag as given. flagAbe, flagAbf and flagAbg are separate fields, so setting
        /// one never clears or changes another.
        /// </summary>
        private void SetFlagAbf(bool value)
        {
            this.flagAbf = value;
        }

        /// <summary>
        /// Returns flagAbg exactly as last written.
        /// </summary>
        private bool GetFlagAbg()
        {
            return this.flagAbg;
        }

        /// <summary>
        /// Replaces flagAbg with no check against the neighbouring flags.
        /// </summary>
        private void SetFlagAbg(bool value)
        {
            this.flagAbg = value;
        }

        /// <summary>
        /// Returns the stored ushort, which always lies between 0 and 65535 because of its type.
        /// </summary>
        private ushort GetUshortSettingTwo()
        {
            return this.ushortSettingTwo;
        }

        /// <summary>
        /// Accepts any ushort. A caller that narrows an int with an unchecked cast gets a wrapped
        /// value: 70000 becomes 70000 − 65536 = 4464, and that result is stored without complaint.
        /// </summary>
        private void SetUshortSettingTwo(ushort value)
        {
            this.ushortSettingTwo = value;
        }

        /// <summary>
        /// Returns the stored byte, which is always between 0 and 255.
        /// </summary>
        private byte GetByteSettingNine()
        {
            return this.byteSettingNine;
        }

        /// <summary>
        /// Stores the byte as given. An unchecked cast from int wraps first, so 300 arrives here as
        /// 300 − 256 = 44.
        /// </summary>
        private void SetByteSettingNine(byte value)
        {
            this.byteSettingNine = value;
        }

        /// <summary>
        /// Hands back the stored string reference itself. Since strings are immutable, callers
        /// cannot alter the field through the returned value.
        /// </summary>
        private string GetStringSettingOne()
        {
            return this.stringSettingOne;
        }

        /// <summary>
        /// Stores the reference as passed. Null and empty strings are both kept as they are;
        /// nothing here trims the text or turns it into another value.
        /// </summary>
        private void SetStringSettingOne(string value)
        {
            this.stringSettingOne = value;
        }

        /// <summary>
        /// Returns ushortSettingThree with no conversion.
        /// </summary>
        private ushort GetUshortSettingThree()
        {
            return this.ushortSettingThree;
        }

        /// <summary>
        /// Overwrites ushortSettingThree with any value from 0 to 65535.
        /// </summary>
        private void SetUshortSettingThree(ushort value)
        {
            this.ushortSettingThree = value;
        }

        /// <summary>
        /// Returns whatever DNSName was last stored, including null if that is what was written.
        /// </summary>
        private DNSName GetDnsNameOne()
        {
            return this.dnsNameOne;
        }

        /// <summary>
        /// Stores the DNSName argument directly. There is no comparison with the other DNSName
        /// fields, so two of them can hold equal values.
        /// </summary>
        private void SetDnsNameOne(DNSName value)
        {
            this.dnsNameOne = value;
        }

        /// <summary>
        /// Returns stringSettingTwo as stored.
        /// </summary>
        private string GetStringSettingTwo()
        {
            return this.stringSettingTwo;
        }

        /// <summary>
        /// Replaces stringSettingTwo. Null is accepted as-is.
        /// </summary>
        private void SetStringSettingTwo(string value)
        {
            this.stringSettingTwo = value;
        }

        /// <summary>
        /// Returns ushortSettingFour unchanged.
        /// </summary>
        private ushort GetUshortSettingFour()
        {
            return this.ushortSettingFour;
        }

        /// <summary>
        /// Writes ushortSettingFour. No range is enforced beyond what the ushort type allows.
        /// </summary>
        private void SetUshortSettingFour(ushort value)
        {
            this.ushortSettingFour = value;
        }

        /// <summary>
        /// Returns dnsNameTwo as last assigned.
        /// </summary>
        private DNSName GetDnsNameTwo()
        {
            return this.dnsNameTwo;
        }

        /// <summary>
        /// Assigns dnsNameTwo without touching dnsNameOne, dnsNameThree or dnsNameFour.
        /// </summary>
        private void SetDnsNameTwo(DNSName value)
        {
            this.dnsNameTwo = value;
        }

        /// <summary>
        /// Returns stringSettingThree.
        /// </summary>
        private string GetStringSettingThree()
        {
            return this.stringSettingThree;
        }

        /// <summary>
        /// Overwrites stringSettingThree, accepting null or empty text.
        /// </summary>
        private void SetStringSettingThree(string value)
        {
            this.stringSettingThree = value;
        }

        /// <summary>
        /// Returns ushortSettingFive.
        /// </summary>
        private ushort GetUshortSettingFive()
        {
            return this.ushortSettingFive;
        }

        /// <summary>
        /// Stores ushortSettingFive. A value of 0 is kept like any other, because nothing here
        /// treats 0 as a special case.
        /// </summary>
        private void SetUshortSettingFive(ushort value)
        {
            this.ushortSettingFive = value;
        }

        /// <summary>
        /// Returns dnsNameThree.
        /// </summary>
        private DNSName GetDnsNameThree()
        {
            return this.dnsNameThree;
        }

        /// <summary>
        /// Replaces dnsNameThree with the argument.
        /// </summary>
        private void SetDnsNameThree(DNSName value)
        {
            this.dnsNameThree = value;
        }

        /// <summary>
        /// Returns stringSettingFour.
        /// </summary>
        private string GetStringSettingFour()
        {
            return this.stringSettingFour;
        }

        /// <summary>
        /// Writes stringSettingFour with no length or format check.
        /// </summary>
        private void SetStringSettingFour(string value)
        {
            this.stringSettingFour = value;
        }

        /// <summary>
        /// Returns ushortSettingSix.
        /// </summary>
        private ushort GetUshortSettingSix()
        {
            return this.ushortSettingSix;
        }

        /// <summary>
        /// Overwrites ushortSettingSix.
        /// </summary>
        private void SetUshortSettingSix(ushort value)
        {
            this.ushortSettingSix = value;
        }

        /// <summary>
        /// Returns dnsNameFour.
        /// </summary>
        private DNSName GetDnsNameFour()
        {
            return this.dnsNameFour;
        }

        /// <summary>
        /// Stores dnsNameFour, the last of the four DNSName fields handled here.
        /// </summary>
        private void SetDnsNameFour(DNSName value)
        {
            this.dnsNameFour = value;
        }

        /// <summary>
        /// Returns stringSettingFive.
        /// </summary>
        private string GetStringSettingFive()
        {
            return this.stringSettingFive;
        }

        /// <summary>
        /// Replaces stringSettingFive, passing the reference straight through.
        /// </summary>
        private void SetStringSettingFive(string value)
        {
            this.stringSettingFive = value;
        }

        /// <summary>
        /// Returns flagAbw unchanged.
        /// </summary>
        private bool GetFlagAbw()
        {
            return this.flagAbw;
        }

        /// <summary>
        /// Writes flagAbw independently of flagAbx and flagAby.
        /// </summary>
        private void SetFlagAbw(bool value)
        {
            this.flagAbw = value;
        }

        /// <summary>
        /// Returns flagAbx.
        /// </summary>
        private bool GetFlagAbx()
        {
            return this.flagAbx;
        }

        /// <summary>
        /// Stores flagAbx.
        /// </summary>
        private void SetFlagAbx(bool value)
        {
            this.flagAbx = value;
        }

        /// <summary>
        /// Returns flagAby.
        /// </summary>
        private bool GetFlagAby()
        {
            return this.flagAby;
        }

        /// <summary>
        /// Overwrites flagAby.
        /// </summary>
        private void SetFlagAby(bool value)
        {
            this.flagAby = value;
        }

        /// <summary>
        /// Returns the stored Input, which may be null if null was assigned.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Input GetInputSettingTwo()
        {
            return this.inputSettingTwo;
        }

        /// <summary>
        /// Stores the Input argument as given. Nothing checks whether the same Input is already
        /// held somewhere else on this module.
        /// </summary>
        private void SetInputSettingTwo(IXLAVO.Integriti.DbObjects.Input value)
        {
            this.inputSettingTwo = value;
        }

        /// <summary>
        /// Returns flagAca.
        /// </summary>
        private bool GetFlagAca()
        {
            return this.flagAca;
        }

        /// <summary>
        /// Writes flagAca.
        /// </summary>
        private void SetFlagAca(bool value)
        {
            this.flagAca = value;
        }

        /// <summary>
        /// Returns flagAcb.
        /// </summary>
        private bool GetFlagAcb()
        {
            return this.flagAcb;
        }

        /// <summary>
        /// Overwrites flagAcb.
        /// </summary>
        private void SetFlagAcb(bool value)
        {
            this.flagAcb = value;
        }

        /// <summary>
        /// Returns the stored OSDPCryptMode exactly as it was written.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.OSDPCryptMode GetOsdpCryptMode()
        {
            return this.osdpCryptMode;
        }

        /// <summary>
        /// Stores the OSDPCryptMode argument with no check that it matches any other setting on
        /// this module.
        /// </summary>
        private void SetOsdpCryptMode(IXLAVO.Integriti.DbObjects.OSDPCryptMode value)
        {
            this.osdpCryptMode = value;
        }

        /// <summary>
        /// Returns flagAcd.
        /// </summary>
        private bool GetFlagAcd()
        {
            return this.flagAcd;
        }

        /// <summary>
        /// Writes flagAcd.
        /// </summary>
        private void SetFlagAcd(bool value)
        {
            this.flagAcd = value;
        }

        /// <summary>
        /// Returns stringSettingSix.
        /// </summary>
        private string GetStringSettingSix()
        {
            return this.stringSettingSix;
        }

        /// <summary>
        /// Replaces stringSettingSix, keeping null or empty text unchanged.
        /// </summary>
        private void SetStringSettingSix(string value)
        {
            this.stringSettingSix = value;
        }

        /// <summary>
        /// Returns flagAcf.
        /// </summary>
        private bool GetFlagAcf()
        {
            return this.flagAcf;
        }

        /// <summary>
        /// Writes flagAcf.
        /// </summary>
        private void SetFlagAcf(bool value)
        {
            this.flagAcf = value;
        }

        /// <summary>
        /// Returns flagAcg.
        /// </summary>
        private bool GetFlagAcg()
        {
            return this.flagAcg;
        }

        /// <summary>
        /// Overwrites flagAcg.
        /// </summary>
        private void SetFlagAcg(bool value)
        {
            this.flagAcg = value;
        }

        /// <summary>
        /// Returns stringSettingSeven.
        /// </summary>
        private string GetStringSettingSeven()
        {
            return this.stringSettingSeven;
        }

        /// <summary>
        /// Stores stringSettingSeven as passed.
        /// </summary>
        private void SetStringSettingSeven(string value)
        {
            this.stringSettingSeven = value;
        }

        /// <summary>
        /// Returns stringSettingEight.
        /// </summary>
        private string GetStringSettingEight()
        {
            return this.stringSettingEight;
        }

        /// <summary>
        /// Replaces stringSettingEight.
        /// </summary>
        private void SetStringSettingEight(string value)
        {
            this.stringSettingEight = value;
        }

        /// <summary>
        /// Returns the stored int, which can be negative.
        /// </summary>
        private int GetIntSetting()
        {
            return this.intSetting;
        }

        /// <summary>
        /// Accepts the full int range, from −2147483648 to 2147483647, with no clamping.
        /// </summary>
        private void SetIntSetting(int value)
        {
            this.intSetting = value;
        }

        /// <summary>
        /// Returns stringSettingNine.
        /// </summary>
        private string GetStringSettingNine()
        {
            return this.stringSettingNine;
        }

        /// <summary>
        /// Writes stringSettingNine.
        /// </summary>
        private void SetStringSettingNine(string value)
        {
            this.stringSettingNine = value;
        }

        /// <summary>
        /// Returns ushortSettingSeven.
        /// </summary>
        private ushort GetUshortSettingSeven()
        {
            return this.ushortSettingSeven;
        }

        /// <summary>
        /// Overwrites ushortSettingSeven.
        /// </summary>
        private void SetUshortSettingSeven(ushort value)
        {
            this.ushortSettingSeven = value;
        }

        /// <summary>
        /// Returns ushortSettingEight.
        /// </summary>
        private ushort GetUshortSettingEight()
        {
            return this.ushortSettingEight;
        }

        /// <summary>
        /// Stores ushortSettingEight.
        /// </summary>
        private void SetUshortSettingEight(ushort value)
        {
            this.ushortSettingEight = value;
        }

        /// <summary>
        /// Returns ushortSettingNine.
        /// </summary>
        private ushort GetUshortSettingNine()
        {
            return this.ushortSettingNine;
        }

        /// <summary>
        /// Writes ushortSettingNine. The ushort fields are independent, so setting this one leaves
        /// the other ushort settings as they were.
        /// </summary>
        private void SetUshortSettingNine(ushort value)
        {
            this.ushortSettingNine = value;
        }

        /// <summary>
        /// Returns flagAco.
        /// </summary>
        private bool GetFlagAco()
        {
            return this.flagAco;
        }

        /// <summary>
        /// Writes flagAco.
        /// </summary>
        private void SetFlagAco(bool value)
        {
            this.flagAco = value;
        }

        /// <summary>
        /// Returns flagAcp.
        /// </summary>
        private bool GetFlagAcp()
        {
            return this.flagAcp;
        }

        /// <summary>
        /// Overwrites flagAcp.
        /// </summary>
        private void SetFlagAcp(bool value)
        {
            this.flagAcp = value;
        }

        /// <summary>
        /// Returns flagAcq.
        /// </summary>
        private bool GetFlagAcq()
        {
            return this.flagAcq;
        }

        /// <summary>
        /// Stores flagAcq.
        /// </summary>
        private void SetFlagAcq(bool value)
        {
            this.flagAcq = value;
        }

        /// <summary>
        /// Returns flagAcr.
        /// </summary>
        private bool GetFlagAcr()
        {
            return this.flagAcr;
        }

        /// <summary>
        /// Writes flagAcr, the last flag before the Reader slots.
        /// </summary>
        private void SetFlagAcr(bool value)
        {
            this.flagAcr = value;
        }

        /// <summary>
        /// Returns the Reader in the first of sixteen separate slots. These are individual fields
        /// rather than an array, so code that works by slot number has to pick the matching named
        /// accessor for each one.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingOne()
        {
            return this.readerBackingOne;
        }

        /// <summary>
        /// Stores a Reader in slot one. There is no duplicate check, so the same Reader can sit in
        /// several slots at once, and assigning null leaves the slot empty.
        /// </summary>
        private void SetReaderBackingOne(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingOne = value;
        }

        /// <summary>
        /// Returns readerBackingTwo.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingTwo()
        {
            return this.readerBackingTwo;
        }

        /// <summary>
        /// Writes readerBackingTwo without affecting any other slot.
        /// </summary>
        private void SetReaderBackingTwo(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingTwo = value;
        }

        /// <summary>
        /// Returns readerBackingThree.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingThree()
        {
            return this.readerBackingThree;
        }

        /// <summary>
        /// Overwrites readerBackingThree.
        /// </summary>
        private void SetReaderBackingThree(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingThree = value;
        }

        /// <summary>
        /// Returns readerBackingFour.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingFour()
        {
            return this.readerBackingFour;
        }

        /// <summary>
        /// Stores readerBackingFour.
        /// </summary>
        private void SetReaderBackingFour(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingFour = value;
        }

        /// <summary>
        /// Returns readerBackingFive.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingFive()
        {
            return this.readerBackingFive;
        }

        /// <summary>
        /// Writes readerBackingFive.
        /// </summary>
        private void SetReaderBackingFive(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingFive = value;
        }

        /// <summary>
        /// Returns readerBackingSix.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingSix()
        {
            return this.readerBackingSix;
        }

        /// <summary>
        /// Overwrites readerBackingSix.
        /// </summary>
        private void SetReaderBackingSix(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingSix = value;
        }

        /// <summary>
        /// Returns readerBackingSeven.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingSeven()
        {
            return this.readerBackingSeven;
        }

        /// <summary>
        /// Stores readerBackingSeven.
        /// </summary>
        private void SetReaderBackingSeven(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingSeven = value;
        }

        /// <summary>
        /// Returns readerBackingEight.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingEight()
        {
            return this.readerBackingEight;
        }

        /// <summary>
        /// Writes readerBackingEight.
        /// </summary>
        private void SetReaderBackingEight(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingEight = value;
        }

        /// <summary>
        /// Returns readerBackingNine.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingNine()
        {
            return this.readerBackingNine;
        }

        /// <summary>
        /// Overwrites readerBackingNine.
        /// </summary>
        private void SetReaderBackingNine(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingNine = value;
        }

        /// <summary>
        /// Returns readerBackingTen.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingTen()
        {
            return this.readerBackingTen;
        }

        /// <summary>
        /// Stores readerBackingTen.
        /// </summary>
        private void SetReaderBackingTen(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingTen = value;
        }

        /// <summary>
        /// Returns readerBackingEleven.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingEleven()
        {
            return this.readerBackingEleven;
        }

        /// <summary>
        /// Writes readerBackingEleven.
        /// </summary>
        private void SetReaderBackingEleven(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingEleven = value;
        }

        /// <summary>
        /// Returns readerBackingTwelve.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingTwelve()
        {
            return this.readerBackingTwelve;
        }

        /// <summary>
        /// Overwrites readerBackingTwelve.
        /// </summary>
        private void SetReaderBackingTwelve(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingTwelve = value;
        }

        /// <summary>
        /// Returns readerBackingThirteen.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingThirteen()
        {
            return this.readerBackingThirteen;
        }

        /// <summary>
        /// Stores readerBackingThirteen.
        /// </summary>
        private void SetReaderBackingThirteen(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingThirteen = value;
        }

        /// <summary>
        /// Returns readerBackingFourteen.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingFourteen()
        {
            return this.readerBackingFourteen;
        }

        /// <summary>
        /// Writes readerBackingFourteen.
        /// </summary>
        private void SetReaderBackingFourteen(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingFourteen = value;
        }

        /// <summary>
        /// Returns readerBackingFifteen.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingFifteen()
        {
            return this.readerBackingFifteen;
        }

        /// <summary>
        /// Overwrites readerBackingFifteen.
        /// </summary>
        private void SetReaderBackingFifteen(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingFifteen = value;
        }

        /// <summary>
        /// Returns readerBackingSixteen, the last of the sixteen Reader slots.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reader GetReaderBackingSixteen()
        {
            return this.readerBackingSixteen;
        }

        /// <summary>
        /// Stores readerBackingSixteen.
        /// </summary>
        private void SetReaderBackingSixteen(IXLAVO.Integriti.DbObjects.Reader value)
        {
            this.readerBackingSixteen = value;
        }

        /// <summary>
        /// Returns the first of eight Door slots. Each Door slot has a DoorHardwareOptions slot
        /// with the same number, held in its own field.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.Door GetDoorOne()
        {
            return this.doorOne;
        }

        /// <summary>
        /// Replaces doorOne but leaves doorOneHardwareOptions alone. When the door is swapped, its
        /// options must be updated separately if they should follow.
        /// </summary>
        private void SetDoorOne(IXLAVO.Integriti.DbObjects.Doors.Door value)
        {
            this.doorOne = value;
        }

        /// <summary>
        /// Returns the hardware options paired by name with doorOne.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions GetDoorOneHardwareOptions()
        {
            return this.doorOneHardwareOptions;
        }

        /// <summary>
        /// Stores doorOneHardwareOptions with no check that doorOne is set.
        /// </summary>
        private void SetDoorOneHardwareOptions(IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions value)
        {
            this.doorOneHardwareOptions = value;
        }

        /// <summary>
        /// Returns doorTwo.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.Door GetDoorTwo()
        {
            return this.doorTwo;
        }

        /// <summary>
        /// Overwrites doorTwo independently of its options.
        /// </summary>
        private void SetDoorTwo(IXLAVO.Integriti.DbObjects.Doors.Door value)
        {
            this.doorTwo = value;
        }

        /// <summary>
        /// Returns doorTwoHardwareOptions.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions GetDoorTwoHardwareOptions()
        {
            return this.doorTwoHardwareOptions;
        }

        /// <summary>
        /// Stores doorTwoHardwareOptions.
        /// </summary>
        private void SetDoorTwoHardwareOptions(IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions value)
        {
            this.doorTwoHardwareOptions = value;
        }

        /// <summary>
        /// Returns doorThree.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.Door GetDoorThree()
        {
            return this.doorThree;
        }

        /// <summary>
        /// Writes doorThree. Nothing prevents the same Door being assigned to more than one slot.
        /// </summary>
        private void SetDoorThree(IXLAVO.Integriti.DbObjects.Doors.Door value)
        {
            this.doorThree = value;
        }

        /// <summary>
        /// Returns doorThreeHardwareOptions.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions GetDoorThreeHardwareOptions()
        {
            return this.doorThreeHardwareOptions;
        }

        /// <summary>
        /// Overwrites doorThreeHardwareOptions.
        /// </summary>
        private void SetDoorThreeHardwareOptions(IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions value)
        {
            this.doorThreeHardwareOptions = value;
        }

        /// <summary>
        /// Returns doorFour.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.Door GetDoorFour()
        {
            return this.doorFour;
        }

        /// <summary>
        /// Stores doorFour.
        /// </summary>
        private void SetDoorFour(IXLAVO.Integriti.DbObjects.Doors.Door value)
        {
            this.doorFour = value;
        }

        /// <summary>
        /// Returns doorFourHardwareOptions.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions GetDoorFourHardwareOptions()
        {
            return this.doorFourHardwareOptions;
        }

        /// <summary>
        /// Writes doorFourHardwareOptions.
        /// </summary>
        private void SetDoorFourHardwareOptions(IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions value)
        {
            this.doorFourHardwareOptions = value;
        }

        /// <summary>
        /// Returns doorFive.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.Door GetDoorFive()
        {
            return this.doorFive;
        }

        /// <summary>
        /// Overwrites doorFive.
        /// </summary>
        private void SetDoorFive(IXLAVO.Integriti.DbObjects.Doors.Door value)
        {
            this.doorFive = value;
        }

        /// <summary>
        /// Returns doorFiveHardwareOptions.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions GetDoorFiveHardwareOptions()
        {
            return this.doorFiveHardwareOptions;
        }

        /// <summary>
        /// Stores doorFiveHardwareOptions.
        /// </summary>
        private void SetDoorFiveHardwareOptions(IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions value)
        {
            this.doorFiveHardwareOptions = value;
        }

        /// <summary>
        /// Returns doorSix.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.Door GetDoorSix()
        {
            return this.doorSix;
        }

        /// <summary>
        /// Writes doorSix.
        /// </summary>
        private void SetDoorSix(IXLAVO.Integriti.DbObjects.Doors.Door value)
        {
            this.doorSix = value;
        }

        /// <summary>
        /// Returns doorSixHardwareOptions.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions GetDoorSixHardwareOptions()
        {
            return this.doorSixHardwareOptions;
        }

        /// <summary>
        /// Overwrites doorSixHardwareOptions.
        /// </summary>
        private void SetDoorSixHardwareOptions(IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions value)
        {
            this.doorSixHardwareOptions = value;
        }

        /// <summary>
        /// Returns doorSeven.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.Door GetDoorSeven()
        {
            return this.doorSeven;
        }

        /// <summary>
        /// Stores doorSeven.
        /// </summary>
        private void SetDoorSeven(IXLAVO.Integriti.DbObjects.Doors.Door value)
        {
            this.doorSeven = value;
        }

        /// <summary>
        /// Returns doorSevenHardwareOptions.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions GetDoorSevenHardwareOptions()
        {
            return this.doorSevenHardwareOptions;
        }

        /// <summary>
        /// Writes doorSevenHardwareOptions.
        /// </summary>
        private void SetDoorSevenHardwareOptions(IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions value)
        {
            this.doorSevenHardwareOptions = value;
        }

        /// <summary>
        /// Returns doorEight, the last Door slot.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.Door GetDoorEight()
        {
            return this.doorEight;
        }

        /// <summary>
        /// Overwrites doorEight.
        /// </summary>
        private void SetDoorEight(IXLAVO.Integriti.DbObjects.Doors.Door value)
        {
            this.doorEight = value;
        }

        /// <summary>
        /// Returns doorEightHardwareOptions.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions GetDoorEightHardwareOptions()
        {
            return this.doorEightHardwareOptions;
        }

        /// <summary>
        /// Stores doorEightHardwareOptions, completing the eighth door-and-options pair.
        /// </summary>
        private void SetDoorEightHardwareOptions(IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions value)
        {
            this.doorEightHardwareOptions = value;
        }

        /// <summary>
        /// Returns the first of eight LiftCar slots, which are kept in fields separate from the
        /// Door slots.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.LiftCar GetLiftCarOne()
        {
            return this.liftCarOne;
        }

        /// <summary>
        /// Stores liftCarOne with no check against what doorOne holds.
        /// </summary>
        private void SetLiftCarOne(IXLAVO.Integriti.DbObjects.Doors.LiftCar value)
        {
            this.liftCarOne = value;
        }

        /// <summary>
        /// Returns liftCarTwo.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.LiftCar GetLiftCarTwo()
        {
            return this.liftCarTwo;
        }

        /// <summary>
        /// Writes liftCarTwo.
        /// </summary>
        private void SetLiftCarTwo(IXLAVO.Integriti.DbObjects.Doors.LiftCar value)
        {
            this.liftCarTwo = value;
        }

        /// <summary>
        /// Returns liftCarThree.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.LiftCar GetLiftCarThree()
        {
            return this.liftCarThree;
        }

        /// <summary>
        /// Overwrites liftCarThree.
        /// </summary>
        private void SetLiftCarThree(IXLAVO.Integriti.DbObjects.Doors.LiftCar value)
        {
            this.liftCarThree = value;
        }

        /// <summary>
        /// Returns liftCarFour.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.LiftCar GetLiftCarFour()
        {
            return this.liftCarFour;
        }

        /// <summary>
        /// Stores liftCarFour.
        /// </summary>
        private void SetLiftCarFour(IXLAVO.Integriti.DbObjects.Doors.LiftCar value)
        {
            this.liftCarFour = value;
        }

        /// <summary>
        /// Returns liftCarFive.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.LiftCar GetLiftCarFive()
        {
            return this.liftCarFive;
        }

        /// <summary>
        /// Writes liftCarFive.
        /// </summary>
        private void SetLiftCarFive(IXLAVO.Integriti.DbObjects.Doors.LiftCar value)
        {
            this.liftCarFive = value;
        }

        /// <summary>
        /// Returns liftCarSix.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.LiftCar GetLiftCarSix()
        {
            return this.liftCarSix;
        }

        /// <summary>
        /// Overwrites liftCarSix.
        /// </summary>
        private void SetLiftCarSix(IXLAVO.Integriti.DbObjects.Doors.LiftCar value)
        {
            this.liftCarSix = value;
        }

        /// <summary>
        /// Returns liftCarSeven.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.LiftCar GetLiftCarSeven()
        {
            return this.liftCarSeven;
        }

        /// <summary>
        /// Stores liftCarSeven.
        /// </summary>
        private void SetLiftCarSeven(IXLAVO.Integriti.DbObjects.Doors.LiftCar value)
        {
            this.liftCarSeven = value;
        }

        /// <summary>
        /// Returns liftCarEight, the last LiftCar slot.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Doors.LiftCar GetLiftCarEight()
        {
            return this.liftCarEight;
        }

        /// <summary>
        /// Writes liftCarEight.
        /// </summary>
        private void SetLiftCarEight(IXLAVO.Integriti.DbObjects.Doors.LiftCar value)
        {
            this.liftCarEight = value;
        }

        /// <summary>
        /// Returns flagAeh. This starts the final run of sixteen flags, flagAeh through flagAew.
        /// </summary>
        private bool GetFlagAeh()
        {
            return this.flagAeh;
        }

        /// <summary>
        /// Overwrites flagAeh.
        /// </summary>
        private void SetFlagAeh(bool value)
        {
            this.flagAeh = value;
        }

        /// <summary>
        /// Returns flagAei.
        /// </summary>
        private bool GetFlagAei()
        {
            return this.flagAei;
        }

        /// <summary>
        /// Stores flagAei.
        /// </summary>
        private void SetFlagAei(bool value)
        {
            this.flagAei = value;
        }

        /// <summary>
        /// Returns flagAej.
        /// </summary>
        private bool GetFlagAej()
        {
            return this.flagAej;
        }

        /// <summary>
        /// Writes flagAej.
        /// </summary>
        private void SetFlagAej(bool value)
        {
            this.flagAej = value;
        }

        /// <summary>
        /// Returns flagAek.
        /// </summary>
        private bool GetFlagAek()
        {
            return this.flagAek;
        }

        /// <summary>
        /// Overwrites flagAek.
        /// </summary>
        private void SetFlagAek(bool value)
        {
            this.flagAek = value;
        }

        /// <summary>
        /// Returns flagAel.
        /// </summary>
        private bool GetFlagAel()
        {
            return this.flagAel;
        }

        /// <summary>
        /// Stores flagAel.
        /// </summary>
        private void SetFlagAel(bool value)
        {
            this.flagAel = value;
        }

        /// <summary>
        /// Returns flagAem.
        /// </summary>
        private bool GetFlagAem()
        {
            return this.flagAem;
        }

        /// <summary>
        /// Writes flagAem.
        /// </summary>
        private void SetFlagAem(bool value)
        {
            this.flagAem = value;
        }

        /// <summary>
        /// Returns flagAen.
        /// </summary>
        private bool GetFlagAen()
        {
            return this.flagAen;
        }

        /// <summary>
        /// Overwrites flagAen.
        /// </summary>
        private void SetFlagAen(bool value)
        {
            this.flagAen = value;
        }

        /// <summary>
        /// Returns flagAeo.
        /// </summary>
        private bool GetFlagAeo()
        {
            return this.flagAeo;
        }

        /// <summary>
        /// Stores flagAeo.
        /// </summary>
        private void SetFlagAeo(bool value)
        {
            this.flagAeo = value;
        }

        /// <summary>
        /// Returns flagAep.
        /// </summary>
        private bool GetFlagAep()
        {
            return this.flagAep;
        }

        /// <summary>
        /// Writes flagAep.
        /// </summary>
        private void SetFlagAep(bool value)
        {
            this.flagAep = value;
        }

        /// <summary>
        /// Returns flagAeq.
        /// </summary>
        private bool GetFlagAeq()
        {
            return this.flagAeq;
        }

        /// <summary>
        /// Overwrites flagAeq.
        /// </summary>
        private void SetFlagAeq(bool value)
        {
            this.flagAeq = value;
        }

        /// <summary>
        /// Returns flagAer.
        /// </summary>
        private bool GetFlagAer()
        {
            return this.flagAer;
        }

        /// <summary>
        /// Stores flagAer.
        /// </summary>
        private void SetFlagAer(bool value)
        {
            this.flagAer = value;
        }

        /// <summary>
        /// Returns flagAes.
        /// </summary>
        private bool GetFlagAes()
        {
            return this.flagAes;
        }

        /// <summary>
        /// Writes flagAes.
        /// </summary>
        private void SetFlagAes(bool value)
        {
            this.flagAes = value;
        }

        /// <summary>
        /// Returns flagAet.
        /// </summary>
        private bool GetFlagAet()
        {
            return this.flagAet;
        }

        /// <summary>
        /// Overwrites flagAet.
        /// </summary>
        private void SetFlagAet(bool value)
        {
            this.flagAet = value;
        }

        /// <summary>
        /// Returns flagAeu.
        /// </summary>
        private bool GetFlagAeu()
        {
            return this.flagAeu;
        }

        /// <summary>
        /// Stores flagAeu.
        /// </summary>
        private void SetFlagAeu(bool value)
        {
            this.flagAeu = value;
        }

        /// <summary>
        /// Returns flagAev.
        /// </summary>
        private bool GetFlagAev()
        {
            return this.flagAev;
        }

        /// <summary>
        /// Writes flagAev.
        /// </summary>
        private void SetFlagAev(bool value)
        {
            this.flagAev = value;
        }

        /// <summary>
        /// Returns flagAew, the last flag in this group.
        /// </summary>
        private bool GetFlagAew()
        {
            return this.flagAew;
        }

        /// <summary>
        /// Overwrites flagAew. As with every setter here, no lock is taken, so concurrent writers
        /// leave whichever value was stored last.
        /// </summary>
        private void SetFlagAew(bool value)
        {
            this.flagAew = value;
        }
    }
}
