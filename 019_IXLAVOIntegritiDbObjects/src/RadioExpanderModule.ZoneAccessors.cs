/*
 * Holds a radio expander module's per-zone alarm-input settings as private accessor pairs. For
 * each zone, one pair reads and writes the input id (a uint) and another reads and writes the
 * AlarmInputSelection. Each accessor only reads or assigns one backing field, with no range check,
 * conversion or side effect, so a field keeps exactly what was last assigned. Suffixes run two per
 * zone: odd suffix 2k-1 handles zone (k+5)'s input id, and the even suffix 2k after it handles
 * that zone's selection, covering zones 6 to 32. GetDynamic and SetDynamic give access by name by
 * handing this instance and a property name to PropertyUtil.
 */
namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        /// <summary>Reads a setting by its property name, such as "RfSensorID" + slot.</summary>
        public T GetDynamic<T>(string propertyName) => IXLAVO.Util.PropertyUtil.GetDynamic<T>(this, propertyName);

        /// <summary>
        /// Counterpart of GetDynamic: forwards this instance, the name and the value to
        /// PropertyUtil.SetDynamic. Because the parameter is typed object, a uint or
        /// AlarmInputSelection argument is boxed on the way in.
        /// </summary>
        public void SetDynamic(string propertyName, object value) => IXLAVO.Util.PropertyUtil.SetDynamic(this, propertyName, value);

        /// <summary>
        /// Start of the zone accessors: suffix 01 gives k = (1+1)/2 = 1, and 1+5 is zone 6, so this
        /// setter writes zone 6's input id.
        /// </summary>
        private void SetAlarmInputValue01(uint value)
        {
            // Stored as given, so zero or any other uint is kept without checking that it names an
            // existing input.
            zone6InputId = value;
        }

        /// <summary>
        /// Even suffixes handle a zone's selection: suffix 2k reads zone (k+5)'s selection, so 02
        /// gives k = 1 and zone 6, pairing with SetAlarmInputValue01.
        /// </summary>
        private AlarmInputSelection GetAlarmInputSelection02()
        {
            return zone6InputSelection;
        }

        private void SetAlarmInputSelection02(AlarmInputSelection value)
        {
            zone6InputSelection = value;
        }

        /// <summary>
        /// Suffix 03 is odd, so this is an input-id accessor: k = (3+1)/2 = 2, and 2+5 gives zone
        /// 7, the same zone as selection suffix 04.
        /// </summary>
        private uint GetAlarmInputValue03()
        {
            return zone7InputId;
        }

        private void SetAlarmInputValue03(uint value)
        {
            zone7InputId = value;
        }

        /// <summary>
        /// A zone's id and selection live in separate fields, so setting zone 7's selection leaves
        /// zone7InputId unchanged, and the reverse.
        /// </summary>
        private AlarmInputSelection GetAlarmInputSelection04()
        {
            return zone7InputSelection;
        }

        private void SetAlarmInputSelection04(AlarmInputSelection value)
        {
            zone7InputSelection = value;
        }

        /// <summary>
        /// Suffix 05 gives k = 3 and zone 8; suffixes 05 and 06 together cover that zone.
        /// </summary>
        private uint GetAlarmInputValue05()
        {
            return zone8InputId;
        }

        private void SetAlarmInputValue05(uint value)
        {
            zone8InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection06()
        {
            return zone8InputSelection;
        }

        private void SetAlarmInputSelection06(AlarmInputSelection value)
        {
            zone8InputSelection = value;
        }

        /// <summary>
        /// Suffix 07 gives k = 4 and zone 9; the offset of five between k and the zone number holds
        /// for every pair below.
        /// </summary>
        private uint GetAlarmInputValue07()
        {
            return zone9InputId;
        }

        private void SetAlarmInputValue07(uint value)
        {
            zone9InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection08()
        {
            return zone9InputSelection;
        }

        private void SetAlarmInputSelection08(AlarmInputSelection value)
        {
            zone9InputSelection = value;
        }

        /// <summary>
        /// Suffix 09 gives k = 5 and the first two-digit zone, 10. The suffix is zero-padded and
        /// the field name is not, so the two numbers diverge from here on.
        /// </summary>
        private uint GetAlarmInputValue09()
        {
            return zone10InputId;
        }

        private void SetAlarmInputValue09(uint value)
        {
            zone10InputId = value;
        }

        /// <summary>
        /// Suffix 10 is even: 10/2 = 5, plus 5 gives zone 10, matching the id accessor just above.
        /// </summary>
        private AlarmInputSelection GetAlarmInputSelection10()
        {
            return zone10InputSelection;
        }

        private void SetAlarmInputSelection10(AlarmInputSelection value)
        {
            zone10InputSelection = value;
        }

        private uint GetAlarmInputValue11()
        {
            return zone11InputId;
        }

        private void SetAlarmInputValue11(uint value)
        {
            zone11InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection12()
        {
            return zone11InputSelection;
        }

        private void SetAlarmInputSelection12(AlarmInputSelection value)
        {
            zone11InputSelection = value;
        }

        /// <summary>
        /// Suffix 13: (13+1)/2 = 7, plus 5 gives zone 12.
        /// </summary>
        private uint GetAlarmInputValue13()
        {
            return zone12InputId;
        }

        private void SetAlarmInputValue13(uint value)
        {
            zone12InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection14()
        {
            return zone12InputSelection;
        }

        private void SetAlarmInputSelection14(AlarmInputSelection value)
        {
            zone12InputSelection = value;
        }

        private uint GetAlarmInputValue15()
        {
            return zone13InputId;
        }

        private void SetAlarmInputValue15(uint value)
        {
            zone13InputId = value;
        }

        /// <summary>
        /// Suffix 16: 16/2 = 8, plus 5 gives zone 13.
        /// </summary>
        private AlarmInputSelection GetAlarmInputSelection16()
        {
            return zone13InputSelection;
        }

        private void SetAlarmInputSelection16(AlarmInputSelection value)
        {
            zone13InputSelection = value;
        }

        private uint GetAlarmInputValue17()
        {
            return zone14InputId;
        }

        private void SetAlarmInputValue17(uint value)
        {
            zone14InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection18()
        {
            return zone14InputSelection;
        }

        private void SetAlarmInputSelection18(AlarmInputSelection value)
        {
            zone14InputSelection = value;
        }

        private uint GetAlarmInputValue19()
        {
            return zone15InputId;
        }

        private void SetAlarmInputValue19(uint value)
        {
            zone15InputId = value;
        }

        /// <summary>
        /// Suffix 20: 20/2 = 10, plus 5 gives zone 15, paired with id suffix 19.
        /// </summary>
        private AlarmInputSelection GetAlarmInputSelection20()
        {
            return zone15InputSelection;
        }

        private void SetAlarmInputSelection20(AlarmInputSelection value)
        {
            zone15InputSelection = value;
        }

        /// <summary>
        /// Suffix 21: (21+1)/2 = 11, plus 5 gives zone 16.
        /// </summary>
        private uint GetAlarmInputValue21()
        {
            return zone16InputId;
        }

        private void SetAlarmInputValue21(uint value)
        {
            zone16InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection22()
        {
            return zone16InputSelection;
        }

        private void SetAlarmInputSelection22(AlarmInputSelection value)
        {
            zone16InputSelection = value;
        }

        private uint GetAlarmInputValue23()
        {
            return zone17InputId;
        }

        private void SetAlarmInputValue23(uint value)
        {
            zone17InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection24()
        {
            return zone17InputSelection;
        }

        private void SetAlarmInputSelection24(AlarmInputSelection value)
        {
            zone17InputSelection = value;
        }

        /// <summary>
        /// Suffix 25: (25+1)/2 = 13, plus 5 gives zone 18.
        /// </summary>
        private uint GetAlarmInputValue25()
        {
            return zone18InputId;
        }

        private void SetAlarmInputValue25(uint value)
        {
            zone18InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection26()
        {
            return zone18InputSelection;
        }

        private void SetAlarmInputSelection26(AlarmInputSelection value)
        {
            zone18InputSelection = value;
        }

        private uint GetAlarmInputValue27()
        {
            return zone19InputId;
        }

        private void SetAlarmInputValue27(uint value)
        {
            zone19InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection28()
        {
            return zone19InputSelection;
        }

        private void SetAlarmInputSelection28(AlarmInputSelection value)
        {
            zone19InputSelection = value;
        }

        /// <summary>
        /// Suffix 29: (29+1)/2 = 15, plus 5 gives zone 20.
        /// </summary>
        private uint GetAlarmInputValue29()
        {
            return zone20InputId;
        }

        private void SetAlarmInputValue29(uint value)
        {
            zone20InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection30()
        {
            return zone20InputSelection;
        }

        private void SetAlarmInputSelection30(AlarmInputSelection value)
        {
            zone20InputSelection = value;
        }

        /// <summary>
        /// Suffix 31: (31+1)/2 = 16, plus 5 gives zone 21.
        /// </summary>
        private uint GetAlarmInputValue31()
        {
            return zone21InputId;
        }

        private void SetAlarmInputValue31(uint value)
        {
            zone21InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection32()
        {
            return zone21InputSelection;
        }

        private void SetAlarmInputSelection32(AlarmInputSelection value)
        {
            zone21InputSelection = value;
        }

        private uint GetAlarmInputValue33()
        {
            return zone22InputId;
        }

        private void SetAlarmInputValue33(uint value)
        {
            zone22InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection34()
        {
            return zone22InputSelection;
        }

        private void SetAlarmInputSelection34(AlarmInputSelection value)
        {
            zone22InputSelection = value;
        }

        /// <summary>
        /// Suffix 35: (35+1)/2 = 18, plus 5 gives zone 23.
        /// </summary>
        private uint GetAlarmInputValue35()
        {
            return zone23InputId;
        }

        private void SetAlarmInputValue35(uint value)
        {
            zone23InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection36()
        {
            return zone23InputSelection;
        }

        private void SetAlarmInputSelection36(AlarmInputSelection value)
        {
            zone23InputSelection = value;
        }

        /// <summary>
        /// Suffix 37: (37+1)/2 = 19, plus 5 gives zone 24.
        /// </summary>
        private uint GetAlarmInputValue37()
        {
            return zone24InputId;
        }

        private void SetAlarmInputValue37(uint value)
        {
            zone24InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection38()
        {
            return zone24InputSelection;
        }

        private void SetAlarmInputSelection38(AlarmInputSelection value)
        {
            zone24InputSelection = value;
        }

        private uint GetAlarmInputValue39()
        {
            return zone25InputId;
        }

        private void SetAlarmInputValue39(uint value)
        {
            zone25InputId = value;
        }

        /// <summary>
        /// Suffix 40: 40/2 = 20, plus 5 gives zone 25, paired with id suffix 39.
        /// </summary>
        private AlarmInputSelection GetAlarmInputSelection40()
        {
            return zone25InputSelection;
        }

        private void SetAlarmInputSelection40(AlarmInputSelection value)
        {
            zone25InputSelection = value;
        }

        private uint GetAlarmInputValue41()
        {
            return zone26InputId;
        }

        private void SetAlarmInputValue41(uint value)
        {
            zone26InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection42()
        {
            return zone26InputSelection;
        }

        private void SetAlarmInputSelection42(AlarmInputSelection value)
        {
            zone26InputSelection = value;
        }

        /// <summary>
        /// Suffix 43: (43+1)/2 = 22, plus 5 gives zone 27.
        /// </summary>
        private uint GetAlarmInputValue43()
        {
            return zone27InputId;
        }

        private void SetAlarmInputValue43(uint value)
        {
            zone27InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection44()
        {
            return zone27InputSelection;
        }

        private void SetAlarmInputSelection44(AlarmInputSelection value)
        {
            zone27InputSelection = value;
        }

        private uint GetAlarmInputValue45()
        {
            return zone28InputId;
        }

        private void SetAlarmInputValue45(uint value)
        {
            zone28InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection46()
        {
            return zone28InputSelection;
        }

        private void SetAlarmInputSelection46(AlarmInputSelection value)
        {
            zone28InputSelection = value;
        }

        /// <summary>
        /// Suffix 47: (47+1)/2 = 24, plus 5 gives zone 29.
        /// </summary>
        private uint GetAlarmInputValue47()
        {
            return zone29InputId;
        }

        private void SetAlarmInputValue47(uint value)
        {
            zone29InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection48()
        {
            return zone29InputSelection;
        }

        private void SetAlarmInputSelection48(AlarmInputSelection value)
        {
            zone29InputSelection = value;
        }

        /// <summary>
        /// Suffix 49: (49+1)/2 = 25, plus 5 gives zone 30.
        /// </summary>
        private uint GetAlarmInputValue49()
        {
            return zone30InputId;
        }

        private void SetAlarmInputValue49(uint value)
        {
            zone30InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection50()
        {
            return zone30InputSelection;
        }

        private void SetAlarmInputSelection50(AlarmInputSelection value)
        {
            zone30InputSelection = value;
        }

        private uint GetAlarmInputValue51()
        {
            return zone31InputId;
        }

        private void SetAlarmInputValue51(uint value)
        {
            zone31InputId = value;
        }

        private AlarmInputSelection GetAlarmInputSelection52()
        {
            return zone31InputSelection;
        }

        private void SetAlarmInputSelection52(AlarmInputSelection value)
        {
            zone31InputSelection = value;
        }

        /// <summary>
        /// Suffix 53 is the last input-id accessor: (53+1)/2 = 27, plus 5 gives zone 32.
        /// </summary>
        private uint GetAlarmInputValue53()
        {
            return zone32InputId;
        }

        private void SetAlarmInputValue53(uint value)
        {
            zone32InputId = value;
        }

        /// <summary>
        /// Suffix 54 is the last accessor: 54/2 = 27, plus 5 gives zone 32. The pairs therefore
        /// span 27 zones, 6 through 32.
        /// </summary>
        private AlarmInputSelection GetAlarmInputSelection54()
        {
            return zone32InputSelection;
        }

        /// <summary>
        /// Like every setter in this file, it only assigns the field, so a changed selection is not
        /// signalled to any other member here.
        /// </summary>
        private void SetAlarmInputSelection54(AlarmInputSelection value)
        {
            zone32InputSelection = value;
        }
    }
}
