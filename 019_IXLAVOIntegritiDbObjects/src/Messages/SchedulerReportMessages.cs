namespace IXLAVO.Integriti.DbObjects.Messages
{
    using System;
    using IXLAVO.ORM;

    /// <summary>
    /// Asks the report service to run a scheduled report; carries the serialized report action.
    /// </summary>
    [Serializable]
    public class SchedulerReportRequestMessage : Message
    {
        public SchedulerReportRequestMessage(string executeReportAction)
        {
            ExecuteReportAction = executeReportAction;
        }

        public string ExecuteReportAction { get; set; }
    }

    /// <summary>
    /// Reply to a SchedulerReportRequestMessage: lines in the report, the file written and the
    /// time the run took.
    /// </summary>
    [Serializable]
    public class SchedulerReportResponseMessage : Message
    {
        public SchedulerReportResponseMessage(int numLines, string path, int timeTaken)
        {
            NumLines = numLines;
            Path = path;
            TimeTaken = timeTaken;
        }

        public int NumLines { get; set; }

        public string Path { get; set; }

        public int TimeTaken { get; set; }
    }
}
