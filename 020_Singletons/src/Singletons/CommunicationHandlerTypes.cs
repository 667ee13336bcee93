using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// The handler type a settings class is stored under (CommunicationService.HandlerType), the
    /// reverse of the settings-to-service choice in CommunicationServiceManager.createHandler.
    /// </summary>
    internal static class CommunicationHandlerTypes
    {
        static readonly Dictionary<Type, CommunicationHandlerType> types = new Dictionary<Type, CommunicationHandlerType>
        {
            { typeof(EmailServiceSettings), CommunicationHandlerType.EmailServiceSettings },
            { typeof(TextMessageServiceSettings), CommunicationHandlerType.TextMessageServiceSettings },
            { typeof(MessageMediaTextMessageServiceSettings), CommunicationHandlerType.MessageMediaTextMessageServiceSettings },
            { typeof(ReviewReceiverServiceSettings), CommunicationHandlerType.ReviewReceiverServiceSettings },
            { typeof(ReviewSenderServiceSettings), CommunicationHandlerType.ReviewSenderServiceSettings },
            { typeof(XMLWebServiceServiceSettings), CommunicationHandlerType.XMLWebServiceServiceSettings },
            { typeof(DUIMServiceSettings), CommunicationHandlerType.DUIMServiceSettings },
            { typeof(PagerServiceSettings), CommunicationHandlerType.PagerMessageService },
            { typeof(ActiveDirectorySettings), CommunicationHandlerType.ActiveDirectorySettings },
            { typeof(SchindlerLiftIntegrationServiceSettings), CommunicationHandlerType.SchindlerIntegrationServiceSettings },
            { typeof(SmartPhoneXMLServiceSettings), CommunicationHandlerType.SmartPhoneAppXMLServiceSettings },
            { typeof(WebInterfaceServiceSettings), CommunicationHandlerType.WebInterface },
            { typeof(SNMPTrapReceiverServiceSettings), CommunicationHandlerType.SNMPReceiver },
            { typeof(IPXmitServiceSettings), CommunicationHandlerType.IPXmitService },
            { typeof(EkoTekListenerSettings), CommunicationHandlerType.EkoTekListenerService },
            { typeof(CloudCredentialServiceSettings), CommunicationHandlerType.CloudCredentialService },
            { typeof(ModbusTcpSlaveServiceSettings), CommunicationHandlerType.ModbusTcpSlaveService },
            { typeof(VeldadexElevatorIntegrationServiceSettings), CommunicationHandlerType.VeldadexElevatorIntegrationServiceSettings },
            { typeof(RestApiServiceSettings), CommunicationHandlerType.RestApiServiceSettings },
            { typeof(SkytunnelWebRequestForwarderSettings), CommunicationHandlerType.SkytunnelWebRequestForwardingService },
            { typeof(SkycommandshipServiceSettings), CommunicationHandlerType.SkyCommandshipApiService },
            { typeof(Veldadex1KElevatorIntegrationServiceSettings), CommunicationHandlerType.Veldadex1000ElevatorIntegrationServiceSettings },
            { typeof(SchindlerPORTIntegrationServiceSettings), CommunicationHandlerType.SchindlerPORTIntegrationServiceSettings },
        };

        extension(CommunicationServiceSettings settings)
        {
            public CommunicationHandlerType ServiceType
            {
                get
                {
                    for (var t = settings.GetType(); t != null; t = t.BaseType)
                        if (types.TryGetValue(t, out var type))
                            return type;
                    return default(CommunicationHandlerType);
                }
            }
        }
    }
}
