/*
 * Command payloads for ExacqVision actions, either a PTZ preset number or a soft trigger name,
 * each a subclass of one empty base.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using PluginServices;
using IXLAVO.Util.Translation;

namespace ExacqPlugin
{
	/// <summary>
	/// XmlInclude lets XmlSerializer write and read both subclasses where the declared type is
	/// ExacqBaseCommand.
	/// </summary>
	[XmlInclude(typeof(ExacqDVRTriggerAlarmCommandData))]
	[XmlInclude(typeof(ExacqPTZPresetCommandData))]
	public class ExacqBaseCommand
	{
	}

	public class ExacqPTZPresetCommandData : ExacqBaseCommand
	{
		[IRCategory("Command Details")]
		[IRDisplayName("Ptz Value")]
		[IRDescription("The id of the Ptz Preset to run on the selected camera")]
		public uint PTZValue { get; set; }

	}
		
	public class ExacqDVRTriggerAlarmCommandData : ExacqBaseCommand
	{
		[IRCategory("Command Details")]
		[IRDisplayName("Trigger Name")]
		[IRDescription("The name of the Soft Trigger to be triggered")]
		public string TriggerName { get; set; }
		
	}
}
