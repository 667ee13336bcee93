/*
 * Holds the data shown and edited in the host's property grid for a Jacques intercom point, its
 * video stream and the commands that can be sent to it. The attributes on each property give its
 * grid category, label, description and read-only state. BaseCommand is the common parent of the
 * command payloads, and its XmlInclude list lets XmlSerializer read and write any listed subclass
 * wherever a BaseCommand is expected. The classes only carry values and run no checks, so ranges
 * and the tag, call ID and destination strings are left for the code that sends the command to
 * accept or reject.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using System.Net.Sockets;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Bindings;
using IXLAVO.Util.Translation;

namespace JacquesPlugin {
	/// <summary>
	/// Holds one intercom point's identity and reported status; Tag and Name are read-only in the
	/// grid, while State, Mode and Alarm remain editable there.
	/// </summary>
	public class JacquesIntercomPointData {
		[IRCategory("Intercom Details")]
		[Label("Tag")]
		[IRDescription("The tag of the selected Intercom Point, as configured in the Jacques System.")]
		[ReadOnly(true)]
		public string Tag { get; set; } = "";

		public JacquesIntercomPointData(string tag) {
			Tag = tag;
		}

		/// <summary>
		/// The parameterless constructor leaves Tag at its empty-string initializer rather than
		/// null, so callers reading Tag need no null check unless it is later set to null.
		/// </summary>
		public JacquesIntercomPointData() { }

		[IRCategory("Intercom Details")]
		[Label("Name")]
		[ReadOnly(true)]
		[IRDescription("The name associated with the selected Intercom Point.")]
		public string Name { get; set; }

		[IRCategory("State")]
		[Label("State")]
		[IRDescription("The current state of the selected Intercom Point.")]
		public string State { get; set; }

		[IRCategory("State")]
		[Label("Mode")]
		[IRDescription("The mode that the selected Intercom Point is currently in.")]
		public string Mode { get; set; }

		[IRCategory("State")]
		[Label("Alarm Name")]
		[IRDescription("The name of the alarm that the selected Intercom Point is currently in (if any).")]
		public string Alarm { get; set; }

		// What the intercom's tag events report besides its name and state (ReadPointData).
		public string Description { get; set; }

		public string Value { get; set; }
	}

	public class JacquesVideoDetails {
		[IRCategory("Video Streaming Details")]
		[Label("IP Address and Port")]
		[IRDescription("The IP Address and Port that the associated Intercom Point was last streaming video to. In the form [IpAddress]:[Port]")]
		public string ReceiveIPAndPort { get; set; }

		// "username:password" of the intercom's video back channel, read by the viewer.
		public string VideoBackChannelDetails { get; set; }
	}

	/// <summary>
	/// XmlSerializer writes and reads a subtype behind a BaseCommand reference only if that subtype
	/// is listed here, so each new command class needs its own XmlInclude line or serializing it
	/// fails.
	/// </summary>
	[XmlInclude(typeof(JacquesSetPropertyCommandData))]
	[XmlInclude(typeof(JacquesCallCommandData))]
	[XmlInclude(typeof(JacquesGroupCommandData))]
	[XmlInclude(typeof(JacquesAudioChannelCommandData))]
	[XmlInclude(typeof(JacquesAnnouncementCommandData))]
	[XmlInclude(typeof(JacquesCreateCallCommandData))]
	[XmlInclude(typeof(JacquesVolumeCommandData))]
	[XmlInclude(typeof(JacquesBooleanCommandData))]
	[XmlInclude(typeof(JacquesActivateRelayCommandData))]
	[XmlInclude(typeof(JacquesControlCallCommandData))]
	[XmlInclude(typeof(JacquesForwardCallCommandData))]
	[XmlInclude(typeof(JacquesAudioGainCommandData))]
	[XmlInclude(typeof(JacquesActivateButtonFunctionCommandData))]
	public class BaseCommand {
	}

	/// <summary>
	/// Property and Value are free text with no checking here, so a misspelt property name or a bad
	/// value passes through unchanged.
	/// </summary>
	public class JacquesSetPropertyCommandData : BaseCommand {
		[IRCategory("Property Change Details")]
		[Label("Property Name")]
		[IRDescription("The name of the Jacques property to set the value of. See the Jacques Documentation for more details on available properties for Tags and the values they can be set to.")]
		public string Property { get; set; }

		[IRCategory("Property Change Details")]
		[Label("Value")]
		[IRDescription("The new value to set the selected property of the selected Jacques Tag to. See the Jacques Documentation for more details on the possible values for the selected property.")]
		public string Value { get; set; }
	}

	/// <summary>
	/// Being uint, Channel cannot be negative, and it defaults to 0 when not set.
	/// </summary>
	public class JacquesAudioChannelCommandData : BaseCommand {
		[IRCategory("Audio Settings")]
		[Label("Audio Channel")]
		[IRDescription("The channel number of the Audio Channel to set the selected Intercom Point to be using. Select channel number must be available or command will not work.")]
		public uint Channel { get; set; }
	}

	/// <summary>
	/// CallDirection defaults to the enum's zero value unless it is set, so a new command uses that
	/// direction.
	/// </summary>
	public class JacquesCreateCallCommandData : BaseCommand {
		[IRCategory("Call Settings")]
		[Label("Destination")]
		[IRDescription("The Destination for the call to be created. The following options are valid:\r\nThe Tag of the Intercom to call - This must be the tag of a valid, online Intercom.\r\nThe Host Name of the Workstation to create a call to/from - This workstation must be configured in the \'Workstation To Tag Map\' of the Intercom System.\r\nIf left blank, the call will be created from the HLI to the selected Intercom Point.")]
		public string Destination { get; set; }

		[Label("Call Direction")]
		[IRCategory("Call Settings")]
		[IRDescription("Select the direction for this call to be created - Either from the selected Intercom Point to the Destination, or from the Destination to the selected Intercom Point.")]
		public CallDirection CallDirection { get; set; }
	}

	public class JacquesControlCallCommandData : BaseCommand {
		[IRCategory("Call Settings")]
		[IRDescription("The ID of the Jacques Call to Control. The value entered must be the ID of a call currently in the Jacques Call Queue. If left blank will control the first call in the Jacques Call Queue from the selected Intercom/s.")]
		[Label("Call Id")]
		public string CallId { get; set; }
	}

	/// <summary>
	/// Inherits Destination and CallDirection, so an announcement is also a
	/// JacquesCreateCallCommandData, and an is or as check for that base type matches announcements
	/// too unless the announcement type is tested first.
	/// </summary>
	public class JacquesAnnouncementCommandData: JacquesCreateCallCommandData {
		[IRCategory("Call Settings")]
		[Label("Annunciator")]
		[IRDescription("The tag of the Annunciator to use as the source of the announcement audio.")]
		public string Annunciator { get; set; }
	}

	/// <summary>
	/// TargetIntercom is a plain string; an empty value is kept as entered and not replaced with
	/// any tag.
	/// </summary>
	public class JacquesGroupCommandData : BaseCommand {
		[IRCategory("Call Settings")]
		[Label("Target Intercom")]
		[IRDescription("The target intercom that will be making the Group Call.The following options are valid:\r\nThe Tag of the Intercom to call - This must be the tag of a valid, online Intercom.\r\nThe Host Name of the Workstation to create a call to/from - This workstation must be configured in the \'Workstation To Tag Map\' of the Intercom System.\r\nIf left blank, the call will be created from the HLI to the selected Intercom Point.")]
		public string TargetIntercom { get; set; }
	}

	/// <summary>
	/// Volume is an int with no range enforced here, and it defaults to 0.
	/// </summary>
	public class JacquesVolumeCommandData : BaseCommand {
		[IRCategory("Call Settings")]
		[Label("Volume")]
		[IRDescription("The value to set the call volume for the selected Intercom Point to")]
		public int Volume { get; set; }
	}

	/// <summary>
	/// Gain is separate from the call volume above and, like it, defaults to 0 with no bounds
	/// checked in this class.
	/// </summary>
	public class JacquesAudioGainCommandData : BaseCommand {
		[IRCategory("Audio Settings")]
		[Label("Audio Gain (Volume)")]
		[IRDescription("The value to set the audio gain (or volume) for the audio playback of the selected Intercom Point to.")]
		public int Gain { get; set; }
	}

	/// <summary>
	/// Enabled defaults to false, so a command sent without it being set disables the chosen
	/// setting.
	/// </summary>
	public class JacquesBooleanCommandData : BaseCommand {
		[IRCategory("Intercom Settings")]
		[Label("Enabled/Disabled")]
		[IRDescription("Check to enable the selected Intercom Setting and uncheck to disable the selected Intercom Setting")]
		public bool Enabled { get; set; }
	}

	/// <summary>
	/// Inherits CallId, so a forward command also matches checks for JacquesControlCallCommandData,
	/// and the order of type tests decides which handler takes it.
	/// </summary>
	public class JacquesForwardCallCommandData : JacquesControlCallCommandData {
		[IRCategory("Call Change Settings")]
		[Label("Forward To")]
		[IRDescription("Select the Tag of the Intercom Point to forward the currently connected call on the selected Intercom Point to.\r\nIf no call is currently connected on the selected Intercom Point or there is no online Intercom Point with the given Tag, nothing will happen.")]
		public string ForwardToTag { get; set; }
	}

	public class JacquesActivateButtonFunctionCommandData : BaseCommand {
		[IRCategory("Relay Settings")]
		[Label("Button Function")]
		[IRDescription("The button to control on the selected Intercom")]
		public ButtonType Button { get; set; }

		/// <summary>
		/// Being a byte, Value can only range from 0 to 255 and defaults to 0.
		/// </summary>
		[Label("Value")]
		[IRCategory("Relay Settings")]
		[IRDescription("Select the desired value to send to the selected button function.")]
		public byte Value { get; set; }
	}
}
