/*
 * Defines the command payloads sent to the NVR, each derived from BaseCommand so they can be
 * serialized polymorphically. Properties carry Category and DisplayName attributes, which property
 * grids use, plus IRDisplayName text describing the field. One parameter class holds values in
 * string form and stands outside the BaseCommand hierarchy.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using App.Metadata;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    #region Commands

    #region PTZ

    /// <summary>
    /// PtzId is a free string with no format check, so an empty or null id passes through as is.
    /// </summary>
    public class IRVideoNVRPtzCommandData : BaseCommand
    {
        [Category("Command Details")]
        [DisplayName("Ptz Id")]
        [IRDisplayName("The Id of the Ptz Preset/Pattern to run on the selected camera")]
        public string PtzId { get; set; }
    }
    /// <summary>
    /// Adds no members, so it carries only the inherited PtzId, and its distinct type is what
    /// separates a tour from a plain preset or pattern.
    /// </summary>
    public class IRVideoNVRPtzTourCommandData : IRVideoNVRPtzCommandData
    {
    }
    #endregion
    #region Alarm Output

    /// <summary>
    /// Set chooses enable or disable, and OutputId picks the output; nothing here checks the id
    /// against the device's output count.
    /// </summary>
    public class IRVideoControlOutputCommandData : BaseCommand
    {
        [IRDisplayName("Set to true to enable the selected Alarm Output. Set to false to disable the Alarm Output.")]
        [DisplayName("Control Alarm Output")]
        [Category("Command Details")]
        public bool Set { get; set; }

        [DisplayName("Alarm Output Id")]
        [Category("Command Details")]
        [IRDisplayName("Specify the Id of the Alarm Output to enable on the connected device.")]
        public int OutputId { get; set; }
    }
    /// <summary>
    /// Not a BaseCommand, so it is absent from the XmlInclude list, and it keeps both the output id
    /// and the control flag as strings rather than int and bool.
    /// </summary>
    public class IrVideoNvrControlOutputParameters
    {
        public IrVideoNvrControlOutputParameters(string outputId, string controlFlag)
        {
            OutputId = outputId;
            ControlFlag = controlFlag;
        }
        public string OutputId { get; set; }
        public string ControlFlag { get; set; }
    }
    #endregion
    #region Recording

    public class IRVideoNVRControlRecordingCommandData : BaseCommand
    {
        [DisplayName("Start Recording")]
        [Category("Command Details")]
        [IRDisplayName("Set to True to start recording, or to False to stop recording.")]
        public bool StartRecording { get; set; }
    }
    #endregion
    #region Active Deterrrence
    /// <summary>
    /// Has no properties, so the command type alone carries the request.
    /// </summary>
    public class IRVideoNVRControlActiveDeterrenceCommandData : BaseCommand
    {
    }
    #endregion
    #region White Light
    public class IRVideoNVRControlWhiteLightCommandData : BaseCommand
    {
        [DisplayName("Turn On")]
        [IRDisplayName("Set to True to turn on the White Light for the selected camera. Setting to False will turn off of the White Light.")]
        [Category("Command Details")]
        public bool TurnOn { get; set; }

        /// <summary>
        /// No range is declared, so zero or negative seconds are accepted here unchanged.
        /// </summary>
        [Category("Command Details")]
        [DisplayName("Duration (s)")]
        [IRDisplayName("Set the number of seconds to turn the white light on for.")]
        public int DurationS { get; set; }
    }
    #endregion
    #region Day Night Mode
    public class IRVideoNVRControlDayNightModeCommandData : BaseCommand
    {
        /// <summary>
        /// Stores the DayNightMode enum value directly, so the allowed choices are that enum's
        /// members.
        /// </summary>
        [Category("Command Details")]
        [IRDisplayName("Set the Day Night mode on the selected camera to assign a vision filter.")]
        [DisplayName("Day Night Mode")]
        public DayNightMode Mode { get; set; }
    }
    #endregion
    #region Audible Alarm

    public class IRVideoNVRControlAudibleAlarmCommandData : BaseCommand
    {
        [IRDisplayName("Select the audio file ID to play for the Audio Alarm.")]
        [DisplayName("Audio File ID")]
        [Category("Command Details")]
        public int FileId { get; set; }
        /// <summary>
        /// Range(1,100) is enforced only where DataAnnotations validation runs; a plain setter call
        /// still accepts 0 or 500.
        /// </summary>
        [IRDisplayName("Select the amount of times to play the selected Audio Alarm.")]
        [Range(1,100)]
        [DisplayName("Cycle Amount")]
        [Category("Command Details")]
        public int Cycle { get; set; }
    }
    #endregion

    #endregion
}
