using System;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        // Filters of the SensorNAlarmSelection text views: the single alarm inputs selected for that sensor,
        // without None and All (as the sensor 8 view does inline).
        private bool IsSensor1AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor1AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor2AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor2AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor3AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor3AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor4AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor4AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor5AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor5AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor6AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor6AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor7AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor7AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor16AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor16AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor17AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor17AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor18AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor18AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor19AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor19AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor20AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor20AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor21AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor21AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor22AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor22AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor23AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor23AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor24AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor24AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor25AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor25AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor26AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor26AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor27AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor27AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor28AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor28AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor29AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor29AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor30AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor30AlarmSelectionEnum.HasFlag(flag);
        private bool IsSensor31AlarmSelected(AlarmInputSelection flag) => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor31AlarmSelectionEnum.HasFlag(flag);

        /// <summary>
        /// Text of each selected alarm input in the sensor 20 to 27 text views.
        /// </summary>
        private sealed class SelectionCache
        {
            public static readonly SelectionCache Instance = new SelectionCache();

            public string SelectionToText21(AlarmInputSelection selection) => selection.ToString();
            public string SelectionToText22(AlarmInputSelection selection) => selection.ToString();
            public string SelectionToText23(AlarmInputSelection selection) => selection.ToString();
            public string SelectionToText24(AlarmInputSelection selection) => selection.ToString();
            public string SelectionToText25(AlarmInputSelection selection) => selection.ToString();
            public string SelectionToText26(AlarmInputSelection selection) => selection.ToString();
            public string SelectionToText27(AlarmInputSelection selection) => selection.ToString();
            public string SelectionToText28(AlarmInputSelection selection) => selection.ToString();
        }
    }
}
