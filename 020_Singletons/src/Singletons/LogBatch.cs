namespace Singletons
{
    /// <summary>
    /// One batch of a lift deck's access log stream: the header naming the stream's event type
    /// ("deck/clientId/eventType") and the batch's entries as JSON.
    /// </summary>
    public class LogBatch
    {
        public LogBatchHeader Header { get; set; }

        public string Json { get; set; }
    }

    public class LogBatchHeader
    {
        public string Type { get; set; }
    }
}
