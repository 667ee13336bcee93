/*
 * Base type for the settings of each communication service handler, with a factory that builds a
 * subtype and applies its defaults. Subtypes are listed with XmlInclude so XmlSerializer can write
 * and read them through this base type, which means a new subtype needs its own entry here. ID,
 * Name, Site and Enabled are left out of the XML, so after loading they must be filled in from
 * elsewhere. CreateWithInitialConfig runs the subtype's constructor first and then
 * SetInitialConfig, so overrides can see and change the constructor's defaults.
 */
using System;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Common.Communication
{
    [Serializable]
    [XmlInclude(typeof(ReviewReceiverServiceSettings))]
    [XmlInclude(typeof(DUIMServiceSettings))]
    [XmlInclude(typeof(SchindlerLiftIntegrationServiceSettings))]
    [XmlInclude(typeof(SmartPhoneXMLServiceSettings))]
    [XmlInclude(typeof(PagerServiceSettings))]
    [XmlInclude(typeof(ActiveDirectorySettings))]
    [XmlInclude(typeof(MessageMediaTextMessageServiceSettings))]
    [XmlInclude(typeof(TextMessageServiceSettings))]
    [XmlInclude(typeof(EmailServiceSettings))]
    [XmlInclude(typeof(XMLWebServiceServiceSettings))]
    [XmlInclude(typeof(ReviewSenderServiceSettings))]
    [XmlInclude(typeof(CommunicationServiceConnectionSettings))]
    [XmlInclude(typeof(CloudCredentialServiceSettings))]
    [XmlInclude(typeof(SkycommandshipServiceSettings))]
    [XmlInclude(typeof(SkytunnelWebRequestForwarderSettings))]
    [XmlInclude(typeof(Veldadex1KElevatorIntegrationServiceSettings))]
    [XmlInclude(typeof(RestApiServiceSettings))]
    [XmlInclude(typeof(SchindlerPORTIntegrationServiceSettings))]
    [XmlInclude(typeof(VeldadexElevatorIntegrationServiceSettings))]
    [XmlInclude(typeof(SNMPTrapReceiverServiceSettings))]
    [XmlInclude(typeof(WebInterfaceServiceSettings))]
    [XmlInclude(typeof(IPXmitServiceSettings))]
    [XmlInclude(typeof(ModbusTcpSlaveServiceSettings))]
    [XmlInclude(typeof(EkoTekListenerSettings))]
    public class CommunicationServiceSettings
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create this type when loading.
        /// </summary>
        public CommunicationServiceSettings()
        {
        }
        [XmlIgnore]
        public Guid ID { get; set; }

        [XmlIgnore]
        public string Name { get; set; }

        [XmlIgnore]
        public SiteKeyword Site { get; set; }

        /// <summary>Whether the handler's row is enabled (its run mode is not Disabled).</summary>
        [XmlIgnore]
        public bool Enabled { get; set; }

        /// <summary>
        /// Used to set default server settings
        /// </summary>
        public virtual void SetInitialConfig()
        {
        }

        public static CommunicationServiceSettings CreateWithInitialConfig(Type serviceType)
        {
            // serviceType must derive from this class and have a public parameterless constructor;
            // otherwise Activator or the cast throws.
            CommunicationServiceSettings serviceSettings = (CommunicationServiceSettings)Activator.CreateInstance(serviceType);
            serviceSettings.SetInitialConfig();
            return serviceSettings;
        }
    }
}
