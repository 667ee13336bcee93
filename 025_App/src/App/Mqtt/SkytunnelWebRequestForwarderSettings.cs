/*
 * Holds the settings for forwarding web requests through a sky tunnel, along with a destination
 * provider that maps users to message destinations. SkytunnelForwarderDefaults derives from
 * SkytunnelWebRequestForwarderSettings and only overrides the read-only service type name.
 * SkytunnelDestinationProvider turns a User into MessageDestinationDetails keyed by the user's
 * SkycommandUserId. It also accepts three destination types, each with its own validity rule.
 * HttpHeaderEntry is a name and raw value pair used by the forwarder settings' extra header list.
 * SkytunnelWebForwarderServiceData stores the tunnel's service path and security token.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace App.Mqtt
{
    /// <summary>
    /// The type converter lets a property editor expand instances into their individual properties.
    /// The derived class adds no settings beyond the base.
    /// </summary>
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class SkytunnelForwarderDefaults : IXLAVO.Integriti.Common.Communication.SkytunnelWebRequestForwarderSettings
    {
        public SkytunnelForwarderDefaults()
        { }

        /// <summary>
        /// Overrides the base's virtual get-only name with the same literal, so both classes report
        /// an identical service type name.
        /// </summary>
        public override string SkyServiceTypeName { get; } = "IR_Integriti_SkytunnelWebRequestForwarderSettings";

    }

    /// <summary>
    /// The class is sealed. Every check it makes dispatches on the runtime type of the
    /// MessageDestination it receives.
    /// </summary>
    public sealed class SkytunnelDestinationProvider : DestinationRetriever
    {
        public SkytunnelDestinationProvider()
        { }

        /// <summary>
        /// A new array is built on each read, so callers that modify it do not affect later reads.
        /// </summary>
        public override Type[] SupportedDestinationTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(ConstantMessageDestination),
                    typeof(FilterMessageDestination),
                    typeof(UserMessageDestination)
                };
            }
        }

        /// <summary>
        /// The returned delegate captures the destination, so each details object produced for a
        /// user points back to that destination.
        /// </summary>
        public override Func<User, MessageDestinationDetails> CreateDetailsFunc(
            MessageDestination destination)
        {
            return (User user) =>
            {
                // A null user or a null State is treated the same as an empty Guid, so none of
                // these cases dereferences State.
                bool hasNoSkycommandId = (user?.State?.SkycommandUserId ?? Guid.Empty) == Guid.Empty;
                MessageDestinationDetails result;
                if (hasNoSkycommandId)
                {
                    // With a null user, the ID argument is null and formats as an empty string.
                    // The delegate then returns null instead of throwing.
                    Log.Write(LogLevel.Warning, string.Format("User {0} does not have skycommand ID assigned. Not able to send message to IXLAVO Connect", user?.ID), Array.Empty<object>());
                    result = null;
                }
                else
                {
                    result = new MessageDestinationDetails(user.State.SkycommandUserId.ToString(), user, destination);
                }
                return result;
            };
        }
       
        /// <summary>
        /// Each type has its own rule: a constant destination needs non-whitespace text, and filter
        /// and user destinations need a non-zero ID. A null or any other type yields false.
        /// </summary>
        public override bool HasValidDestination(MessageDestination dest)
        {
            ConstantMessageDestination constantMessageDestination = dest as ConstantMessageDestination;
            bool result;
            if (constantMessageDestination == null)
            {
                FilterMessageDestination filterMessageDestination = dest as FilterMessageDestination;
                if (filterMessageDestination == null)
                {
                    UserMessageDestination userMessageDestination = dest as UserMessageDestination;
                    result = (userMessageDestination != null && userMessageDestination.UserID != 0L);
                }
                else
                {
                    result = filterMessageDestination.FilterID != 0L;
                }
            }
            else
            {
                result = !string.IsNullOrWhiteSpace(constantMessageDestination.Destination);
            }
            return result;
        }
      
    }

}

namespace IXLAVO.Integriti.Common.Communication
{
    public class SkytunnelWebRequestForwarderSettings : CommunicationServiceSettings, App.Mqtt.ISkySerialized, IDynamicPropertyVisibility
    {
        [IRCategory(category: "Basic Configuration")]
        [IRDescription("Forward using secure Https protocol. uncheck for HTTP only.")]
        [IRDisplayName("Use HTTPS")]
        public bool UseHttps { get; set; } = true;

        [IRDisplayName("Target HTTPS Port")]
        [IRDescription("Port Number for HTTPS")]
        [IRCategory(category: "Basic Configuration")]
        public int TargetHttpsPort { get; set; } = 443;

        [IRDescription("Port Number for HTTP")]
        [IRDisplayName("Target HTTP Port")]
        [IRCategory(category: "Basic Configuration")]
        public int TargetHttpPort { get; set; } = 80;

        [IRDisplayName("Target Service Path")]
        [IRDescription("Relevant URL path of target web service.")]
        [IRCategory(category: "Basic Configuration")]
        public string TargetServicePath { get; set; } = "/";

        /// <summary>
        /// This is the ceiling the setter clamps to. The backing field below starts at the same
        /// value.
        /// </summary>
        private const uint c_maxTheoreticalPacketSizeLimit = 65516u;

        private uint _skyPacketSizeLimit = 65516u;

        [IRDisplayName("Service Type Name")]
        [IRDescription("This is readonly")]
        [IRCategory(category: "Basic Configuration")]
        public virtual string SkyServiceTypeName { get; } = "IR_Integriti_SkytunnelWebRequestForwarderSettings";
       
        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing or reading this list, so headers are not
        /// carried through XML serialization of these settings.
        /// </summary>
        [IRDisplayName("Extra Default Http Headers")]
        [IRCategory(category: "Advanced Configuration")]
        [XmlIgnore]
        [IRDescription("Extra HTTP headers injected by this web forwarder, this will overwrite any originally existing headers")]
        public virtual List<App.Mqtt.HttpHeaderEntry> ExtraHttpHeaders { get; set; } = new List<App.Mqtt.HttpHeaderEntry>();

        public SkytunnelWebRequestForwarderSettings() { }

        [IRCategory(category: "Basic Configuration")]
        [IRDisplayName("IXLAVO Connect Device Serial Number")]
        [IRDescription("This is the Device Serial Number used by IXLAVO Connect. Cannot be changed")]
        [DoNotDuplicate]
        [ReadOnly(true)]
        public string SkySerial { get; set; }

        [IRDescription("Forward to this domain name or address")]
        [IRCategory(category: "Basic Configuration")]
        [IRDisplayName("Target Domain Name")]
        public string TargetDomainName { get; set; }

        /// <summary>
        /// The setter stores the smaller of the given value and 65516. For example, setting 70000
        /// stores 65516, and setting 1200 stores 1200. Zero is accepted unchanged.
        /// </summary>
        [IRDescription("Set limit on max packet payload length. (technical maximum = 65516)")]
        [IRDisplayName("Skytunnel Packet Length Limit")]
        [IRCategory(category: "Advanced Configuration")]
        public uint SkyPacketSizeLimit
        {
            get { return _skyPacketSizeLimit; }
            set { _skyPacketSizeLimit = Math.Min(value, c_maxTheoreticalPacketSizeLimit); }
        }

        [IRDisplayName("Skip Certificate Validation")]
        [IRCategory(category: "Basic Configuration")]
        [IRDescription("Skip Http Certificate validation. This option is only used when HTTPS is enabled")]
        public bool SkipCertificateCheck { get; set; }

        /// <summary>
        /// Every property name is reported as visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            return true;
        }
    }
}

namespace App.Mqtt
{
    /// <summary>
    /// A plain mutable pair. Both fields start null until they are set.
    /// </summary>
    public class HttpHeaderEntry
    {
        private string _name = null;
        private string _rawValue = null;

        public HttpHeaderEntry()
        {
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string RawValue
        {
            get => _rawValue;
            set => _rawValue = value;
        }

    }
}

namespace IXLAVO.Integriti.Common.Communication
{
    [Serializable]
    public class SkytunnelWebForwarderServiceData : App.Mqtt.ISkyConnectionSettings
    {
        public SkytunnelWebForwarderServiceData() { }

        [IRCategory(category: "Service Data")]
        [IRDisplayName("Skytunnel Service URL")]
        [ReadOnly(true)]
        [IRDescription("The Web Api's url path exposed by skytunnel.")]
        public string SkyConnectionServicePath { get; set; }

        /// <summary>
        /// Browsable(false) keeps the token out of property-grid style editors. It stays a normal
        /// settable property.
        /// </summary>
        [Browsable(false)]
        public string SkyConnectionSecurityToken { get; set; }
    }

}
