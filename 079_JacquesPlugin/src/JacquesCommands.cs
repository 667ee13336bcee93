/*
 * Defines the parameter classes for two plugin commands. One names a relay and the state to drive
 * it to. The other describes a call operation by command type, source tag, target tag and call
 * type. Each property carries category, description and display-name attributes that group it and
 * give it a label and help text.
 */
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Linq;
using System.Security;
using JacquesPlugin;
using Bindings;
using IXLAVO.Util.Translation;

namespace JacquesPlugin
{
	/// <summary>
	/// Parameters for a relay command. Both values are plain auto-properties that stay at their
	/// defaults of 0 and false until set.
	/// </summary>
	public class JacquesActivateRelayCommandData : BaseCommand
	{
		public JacquesActivateRelayCommandData() { }

		/// <summary>
		/// RelayNumber is unsigned, so a negative relay number cannot be expressed.
		/// </summary>
		[IRCategory("Relay Settings")]
		[IRDescription("The number identifying the relay on the selected Intercom Point to control")]
		[IRDisplayName("Relay Number")]
        public uint RelayNumber { get; set; }

		[IRCategory("Relay Settings")]
		[IRDescription("The new state to set the selected relay to: True => Energise, False => De-energise")]
		[IRDisplayName("Relay State")]
        public bool RelayState { get; set; }
	}

    /// <summary>
    /// Adds call-specific settings to the members inherited from JacquesControlCallCommandData. The
    /// tag strings default to null and are not checked here, so a blank or null tag passes through
    /// unchanged.
    /// </summary>
    public class JacquesCallCommandData : JacquesControlCallCommandData
    {
        public JacquesCallCommandData() { }

        [IRCategory("Call Command Settings")]
        [IRDescription("The type of call command to send to Jacques System.\r\nOne of: Create Call, Answer Call, End Call, Forward Call or Hold Call.")]
        [IRDisplayName("Call Command Type")]
		public JacquesCallCommandType CommandType { get; set; }

        [IRCategory("Call Command Settings")]
		[IRDescription("The tag associated with the Intercom Point to have the selected call command go from.\r\nLeave blank to go from the tag associated with the Jacques Plugin HLI.")]
        [IRDisplayName("Tag From")]
        public string TagFrom { get; set; }

        [IRCategory("Call Command Settings")]
		[IRDescription("The tag associated with the Intercom Point to have the selected call command go to.\r\nLeave blank to interact with current/next call on the Intercom Point associated with the 'Tag From' if one is available")]
        [IRDisplayName("Tag To")]
        public string TagTo { get; set; }

        [IRCategory("Call Command Settings")]
		[IRDescription("If using the Create Call Command, select the type of call to create. See the Jacques Plugin Release Notes for more details on the exact functionality of each Call Type.")]
        [IRDisplayName("Call Type")]
        public JacquesCallType CallType { get; set; }
    }
}
