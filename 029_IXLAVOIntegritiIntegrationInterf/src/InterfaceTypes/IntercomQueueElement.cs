namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// One entry of an intercom's call queue, as a plugin reports it through
    /// IIntercomInterface.NotifyQueueUpdate.
    /// </summary>
    public class IntercomQueueElement
    {
        public IntercomQueueElement()
        {
        }

        public QueueType ElementQueueType { get; set; }
        public string ElementIdentifer { get; set; }
        public string ElementDescription { get; set; }
        public string ElementStationName { get; set; }
        public string ElementLogName { get; set; }
        public string ElementInfo { get; set; }
        public string ElementSetupData { get; set; }
        public string ElementMessage1 { get; set; }
        public string ElementMessage2 { get; set; }
        public string ElementMessage3 { get; set; }
        public string ElementMessage4 { get; set; }
        public string ElementMessage5 { get; set; }

        // The intercom plug-in (073): the call's summary line, and whether the call has ended.
        public string ElementDetail3 { get; set; }
        public bool ElementComplete { get; set; }
    }
}
