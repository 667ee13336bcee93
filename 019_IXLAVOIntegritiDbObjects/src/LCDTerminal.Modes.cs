/*
 * Defines three nested enums for LCD terminal options: idle display, LED mode and arrow mode. Each
 * member carries a display label, and each enum is tied to a description-based type converter.
 */
using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class LCDTerminal : LANModuleBase, IDoorAccessModule
    {
        #region Basic LCDTerminal information and global ( shared option types information

        #region Idle Display Property

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum LCDTerminalIdleDisplay
        {
            /// <summary>
            /// No explicit values are given, so members number 0 to 3 in declaration order, and
            /// inserting or reordering members shifts those numbers.
            /// </summary>
            [IRDescription("System Ready")] SystemReady,

            [IRDescription("System Time")] SystemTime,
            [IRDescription("Single Area")] SingleArea,
            [IRDescription("Area Array")] AreaArray
        }

        #endregion

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum LCDTerminalLEDMode
        {
            [IRDescription("(None)")]
            None,
            /// <summary>
            /// The label reads "Area Array" although the member is named Array.
            /// </summary>
            [IRDescription("Area Array")]
            Array,
            /// <summary>
            /// The label reads "Auxiliary Array" although the member is named ProgrammedAux.
            /// </summary>
            [IRDescription("Auxiliary Array")]
            ProgrammedAux
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ArrowMode
        {
            /// <summary>
            /// IRDescriptionAttribute is the same attribute as IRDescription, written with the full
            /// class name.
            /// </summary>
            [IRDescriptionAttribute("(None)")]
            None,
            [IRDescriptionAttribute("Area Array")]
            AreaArray,
            [IRDescriptionAttribute("Area Text")]
            AreaText
        }

        #endregion
    }
}
