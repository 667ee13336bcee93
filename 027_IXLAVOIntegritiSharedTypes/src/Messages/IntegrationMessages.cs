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
    public class IntegrationGoToPresetMsg : Message
    {
        public Guid IntegrationInstanceID { get; set; }
        public string PresetId { get; set; }
        public Guid DeviceID { get; set; }
    }

    /// <summary>Asks an integration to run one of its commands on a device.</summary>
    public class IntegrationInvokeCommandMsg : Message
    {
        public Guid CommandID { get; set; }
        public string CommandData { get; set; }
        public Guid ReferencePluginID { get; set; }
        public Guid ReferenceServerID { get; set; }
        public Guid DeviceID { get; set; }
        public bool LogReview { get; set; }
    }

    /// <summary>Asks an integration to export footage of its devices (the targets) between two times.</summary>
    public class IntegrationExportFootageMsg : Message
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
    public class IntegrationExportFootageReply : Message
    {
        public bool Status { get; set; }
        public string Detail { get; set; }
        public byte[] ExportDataItems { get; set; }
    }
}
