using IXLAVO.Integration.Util;
using System;
using App.Integriti.Axis2N;
using IXLAVO.Util.Translation;

namespace Axis2NPlugin
{
    /// <summary>
    /// Sets one output on an intercom; Status true and false are the two contact states.
    /// </summary>
    public class Axis2NSetOutputStateCommandData : BaseCommand
    {
        [DisplayCategory("Command Settings")]
        [IRDisplayName("Port Identifier")]
        [DisplayText("Select the port identifier for the output to control on the selected intercom station.")]
        public string PortIdentifier { get; set; }

        [DisplayCategory("Command Settings")]
        [IRDisplayName("Contact Status")]
        [DisplayText("Select the new status to set the selected output to.")]
        public bool Status { get; set; }
    }
    /// <summary>
    /// SwitchId is a plain int with no range check here, so values outside the usual 1 to 4 are
    /// passed on unchanged.
    /// </summary>
    public class Axis2NSwitchControlCommandData : BaseCommand
    {
        [DisplayCategory("Command Settings")]
        [IRDisplayName("Switch Id")]
        [DisplayText("The identifier of the switch to control (typically 1 to 4).")]
        public int SwitchId { get; set; }

        [DisplayCategory("Command Settings")]
        [IRDisplayName("Action")]
        [DisplayText("The action being executed on the switch.")]
        public SwitchAction Action { get; set; }
    }
}
