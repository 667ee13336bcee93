/*
 * Gives the partial ProcessGroup entity private accessor methods that read and write its numbered
 * zone-state slot fields and its display text field. Each method touches exactly one field, with
 * no conversion and no side effect. A value written through a setter therefore comes back
 * unchanged from the matching getter until another write replaces it, and calls may occur in any
 * order.
 */
using System.ComponentModel.DataAnnotations.Schema;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PrimaryKey = IXLAVO.ORM.Mapping.PrimaryKeyAttribute;
using ForeignKey = System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute;
using IXLAVO.Util;
namespace IXLAVO.Integriti.DbObjects
{
    public partial class ProcessGroup : GlobalEntity
    {
        /// <summary>
        /// Stores the given zone state in the first slot exactly as passed, overwriting whatever
        /// the slot held before.
        /// </summary>
        private void SetZoneStateSlot01(ZoneStates value)
        {
            zoneStateSlot01 = value;
        }

        /// <summary>
        /// Returns the second slot's field directly; each later slot number repeats this
        /// getter-then-setter pair with the same behaviour.
        /// </summary>
        private ZoneStates GetZoneStateSlot02()
        {
            return zoneStateSlot02;
        }

        /// <summary>
        /// Writing the second slot leaves every other slot untouched, because each slot has its own
        /// field and its own setter.
        /// </summary>
        private void SetZoneStateSlot02(ZoneStates value)
        {
            zoneStateSlot02 = value;
        }

        private ZoneStates GetZoneStateSlot03()
        {
            return zoneStateSlot03;
        }

        private void SetZoneStateSlot03(ZoneStates value)
        {
            zoneStateSlot03 = value;
        }

        private ZoneStates GetZoneStateSlot04()
        {
            return zoneStateSlot04;
        }

        private void SetZoneStateSlot04(ZoneStates value)
        {
            zoneStateSlot04 = value;
        }

        private ZoneStates GetZoneStateSlot05()
        {
            return zoneStateSlot05;
        }

        private void SetZoneStateSlot05(ZoneStates value)
        {
            zoneStateSlot05 = value;
        }

        private ZoneStates GetZoneStateSlot06()
        {
            return zoneStateSlot06;
        }

        private void SetZoneStateSlot06(ZoneStates value)
        {
            zoneStateSlot06 = value;
        }

        private ZoneStates GetZoneStateSlot07()
        {
            return zoneStateSlot07;
        }

        private void SetZoneStateSlot07(ZoneStates value)
        {
            zoneStateSlot07 = value;
        }

        private ZoneStates GetZoneStateSlot08()
        {
            return zoneStateSlot08;
        }

        private void SetZoneStateSlot08(ZoneStates value)
        {
            zoneStateSlot08 = value;
        }

        private ZoneStates GetZoneStateSlot09()
        {
            return zoneStateSlot09;
        }

        private void SetZoneStateSlot09(ZoneStates value)
        {
            zoneStateSlot09 = value;
        }

        /// <summary>
        /// Slot numbers use two-digit suffixes, so slot ten is Slot10 rather than Slot010, and the
        /// ten-to-sixteen accessors follow the same pattern.
        /// </summary>
        private ZoneStates GetZoneStateSlot10()
        {
            return zoneStateSlot10;
        }

        private void SetZoneStateSlot10(ZoneStates value)
        {
            zoneStateSlot10 = value;
        }

        private ZoneStates GetZoneStateSlot11()
        {
            return zoneStateSlot11;
        }

        private void SetZoneStateSlot11(ZoneStates value)
        {
            zoneStateSlot11 = value;
        }

        private ZoneStates GetZoneStateSlot12()
        {
            return zoneStateSlot12;
        }

        private void SetZoneStateSlot12(ZoneStates value)
        {
            zoneStateSlot12 = value;
        }

        private ZoneStates GetZoneStateSlot13()
        {
            return zoneStateSlot13;
        }

        private void SetZoneStateSlot13(ZoneStates value)
        {
            zoneStateSlot13 = value;
        }

        private ZoneStates GetZoneStateSlot14()
        {
            return zoneStateSlot14;
        }

        private void SetZoneStateSlot14(ZoneStates value)
        {
            zoneStateSlot14 = value;
        }

        private ZoneStates GetZoneStateSlot15()
        {
            return zoneStateSlot15;
        }

        private void SetZoneStateSlot15(ZoneStates value)
        {
            zoneStateSlot15 = value;
        }

        /// <summary>
        /// Reads the sixteenth slot, the last in the numbered sequence of accessors.
        /// </summary>
        private ZoneStates GetZoneStateSlot16()
        {
            return zoneStateSlot16;
        }

        /// <summary>
        /// Replaces the sixteenth slot's value without reading it first, so the previous state is
        /// lost on each call.
        /// </summary>
        private void SetZoneStateSlot16(ZoneStates value)
        {
            zoneStateSlot16 = value;
        }

        /// <summary>
        /// Returns the display text field as stored, so a null or empty string set earlier comes
        /// back unchanged.
        /// </summary>
        private string GetProcessText()
        {
            return displayText;
        }

        /// <summary>
        /// Assigns the display text without trimming or null checks; any string, including null,
        /// becomes the new text.
        /// </summary>
        private void SetProcessText(string value)
        {
            displayText = value;
        }
    }
}
