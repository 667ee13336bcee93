/*
 * Defines the parameter objects for output and switch commands. Both derive from BaseCommand and
 * appear in its XmlInclude list, so they serialize through a BaseCommand reference.
 */
using IXLAVO.Integration.Util;
using System;
using App.Integriti.Axis2N;
using IXLAVO.Util.Translation;

namespace Axis2NPlugin
{
    public class Axis2NSetOutputStateCommandData : BaseCommand
    {
        [IRCategory("Command Settings")]
        [IRDisplayName("Port Identifier")]
        [IRDescription("Select the port identifier for the output to control on the selected intercom station.")]
        public string PortIdentifier { get; set; }

        [IRCategory("Command Settings")]
        [IRDisplayName("Contact Status")]
        [IRDescription("Select the new status to set the selected output to.")]
        public bool Status { get; set; }
    }
    public class Axis2NSwitchControlCommandData : BaseCommand
    {
        /// <summary>
        /// A plain int with no range check here; the 1 to 4 in the description is not enforced by
        /// this class.
        /// </summary>
        [IRCategory("Command Settings")]
        [IRDisplayName("Switch Id")]
        [IRDescription("The identifier of the switch to control (typically 1 to 4).")]
        public int SwitchId { get; set; }

        [IRCategory("Command Settings")]
        [IRDisplayName("Action")]
        [IRDescription("The action being executed on the switch.")]
        public SwitchAction Action { get; set; }
    }
}
