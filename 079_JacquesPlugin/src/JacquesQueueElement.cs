using System;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace JacquesPlugin
{
    /// <summary>
    /// A call queue entry under the names the plug-in's files give its fields (the call helpers,
    /// the persisted connection's call events and the command invoker each name the same call's
    /// ends and id their own way). The call id, description, queue type and caller name are the
    /// contract's own fields, so the host sees them.
    /// </summary>
    public class JacquesQueueElement : IntercomQueueElement
    {
        public object UserData { get => ElementIdentifer; set => ElementIdentifer = value as string; }
        public object cssCallId { get => UserData; set => UserData = value; }
        public string Description { get => ElementDescription; set => ElementDescription = value; }
        public QueueType QueueType { get => ElementQueueType; set => ElementQueueType = value; }
        public string FromDescription { get => ElementStationName; set => ElementStationName = value; }
        public string CallerName { get => FromDescription; set => FromDescription = value; }
        public object FromTag { get; set; }
        public object CallerAddress { get => FromTag; set => FromTag = value; }
        public object cmpFindEp { get => FromTag; set => FromTag = value; }
        public string ToDescription { get; set; }
        public string DestinationName { get => ToDescription; set => ToDescription = value; }
        public object TargetTag { get; set; }
        public object DestinationAddress { get => TargetTag; set => TargetTag = value; }
        public object cmpRmtFindEp { get => TargetTag; set => TargetTag = value; }
        public object Priority { get; set; }
        public string CallType { get; set; }
        public string CallHoldStatus { get; set; }
        public string CallEstablishedStatus { get; set; }
        public string CallDuration { get; set; }
        public string CallStatus { get; set; }
        public DateTime DateTime { get; set; }
        public bool Completed { get; set; }
    }
}
