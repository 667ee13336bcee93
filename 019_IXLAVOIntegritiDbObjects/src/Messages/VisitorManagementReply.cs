namespace IXLAVO.Integriti.DbObjects.Messages
{
    using System;

    /// <summary>
    /// Outcome of a visitor management request: Success, and the failure text when it failed.
    /// </summary>
    [Serializable]
    public class VisitorManagementReply
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// A visitor management reply that also carries the visit the request produced.
    /// </summary>
    [Serializable]
    public class VisitorManagementVisitReply : VisitorManagementReply
    {
        public VisitorManagerVisit Visit { get; set; }
    }
}
