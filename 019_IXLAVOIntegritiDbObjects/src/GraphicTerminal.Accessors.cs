/*
 * Private getter and setter pairs for the GraphicTerminal partial class, each reading or writing
 * exactly one instance field with no validation, conversion or side effects. A setter and its
 * matching getter share one field, so a getter returns whatever its setter last stored. Several
 * pairs keep their values in fields whose names differ from the accessor names, so the field each
 * pair touches is noted below. SetEntries has no getter in this file.
 */
using System.Collections.Generic;

using IXLAVO.Integriti.DbObjects.Doors;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class GraphicTerminal : LANModuleBase, IDoorAccessModule
    {
        /// <summary>
        /// Stores the caller's list reference itself in entities, so changes made later through
        /// either reference are seen by both; null is stored as is.
        /// </summary>
        private void SetEntries(List<Entity> value)
        {
            entities = value;
        }

        /// <summary>
        /// Returns _IdleTopLine, the same field SetIdleDisplay writes.
        /// </summary>
        private GraphicTerminalIdleDisplay GetIdleDisplay()
        {
            return _IdleTopLine;
        }

        private void SetIdleDisplay(GraphicTerminalIdleDisplay value)
        {
            _IdleTopLine = value;
        }

        /// <summary>
        /// Backed by secondIdleDisplayMode, which is kept separately from the primary idle display
        /// in _IdleTopLine.
        /// </summary>
        private GraphicTerminalIdleDisplay GetSecondaryIdleDisplay()
        {
            return secondIdleDisplayMode;
        }

        private void SetSecondaryIdleDisplay(GraphicTerminalIdleDisplay value)
        {
            secondIdleDisplayMode = value;
        }

        private bool GetDoor1EnableReed()
        {
            return door1EnableReed;
        }

        private void SetDoor1EnableReed(bool value)
        {
            door1EnableReed = value;
        }

        /// <summary>
        /// Backed by inputAlarmCategory; SetMessageCategory writes the same field.
        /// </summary>
        private MessageCategory GetMessageCategory()
        {
            return inputAlarmCategory;
        }

        private void SetMessageCategory(MessageCategory value)
        {
            inputAlarmCategory = value;
        }

        private bool GetDoor1Tongue()
        {
            return door1Tongue;
        }

        private void SetDoor1Tongue(bool value)
        {
            door1Tongue = value;
        }

        /// <summary>
        /// Backed by keypadLocked, so a value set through SetNoBeep is what this returns.
        /// </summary>
        private bool GetNoBeep()
        {
            return keypadLocked;
        }

        private void SetNoBeep(bool value)
        {
            keypadLocked = value;
        }

        private bool GetEntryDisplay()
        {
            return entryDisplay;
        }

        private void SetEntryDisplay(bool value)
        {
            entryDisplay = value;
        }

        private bool GetEntryBeep()
        {
            return entryBeep;
        }

        private void SetEntryBeep(bool value)
        {
            entryBeep = value;
        }

        private bool GetExitDisplay()
        {
            return exitDisplay;
        }

        private void SetExitDisplay(bool value)
        {
            exitDisplay = value;
        }

        private bool GetExitBeep()
        {
            return exitBeep;
        }

        private void SetExitBeep(bool value)
        {
            exitBeep = value;
        }

        private bool GetCardAndPinRequired()
        {
            return cardAndPinRequired;
        }

        private void SetCardAndPinRequired(bool value)
        {
            cardAndPinRequired = value;
        }

        /// <summary>
        /// Backed by dualAuthFlag; SetFirmwareUpdateBeep writes the same field.
        /// </summary>
        private bool GetFirmwareUpdateBeep()
        {
            return dualAuthFlag;
        }

        private void SetFirmwareUpdateBeep(bool value)
        {
            dualAuthFlag = value;
        }

        /// <summary>
        /// Backed by antiPassbackFlag; SetFirmwareUpdateDisplay writes the same field.
        /// </summary>
        private bool GetFirmwareUpdateDisplay()
        {
            return antiPassbackFlag;
        }

        private void SetFirmwareUpdateDisplay(bool value)
        {
            antiPassbackFlag = value;
        }

        private Door GetDoor()
        {
            return door;
        }

        /// <summary>
        /// Stores the reference as given, with no null check.
        /// </summary>
        private void SetDoor(Door value)
        {
            door = value;
        }

        /// <summary>
        /// Backed by door1Enabled, so the active state and that field are one value.
        /// </summary>
        private bool GetIsActive()
        {
            return door1Enabled;
        }

        private void SetIsActive(bool value)
        {
            door1Enabled = value;
        }

        /// <summary>
        /// Backed by door1Options.
        /// </summary>
        private DoorHardwareOptions GetHardwareOptions()
        {
            return door1Options;
        }

        private void SetHardwareOptions(DoorHardwareOptions value)
        {
            door1Options = value;
        }

        private long GetAddress()
        {
            return address;
        }

        /// <summary>
        /// Any long is accepted, including zero and negatives; there is no range check.
        /// </summary>
        private void SetAddress(long value)
        {
            address = value;
        }

        private Reader GetReader()
        {
            return reader;
        }

        private void SetReader(Reader value)
        {
            reader = value;
        }

        private byte GetDisplayMode()
        {
            return displayMode;
        }

        /// <summary>
        /// Any byte from 0 to 255 is stored; no range check.
        /// </summary>
        private void SetDisplayMode(byte value)
        {
            displayMode = value;
        }

        private long GetEntryDelay()
        {
            return entryDelay;
        }

        /// <summary>
        /// Stored unchecked, so a negative delay is kept as given.
        /// </summary>
        private void SetEntryDelay(long value)
        {
            entryDelay = value;
        }

        private long GetExitDelay()
        {
            return exitDelay;
        }

        private void SetExitDelay(long value)
        {
            exitDelay = value;
        }
    }
}
