using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IXLAVO.ORM;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// A request to the integration server that hosts a device: TargetServer names that server
    /// (Guid.Empty: every server), DeviceId the integrated device. The receiver attaches its session
    /// and reads the device from it; the answer goes back through Message.Reply.
    /// </summary>
    public abstract class IntegrationRequestMessageBase : Message
    {
        public Guid TargetServer { get; set; }
        public Guid DeviceId { get; set; }

        [NonSerialized] private ISession session;
        [NonSerialized] private IntegratedDevice integratedDevice;

        public void AttachSession(ISession session)
        {
            this.session = session;
            integratedDevice = null;
        }

        /// <summary>The device named by DeviceId, loaded from the attached session (null without one).</summary>
        [XmlIgnore]
        public IntegratedDevice IntegratedDevice => integratedDevice ?? (integratedDevice = session?.GetObject<IntegratedDevice>(DeviceId));
    }

    /// <summary>The answer to an integration request: whether it worked and, if not, why.</summary>
    public abstract class IntegrationReplyMessageBase : Message
    {
        public bool IsSuccess { get; set; }
        public string ErrorResponse { get; set; }
    }

    public class IntegrationKnownPluginsMsg : IntegrationRequestMessageBase { }

    public class IntegrationKnownPluginsReply : Message
    {
        public List<(Guid pluginTypeId, string pluginName)> KnownPlugins { get; set; } = new List<(Guid pluginTypeId, string pluginName)>();

        public void AddPlugins(List<(Guid pluginTypeId, string pluginName)> plugins)
        {
            KnownPlugins.AddRange(plugins);
        }
    }

    public class IntegrationRefreshDeviceMsg : IntegrationRequestMessageBase { }
    public class IntegrationRefreshDeviceReply : IntegrationReplyMessageBase { }

    public class IntegrationRefreshChildDevicesMsg : IntegrationRequestMessageBase
    {
        public RefreshChildDevicesBehaviour RefreshChildDevicesBehaviour { get; set; }
    }
    public class IntegrationRefreshChildDevicesReply : IntegrationReplyMessageBase { }

    public class IntegrationRestartPersistedConnectionMsg : IntegrationRequestMessageBase { }
    public class IntegrationResynchroniseEntitiesMsg : IntegrationRequestMessageBase { }

    public class IntegrationInvokeCommandReply : IntegrationReplyMessageBase { }

    /// <summary>An intercom command; CommandType says which.</summary>
    public abstract class IntercomCommandMsg : IntegrationRequestMessageBase
    {
        public enum IntercomCommandType
        {
            StartCall,
            CancelCall,
            AcknowledgeCall,
            DoorUnlock,
            DoorRelease,
            StartCallBetweenIntercoms,
            TransferCallToAnotherIntercom,
            PlayVoiceFileOnIntercom,
            HoldCall,
            StartMonitorPoint,
            SimulatePTTButton,

            // The application server's intercom service names the same commands so.
            InitialiseIncomingIntercomCall = StartCall,
            AnswerIntercomCall = AcknowledgeCall,
            EndIntercomCall = CancelCall,
            LockIntercomDoor = DoorRelease,
            UnlockIntercomDoor = DoorUnlock,
            ForwardCall = TransferCallToAnotherIntercom
        }

        public IntercomCommandType CommandType { get; set; }
    }

    public class IntercomCallCommandMsg : IntercomCommandMsg
    {
        public string OriginatorId { get; set; }
        public string CallToWorkstationId { get; set; }

        /// <summary>The application server's names for the originator and the workstation.</summary>
        public object CallId { get => OriginatorId; set => OriginatorId = value?.ToString(); }
        public string WorkstationHostName { get => CallToWorkstationId; set => CallToWorkstationId = value; }
    }

    public class AdvancedIntercomCallCommandMsg : IntercomCommandMsg
    {
        public string OriginatorId { get; set; }
        public Guid NewOriginatorIntercomDeviceId { get; set; }

        public object CallId { get => OriginatorId; set => OriginatorId = value?.ToString(); }

        /// <summary>The intercom a call is forwarded to, as the application server names it.</summary>
        public string ForwardTo
        {
            get => NewOriginatorIntercomDeviceId.ToString();
            set => NewOriginatorIntercomDeviceId = Guid.TryParse(value, out Guid id) ? id : Guid.Empty;
        }
    }

    public class IntercomDoorCommandMsg : IntercomCommandMsg { }

    public class IntercomVolumeCommandMsg : IntegrationRequestMessageBase
    {
        public int Volume { get; set; }

        public int VolumePercentage { get => Volume; set => Volume = value; }
    }

    public class IntercomSimulateButtonCommandMsg : IntercomCommandMsg
    {
        public int Button { get; set; }

        /// <summary>Pressed (1) or released (0), as the application server sends it.</summary>
        public bool ButtonState { get => Button != 0; set => Button = value ? 1 : 0; }
    }

    public class IntegrationGenerateExternalCredentialMsg : IntegrationRequestMessageBase
    {
        public bool UseSession { get; set; }
        public long AssociatedUserId { get; set; }
        public GenerateExternalCredentialParams Params { get; set; }
        public Guid UpdateExternalCredentialSessionId { get; set; }
        public Guid ExistingCardId { get; set; }
    }
    public class IntegrationGenerateExternalCredentialReply : IntegrationReplyMessageBase
    {
        public ExternalCredentialSummary GeneratedCredentialSummary { get; set; }
        public DateTimeOffset SessionExpiry { get; set; }
    }

    public class IntegrationRemoveExternalCredentialInvitationMsg : IntegrationRequestMessageBase
    {
        public Guid UpdateExternalCredentialSessionId { get; set; }
        public Guid CardId { get; set; }
        public Guid ExternalCredentialId { get; set; }
    }
    public class IntegrationRemoveExternalCredentialInvitationReply : IntegrationReplyMessageBase
    {
        public DateTimeOffset SessionExpiry { get; set; }
    }

    public class IntegrationCloseExternalCredentialUpdateSessionMsg : IntegrationRequestMessageBase
    {
        public Guid UpdateExternalCredentialSessionId { get; set; }
        public bool PersistSession { get; set; }
    }
    public class IntegrationCloseExternalCredentialUpdateSessionReply : IntegrationReplyMessageBase
    {
        public Guid CardId { get; set; }
    }

    public class IntegrationVerifyExternalCredentialMsg : IntegrationRequestMessageBase
    {
        public Guid ExternalCredentialId { get; set; }
        public Guid ExternalCredentialSessionId { get; set; }
        public int RequiredScanQuality { get; set; }
        public bool UseSession { get; set; }
        public bool ExactMatch { get; set; }
        public bool IncludeDetails { get; set; }
    }
    public class IntegrationVerifyExternalCredentialReply : IntegrationReplyMessageBase
    {
        public bool VerifyResult { get; set; }
    }

    public class IntegrationSendExternalCredentialMsg : IntegrationRequestMessageBase
    {
        public Guid ExternalCredentialDataId { get; set; }
    }
    public class IntegrationSendExternalCredentialReply : IntegrationReplyMessageBase
    {
        public string InvitationCode { get; set; }
    }

    public class IntegrationStartUpdateExternalCredentialMsg : IntegrationRequestMessageBase
    {
        public bool UseSession { get; set; }
        public long AssociatedUserId { get; set; }
        public Guid ExistingCardId { get; set; }
        public string DesiredCardNumber { get; set; }
    }
    public class IntegrationStartUpdateExternalCredentialSessionReply : IntegrationReplyMessageBase
    {
        public Guid SessionId { get; set; }
        public DateTimeOffset SessionExpiry { get; set; }
        public List<ExternalCredentialSummary> ExistingCredentials { get; set; }
    }

    public class IntegrationKeepCredentialSessionAliveMsg : IntegrationRequestMessageBase
    {
        public Guid SessionId { get; set; }
    }
    public class IntegrationKeepCredentialSessionAliveReply : IntegrationReplyMessageBase
    {
        public DateTimeOffset SessionExpiry { get; set; }
    }

    public class IntegrationTestEntityImportMsg : IntegrationRequestMessageBase
    {
        public string SerialisedImportSettings { get; set; }
        public string SerialisedDeviceSettings { get; set; }
    }
    public class IntegrationTestEntityImportReply : IntegrationReplyMessageBase
    {
        public string SerialisedImportResult { get; set; }
    }
}
