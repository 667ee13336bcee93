/*
 * Holds the data parsed from NVR responses: device details, channels with their streams, and
 * archived clip periods. Each list property carries an IrVideoParserList attribute naming three
 * markers, a begin, a next and an end, tied to that list. Channels nest streams, so a
 * ChannelInfoDto forms a two-level tree. The ToString overrides build readable text dumps, and
 * each one handles a null or empty list in its own way.
 */
using System.Collections.Generic;
using System.Text;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataParser;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    #region Device Data Responses
    public class DeviceDto
    {
        public DeviceDto() { }
        public string deviceID { get; set; }
        public string deviceName { get; set; }
        /// <summary>
        /// The same SunellDeviceType enum also types ChannelDto.channelType, so devices and
        /// channels share one set of type values.
        /// </summary>
        public SunellDeviceType deviceType { get; set; }
        public string softwareVer { get; set; }
        public string hardwareVer { get; set; }
        public string productModel { get; set; }
        public string manufacturerID { get; set; }
        public string manufacturerName { get; set; }
        public string MACAddress { get; set; }
        public string sn { get; set; }
        public string ubootVer { get; set; }
        public string kernelVer { get; set; }
        /// <summary>
        /// These counts are stored as the response gives them and are not compared with the length
        /// of any list.
        /// </summary>
        public int channelNum { get; set; }
        public int hddNum { get; set; }
        public int alarmInNum { get; set; }
        public int alarmOutNum { get; set; }
        public int audioInNum { get; set; }
        public int audioOutNum { get; set; }
        public int RS485Num { get; set; }

        /// <summary>
        /// The dump leaves out productModel, manufacturerName and MACAddress, so those fields never
        /// show up in logged output.
        /// </summary>
        public override string ToString()
        {

            return "deviceID = " + deviceID + "\n" +
                "deviceName = " + deviceName + "\n" +
                $"deviceType = {deviceType}" + "\n" +
                "softwareVer = " + softwareVer + "\n" +
                "hardwareVer = " + hardwareVer + "\n" +
                "manufacturerID = " + manufacturerID + "\n" +
                "sn = " + sn + "\n" +
                "ubootVer = " + ubootVer + "\n" +
                "kernelVer = " + kernelVer + "\n" +
                $"channelNum = {channelNum}" + "\n" +
                $"hddNum = {hddNum}" + "\n" +
                $"alarmInNum = {alarmInNum}" + "\n" +
                $"alarmOutNum = {alarmOutNum}" + "\n" +
                $"audioInNum = {audioInNum}" + "\n" +
                $"audioOutNum = {audioOutNum}" + "\n" +
                $"RS485Num = {RS485Num}"
                ;
        }
    }


    public class ChannelInfoDto
    {
        public ChannelInfoDto() { }
        public int channelNum { get; set; }
        public int channelBinded { get; set; }

        /// <summary>
        /// There is no initializer, so channels stays null until something assigns it.
        /// </summary>
        [IrVideoParserList("channelBegin", "next_channelURL", "channelEnd")]
        public List<ChannelDto> channels { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"channelNum = {channelNum}");
            sb.AppendLine($"channelBinded = {channelBinded}");
            // A null list and an empty list both produce just the two count lines.
            if (channels != null)
            {
                if (channels.Count > 0)
                {
                    foreach (var ch in channels)
                        sb.AppendLine(ch.ToString());
                }
            }
            return sb.ToString();
        }

    }

    public class ChannelDto
    {
        public ChannelDto() { }
        public int channelId { get; set; }
        public string channelName { get; set; }
        public string channelModel { get; set; }
        public string channelFirmware { get; set; }
        public string channelHardware { get; set; }
        public SunellChannelStatus channelStatus { get; set; }
        public IrVideoChannelProtocol channelProtocol { get; set; }
        public SunellDeviceType channelType { get; set; }
        public int streamNum { get; set; }

        /// <summary>
        /// Unlike channels and VideoClips, this list starts empty, so callers can iterate it
        /// without a null check.
        /// </summary>
        [IrVideoParserList("streamBegin", "next_streamURL", "streamEnd")]
        public List<StreamDto> streams { get; set; } = new List<StreamDto>();



        /// <summary>
        /// Returns only channelName, so ChannelInfoDto's dump lists channel names; a null name
        /// gives a blank line.
        /// </summary>
        public override string ToString()
        {
            return channelName;
        }

    }
    public class StreamDto
    {
        public StreamDto() { }
        public int streamId { get; set; }
        public StreamEncoderType streamEncoder { get; set; }
        public int streamWidth { get; set; }
        public int streamHeight { get; set; }
        public override string ToString()
        {
            // For example, streamId 2, width 1280 and height 720 give "2,<encoder name>,1280,720",
            // with the enum's name in the second slot.
            return $"{streamId},{streamEncoder},{streamWidth},{streamHeight}";
        }
    }
    #endregion


    #region Archived Video

    public class ArchivedVideoQueryResult
    {
        public ArchivedVideoQueryResult() { }
        /// <summary>
        /// resultCount is parsed separately, so it may differ from VideoClips.Count.
        /// </summary>
        public int resultCount { get; set; }

        [IrVideoParserList("resultBegin", "resultNext", "resultEnd")]
        public List<VideoStartEndTime> VideoClips { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"resultCount = {resultCount}");
            sb.AppendLine($"Archived Periods:");
            // Only a null list prints the "No Clips" line; an empty list prints just the headers.
            if (VideoClips != null)
            {
                foreach (var vid in VideoClips)
                    sb.AppendLine(vid.ToString());
            }
            else
                sb.AppendLine("No Clips Available for this period");
            return sb.ToString();
        }
    }

    public class VideoStartEndTime
    {
        public VideoStartEndTime() { }
        /// <summary>
        /// Both times stay as the raw response strings and are never parsed, so sorting or
        /// comparing them works on text, not on time values.
        /// </summary>
        public string startTime { get; set; }
        public string endTime { get; set; }
        public override string ToString()
        {
            return $"{startTime} - {endTime}";
        }
    }

    #endregion
}
