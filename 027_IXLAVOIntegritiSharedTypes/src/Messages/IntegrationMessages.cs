using System;
using System.Collections.Generic;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>Where a request goes: the server instance that hosts the integration.</summary>
    public class MessageRoutingInfo
    {
        public Guid Destination { get; set; }
    }

    /// <summary>Asks an integration to move a PTZ camera to one of its presets.</summary>
    public class IntegrationGoToPresetMsg : IntegrationRequestMessageBase
    {
        public string PresetId { get; set; }
        // Names the scheduler's task actions use for TargetServer and DeviceId.
        [System.Xml.Serialization.XmlIgnore] public Guid IntegrationInstanceID { get => TargetServer; set => TargetServer = value; }
        [System.Xml.Serialization.XmlIgnore] public Guid DeviceID { get => DeviceId; set => DeviceId = value; }
    }

    /// <summary>Asks an integration to run one of its commands on a device.</summary>
    public class IntegrationInvokeCommandMsg : IntegrationRequestMessageBase
    {
        public Guid CommandID { get; set; }
        public long CommandId { get; set; }
        public string CommandData { get; set; }
        public Guid ReferencePluginID { get; set; }
        public Guid ReferenceServerID { get; set; }
        [System.Xml.Serialization.XmlIgnore] public Guid DeviceID { get => DeviceId; set => DeviceId = value; }
        /// <summary>Also record the command as a review (by Actor).</summary>
        public bool LogReview { get; set; }
        public Actor Actor { get; set; }
    }

    /// <summary>Asks an integration to export footage of its devices (the targets) between two times.</summary>
    public class IntegrationExportFootageMsg : IntegrationRequestMessageBase
    {
        public int Command { get; set; }
        public MessageRoutingInfo RoutingInfo { get; set; } = new MessageRoutingInfo();
        public List<TypedIdentifier> Targets { get; set; } = new List<TypedIdentifier>();
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }

        public void AddTarget(TypedIdentifier target)
        {
            Targets.Add(target);
        }
    }

    /// <summary>The outcome of an export: whether it worked, why not, and the exported data.</summary>
    public class IntegrationExportFootageReply : IntegrationReplyMessageBase
    {
        public byte[] ExportData { get; set; }
        public string FileExtension { get; set; }
        // Names the scheduler's task actions use for IsSuccess, ErrorResponse and ExportData.
        [System.Xml.Serialization.XmlIgnore] public bool Status { get => IsSuccess; set => IsSuccess = value; }
        [System.Xml.Serialization.XmlIgnore] public string Detail { get => ErrorResponse; set => ErrorResponse = value; }
        [System.Xml.Serialization.XmlIgnore] public byte[] ExportDataItems { get => ExportData; set => ExportData = value; }
    }
}
