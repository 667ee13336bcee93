using System;
using System.ComponentModel;
using IXLAVO.ORM.Mapping;
using System.Xml.Serialization;
using static IXLAVO.Integriti.DbObjects.Auxiliary;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class GraphicTerminal : LANModuleBase, IDoorAccessModule
    {

        /// <summary>
        /// The type converter shows the IRDescription text in place of the member names, so
        /// renaming a member does not change what users see.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum GraphicTerminalLEDMode
        {
            [IRDescription("(None)")]
            None,
            [IRDescription("Area Array (Red / Off)")]
            Array, //0x1
            [IRDescription("Area Array (Red / Green)")]
            Array2, //0x2
            [IRDescription("Auxiliary")]
            Aux,
            [IRDescription("Idle Entities")]
            IdleEntities,
        }

        /// <summary>
        /// Values are implicit and follow declaration order from 0 to 7, matching the hex codes in
        /// the trailing comments. Inserting or reordering members changes every later value.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum GraphicTerminalIdleDisplay
        {
            [IRDescription("System Ready")]
            SystemReady, //0x0 System Ready Message
            [IRDescription("System Time")]
            SystemTime, //0x1 System with current arming state summary ( 10 8 6 Armed, 6 8 Unset, 10 14 Alarm )
            [IRDescription("Single Area")]
            SingleArea, //0x2 Single area, with current arming state
            [IRDescription("Idle Entities")]
            IdleEntities, //0x3 Idle Entities
            [IRDescription("Time Digital")]
            TimeDigital, //0x4 System Time, Digital Clock with area arming state summary ( ie. 10 8 6 Armed, 6 8 Unset, 10 14 Alarm )
            [IRDescription("Time Analogue")]
            TimeAnalogue, //0x5 System Time, Analogue Clock with area arming state summary ( ie. 10 8 6 Armed, 6 8 Unset, 10 14 Alarm )
            /// <summary>
            /// Users see the description "Logo", while the stored value is 6, the position of this
            /// member.
            /// </summary>
            [IRDescription("Logo")]
            Zones, //0x6 Logo
            [IRDescription("Icons")]
            Icons, //0x7 Icons only on display
        }


        /// <summary>
        /// Lists show None last, even though None keeps value 0, because this attribute sets the
        /// display order apart from the numeric values.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [CustomEnumSort(GraphicTerminalAreaArming.ControlAll, GraphicTerminalAreaArming.ArmAll, GraphicTerminalAreaArming.DisarmAll, GraphicTerminalAreaArming.None)]
        public enum GraphicTerminalAreaArming
        {
            [IRDescription("None")]
            None, //0x0 Disabled
            [IRDescription("Control Areas")]
            ControlAll, //0x1 Control Assigned Areas
            /// <summary>
            /// ArmAll takes value 2 from its position between ControlAll and DisarmAll.
            /// </summary>
            [IRDescription("Arm Areas")]
            ArmAll,
            [IRDescription("Disarm Areas")]
            DisarmAll, //0x3 Disarm Assigned Areas

        }

    }
}
