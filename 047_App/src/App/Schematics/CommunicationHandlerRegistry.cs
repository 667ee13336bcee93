using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// The communication handler kinds the client knows: each handler type with its settings class
    /// and, where the client has one, its editor control.
    /// </summary>
    public class CommunicationHandlerRegistry
    {
        public static CommunicationHandlerRegistry Instance { get; } = new CommunicationHandlerRegistry();

        private readonly List<CommunicationHandlerRegistration> registrations = new List<CommunicationHandlerRegistration>
        {
            new CommunicationHandlerRegistration(CommunicationHandlerType.EmailServiceSettings, typeof(EmailServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.TextMessageServiceSettings, typeof(TextMessageServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.MessageMediaTextMessageServiceSettings, typeof(MessageMediaTextMessageServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.ReviewReceiverServiceSettings, typeof(ReviewReceiverServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.ReviewSenderServiceSettings, typeof(ReviewSenderServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.XMLWebServiceServiceSettings, typeof(XMLWebServiceServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.DUIMServiceSettings, typeof(DUIMServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.PagerMessageService, typeof(PagerServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.ActiveDirectorySettings, typeof(ActiveDirectorySettings), typeof(EditActiveDirectorySettingsControl), null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.SchindlerIntegrationServiceSettings, typeof(SchindlerLiftIntegrationServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.SmartPhoneAppXMLServiceSettings, typeof(SmartPhoneXMLServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.WebInterface, typeof(WebInterfaceServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.SNMPReceiver, typeof(SNMPTrapReceiverServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.IPXmitService, typeof(IPXmitServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.EkoTekListenerService, typeof(EkoTekListenerSettings), typeof(EkoTekListenerSettingsControl), null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.CloudCredentialService, typeof(CloudCredentialServiceSettings), typeof(CloudCredentialSettingsEditor), null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.ModbusTcpSlaveService, typeof(ModbusTcpSlaveServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.VeldadexElevatorIntegrationServiceSettings, typeof(VeldadexElevatorIntegrationServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.RestApiServiceSettings, typeof(RestApiServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.SkytunnelWebRequestForwardingService, typeof(SkytunnelWebRequestForwarderSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.SkyCommandshipApiService, typeof(SkycommandshipServiceSettings), null, null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.Veldadex1000ElevatorIntegrationServiceSettings, typeof(Veldadex1KElevatorIntegrationServiceSettings), typeof(VeldadexServiceSettingsControl), null),
            new CommunicationHandlerRegistration(CommunicationHandlerType.SchindlerPORTIntegrationServiceSettings, typeof(SchindlerPORTIntegrationServiceSettings), null, null),
        };

        public IEnumerable<CommunicationHandlerRegistration> Registrations => registrations;

        /// <summary>Null for a handler type nothing registers.</summary>
        public CommunicationHandlerRegistration GetHandlerInfo(CommunicationHandlerType handlerType)
        {
            return registrations.FirstOrDefault(r => r.CommunicationHandlerType == handlerType);
        }

        /// <summary>The registration of the settings' own class, else of its nearest registered base class.</summary>
        public CommunicationHandlerRegistration GetHandlerInfo(CommunicationServiceSettings settings)
        {
            for (var t = settings.GetType(); t != null; t = t.BaseType)
            {
                var registration = registrations.FirstOrDefault(r => r.CommunicationServiceSettingsType == t);
                if (registration != null)
                    return registration;
            }
            return null;
        }
    }
}
