/*
 * Adds the radio expander module's plain 32-bit RF sensor IDs for sensors 18 to 24, along with
 * enum-typed views of the same sensors' alarm selection values. Each enum property is a two-way
 * cast over the matching UInt16 SensorNNAlarmSelection value, so both properties read and write
 * one stored number. Every property carries the Translatable attribute.
 */
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        //---------------------------------------------------------------------------------------------------
        //
        // Public Properties
        //
        //---------------------------------------------------------------------------------------------------
        
        [Translatable] public UInt32 RfSensorID18 { get; set; }
        [Translatable] public UInt32 RfSensorID19 { get; set; }
        [Translatable] public UInt32 RfSensorID20 { get; set; }
        [Translatable] public UInt32 RfSensorID21 { get; set; }
        [Translatable] public UInt32 RfSensorID22 { get; set; }
        [Translatable] public UInt32 RfSensorID23 { get; set; }
        [Translatable] public UInt32 RfSensorID24 { get; set; }
        
        [Translatable]
        public AlarmInputSelection Sensor18AlarmSelectionEnum
        {
            // The cast does not check the value, so a stored number that matches no
            // AlarmInputSelection member comes back as that raw number.
            get { return (AlarmInputSelection)Sensor18AlarmSelection; }
            // Writing stores the enum's numeric value as a UInt16, so Sensor18AlarmSelection then
            // reads back the same setting as this property.
            set { Sensor18AlarmSelection = (UInt16)value; }
        }
        
        [Translatable]
        public AlarmInputSelection Sensor19AlarmSelectionEnum
        {
            get { return (AlarmInputSelection)Sensor19AlarmSelection; }
            set { Sensor19AlarmSelection = (UInt16)value; }
        }
        
        [Translatable]
        public AlarmInputSelection Sensor20AlarmSelectionEnum
        {
            get { return (AlarmInputSelection)Sensor20AlarmSelection; }
            set { Sensor20AlarmSelection = (UInt16)value; }
        }
        
        [Translatable]
        public AlarmInputSelection Sensor21AlarmSelectionEnum
        {
            get { return (AlarmInputSelection)Sensor21AlarmSelection; }
            set { Sensor21AlarmSelection = (UInt16)value; }
        }
        
        [Translatable]
        public AlarmInputSelection Sensor22AlarmSelectionEnum
        {
            get { return (AlarmInputSelection)Sensor22AlarmSelection; }
            set { Sensor22AlarmSelection = (UInt16)value; }
        }
        
        [Translatable]
        public AlarmInputSelection Sensor23AlarmSelectionEnum
        {
            get { return (AlarmInputSelection)Sensor23AlarmSelection; }
            set { Sensor23AlarmSelection = (UInt16)value; }
        }
        
        /// <summary>
        /// Sensor 24 uses the same two-way cast as sensor 18 over its own UInt16 alarm selection
        /// value.
        /// </summary>
        [Translatable]
        public AlarmInputSelection Sensor24AlarmSelectionEnum
        {
            get { return (AlarmInputSelection)Sensor24AlarmSelection; }
            set { Sensor24AlarmSelection = (UInt16)value; }
        }
    }
}
