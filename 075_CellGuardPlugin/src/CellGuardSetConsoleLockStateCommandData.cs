/*
 * Holds the payload for setting an intercom point's console lock state to attended or unattended.
 * It is serialized through BaseCommand like the other commands.
 */
using System;
using System.ComponentModel;
using CellGuardSupport;
using IXLAVO.Util.Translation;

namespace CellGuardPlugin
{
    /// <summary>
    /// The Command Object used to change the relay of the intercom
    /// </summary>
    public class CellGuardSetConsoleLockStateCommandData : BaseCommand
    {
        public CellGuardSetConsoleLockStateCommandData()
        {
           
        }

        /// <summary>
        /// EnumConverter lets property editors show and parse the state as its member names instead
        /// of numbers.
        /// </summary>
        [TypeConverter(typeof(EnumConverter))]
        public enum ConsoleLockState
        {
            [IRDescription("Attended")]
            Attended = 0x1,
            [IRDescription("Unattended")]
            Unattended = 0x2
        }

        [DisplayName("Console Lock State"), Category("Command Settings"), IRDescription("The Console Lock State to set the selected Intercom Point to.")]
        public ConsoleLockState State { get; set; }
    }
}
