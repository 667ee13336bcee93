using System;
using System.Collections.Generic;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataParser;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// One alarm the recorder reports: its source channel, major and minor type, on/off flag and
    /// time.
    /// </summary>
    public class IRVideoAlarm
    {
        public int sourceID { get; set; }
        public int alarmMajorType { get; set; }
        public int alarmMinorType { get; set; }
        public int alarmFlag { get; set; }
        public DateTimeOffset alarmTime { get; set; }
    }

    public class IRVideoAlarmListDto
    {
        [IrVideoParserList("alarmBegin", "next_alarm", "alarmEnd")]
        public List<IRVideoAlarm> Alarms { get; set; }
    }

    public class PtzCapabilitiesDto
    {
        public int ptzSupport { get; set; }
    }

    public class PtzPresetDto
    {
        public string presetID { get; set; }
        public string presetName { get; set; }
    }

    public class PtzPresetListDto
    {
        public int presetCount { get; set; }

        [IrVideoParserList("presetBegin", "next_preset", "presetEnd")]
        public List<PtzPresetDto> Presets { get; set; } = new List<PtzPresetDto>();
    }

    public class PtzTourDto
    {
        public string tourID { get; set; }
        public string tourName { get; set; }
    }

    public class PtzTourListDto
    {
        public int tourCount { get; set; }

        [IrVideoParserList("tourBegin", "next_tour", "tourEnd")]
        public List<PtzTourDto> Tours { get; set; } = new List<PtzTourDto>();
    }
}
