/*
 * Defines the parameter objects for intercom call commands under a shared BaseCommand root that
 * XmlSerializer can handle polymorphically. Each subclass carries only the fields its command
 * needs, labelled for the property grid.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Axis2NPlugin;
using App.Integriti.Axis2N;
using IXLAVO.Util.Translation;

namespace Axis2NPlugin
{
    /// <summary>
    /// XmlSerializer accepts only the derived types listed here. A command subclass missing from
    /// this list cannot be serialized or deserialized through a BaseCommand reference. Two of the
    /// listed types are defined in OutputCommands.cs. BaseCommand itself has no members and serves
    /// as the common declared type.
    /// </summary>
    [XmlInclude(typeof(Axis2NCallNumberCommandData))]
    [XmlInclude(typeof(Axis2NAnswerCallCommandData))]
    [XmlInclude(typeof(Axis2NSetOutputStateCommandData))]
    [XmlInclude(typeof(Axis2NCallIntercomCommandData))]
    [XmlInclude(typeof(Axis2NEndCallCommandData))]
    [XmlInclude(typeof(Axis2NSwitchControlCommandData))]
    public class BaseCommand
    {
    }

    public class Axis2NCallIntercomCommandData : BaseCommand
    {
        [IRCategory("Command Settings")]
        [IRDisplayName("Destination")]
        [IRDescription("Initiates a call using a specified hostname. The hostname will be searched for within each intercom configuration in the Intercom System.\r\nOtherwise, if the hostname is not found on any Intercom Point, the Intercom System will be searched for an Intercom Point with a matching Serial Number to call.")]
        public string DestinationIntercomId { get; set; }
    }

    public class Axis2NCallNumberCommandData : BaseCommand
    {
        /// <summary>
        /// Free text with no format check here, so plain numbers and SIP URIs pass through exactly
        /// as typed.
        /// </summary>
        [IRCategory("Command Settings")]
        [IRDisplayName("Phone Number/SIP Account")]
        [IRDescription("The Phone Number/SIP account identifier to call. SIP calls take the form of sip:[user_id]@[domain]:[port], with port being optional.")]
        public string TargetNumber { get; set; }
    }

    public class Axis2NAnswerCallCommandData : BaseCommand
    {
        [IRCategory("Command Settings")]
        [IRDisplayName("Session Id")]
        [IRDescription("The Session ID of the call to answer.")]
        public string SessionId { get; set; }
    }

    public class Axis2NEndCallCommandData : BaseCommand
    {
        [IRCategory("Command Settings")]
        [IRDisplayName("Session Id")]
        [IRDescription("The Session ID of the call to end.")]
        public string SessionId { get; set; }
    }
}
