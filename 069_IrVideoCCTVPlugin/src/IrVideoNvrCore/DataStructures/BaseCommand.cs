/*
 * Serves as the common base type for command payloads, and its XmlInclude list lets XmlSerializer
 * read and write a BaseCommand-typed value that holds any of the listed subtypes.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// A new command class must be added to this list, or XmlSerializer will throw when it meets
    /// that type through a BaseCommand reference.
    /// </summary>
    [XmlInclude(typeof(IRVideoControlOutputCommandData))]
    [XmlInclude(typeof(IRVideoNVRPtzTourCommandData))]
    [XmlInclude(typeof(IRVideoNVRControlRecordingCommandData))]
    [XmlInclude(typeof(IRVideoNVRControlDayNightModeCommandData))]
    [XmlInclude(typeof(IRVideoNVRControlAudibleAlarmCommandData))]
    [XmlInclude(typeof(IRVideoNVRControlActiveDeterrenceCommandData))]
    [XmlInclude(typeof(IRVideoNVRPtzCommandData))]
    [XmlInclude(typeof(IRVideoNVRControlWhiteLightCommandData))]
    public class BaseCommand
    {
    }
}
