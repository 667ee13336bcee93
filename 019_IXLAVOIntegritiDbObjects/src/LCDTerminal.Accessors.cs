/*
 * Private get and set methods for an LCD terminal's settings. Each pair reads or writes a single
 * field of the class with no validation, conversion or side effects, so calls may come in any
 * order and a setter simply overwrites the previous value. Several pairs store their value in a
 * field whose name differs from the accessor's name. The field, not the method name, therefore
 * decides which stored value a pair shares with the rest of the class.
 */
using System;
using IXLAVO.Integriti.DbObjects.Doors;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Class that describes a Integriti LCDTerminal.
    /// </summary>
    public partial class LCDTerminal : LANModuleBase, IDoorAccessModule
    {
        /// <summary>
        /// Only a setter exists for firmwareUpdateBeep among these accessors; there is no matching
        /// getter here to read the value back.
        /// </summary>
        private void SetFirmwareUpdateBeep(Boolean value)
        {
            firmwareUpdateBeep = value;
        }
        private LCDTerminalIdleDisplay GetIdleDisplay()
        {
            return idleDisplay;
        }
        private void SetIdleDisplay(LCDTerminalIdleDisplay value)
        {
            idleDisplay = value;
        }
        /// <summary>
        /// Quiet mode is held in allowDoorOverride. The door-override accessors further down use
        /// the separate field allowDoorOverride2, so the two settings never overwrite each other.
        /// </summary>
        private Boolean GetQuietMode()
        {
            return allowDoorOverride;
        }
        private void SetQuietMode(Boolean value)
        {
            allowDoorOverride = value;
        }
        private MessageCategory GetMessageCategory()
        {
            return messageCategory;
        }
        private void SetMessageCategory(MessageCategory value)
        {
            messageCategory = value;
        }
        private Boolean GetArmedOnEntry()
        {
            return armedOnEntry;
        }
        private void SetArmedOnEntry(Boolean value)
        {
            armedOnEntry = value;
        }
        private Boolean GetAutoLogOff()
        {
            return autoLogOff;
        }
        private void SetAutoLogOff(Boolean value)
        {
            autoLogOff = value;
        }
        /// <summary>
        /// The entry-text flag is stored in allowAreaArm, and the entry-tone flag below in
        /// allowAreaDisarm, so any code reading those fields directly sees these settings.
        /// </summary>
        private Boolean GetShowEntryText()
        {
            return allowAreaArm;
        }
        private void SetShowEntryText(Boolean value)
        {
            allowAreaArm = value;
        }
        private Boolean GetPlayEntryTone()
        {
            return allowAreaDisarm;
        }
        private void SetPlayEntryTone(Boolean value)
        {
            allowAreaDisarm = value;
        }
        /// <summary>
        /// The exit-text flag lives in showAlarmMessages, whereas playExitTone further down has its
        /// own same-named field.
        /// </summary>
        private Boolean GetShowExitText()
        {
            return showAlarmMessages;
        }
        private void SetShowExitText(Boolean value)
        {
            showAlarmMessages = value;
        }
        private ArrowMode GetArrowMode()
        {
            return arrowMode;
        }
        private void SetArrowMode(ArrowMode value)
        {
            arrowMode = value;
        }
        private Boolean GetPlayExitTone()
        {
            return playExitTone;
        }
        private void SetPlayExitTone(Boolean value)
        {
            playExitTone = value;
        }
        /// <summary>
        /// Card-and-PIN is stored in allowPanic, and badge time below in allowDuress. The
        /// requireCardAndPin field is used by the door-status accessors instead.
        /// </summary>
        private Boolean GetRequireCardAndPin()
        {
            return allowPanic;
        }
        private void SetRequireCardAndPin(Boolean value)
        {
            allowPanic = value;
        }
        private Boolean GetShowBadgeTime()
        {
            return allowDuress;
        }
        private void SetShowBadgeTime(Boolean value)
        {
            allowDuress = value;
        }
        private Boolean GetShowClock()
        {
            return showClock;
        }
        private void SetShowClock(Boolean value)
        {
            showClock = value;
        }
        private Boolean GetShowDateLine()
        {
            return showDateLine;
        }
        private void SetShowDateLine(Boolean value)
        {
            showDateLine = value;
        }
        /// <summary>
        /// Door and reader references are stored exactly as given, so a null value is kept and
        /// later returned as null.
        /// </summary>
        private Door GetDoor()
        {
            return door;
        }
        private void SetDoor(Door value)
        {
            door = value;
        }
        private Boolean GetAllowDoorOverride()
        {
            return allowDoorOverride2;
        }
        private void SetAllowDoorOverride(Boolean value)
        {
            allowDoorOverride2 = value;
        }
        private DoorHardwareOptions GetHardwareOptions()
        {
            return doorHardwareOptions;
        }
        private void SetHardwareOptions(DoorHardwareOptions value)
        {
            doorHardwareOptions = value;
        }
        /// <summary>
        /// Door status is kept in requireCardAndPin. Setting it changes whatever the class reads
        /// from that field, while GetRequireCardAndPin reads allowPanic.
        /// </summary>
        private Boolean GetShowDoorStatus()
        {
            return requireCardAndPin;
        }
        private void SetShowDoorStatus(Boolean value)
        {
            requireCardAndPin = value;
        }
        private Boolean GetShowAlarmState()
        {
            return showAlarmState;
        }
        private void SetShowAlarmState(Boolean value)
        {
            showAlarmState = value;
        }
        /// <summary>
        /// GetReader pairs with SetReader3; both use the reader field.
        /// </summary>
        private Reader GetReader()
        {
            return reader;
        }
        private void SetReader3(Reader value)
        {
            reader = value;
        }
        /// <summary>
        /// The terminal number is kept in readerCode. As a UInt16 it holds 0 to 65535, so a wider
        /// value has to be narrowed by the caller before it can be passed.
        /// </summary>
        private UInt16 GetTerminalNumber()
        {
            return readerCode;
        }
        private void SetTerminalNumber(UInt16 value)
        {
            readerCode = value;
        }
        /// <summary>
        /// Last-seen and last-update ticks are stored as raw Int64 values and returned unchanged,
        /// with no unit or clock conversion applied in these accessors.
        /// </summary>
        private Int64 GetLastSeenTicks()
        {
            return lastSeenTicks;
        }
        private void SetLastSeenTicks(Int64 value)
        {
            lastSeenTicks = value;
        }
        private Int64 GetLastUpdateTicks()
        {
            return lastUpdateTicks;
        }
        private void SetLastUpdateTicks(Int64 value)
        {
            lastUpdateTicks = value;
        }
        private EndOfLine GetEndOfLine()
        {
            return endOfLine;
        }
        private void SetEndOfLine(EndOfLine value)
        {
            endOfLine = value;
        }
        private Boolean GetShowLineSeparator()
        {
            return showLineSeparator;
        }
        private void SetShowLineSeparator(Boolean value)
        {
            showLineSeparator = value;
        }
        private Boolean GetAutoRefresh()
        {
            return autoRefresh;
        }
        private void SetAutoRefresh(Boolean value)
        {
            autoRefresh = value;
        }
    }
}
