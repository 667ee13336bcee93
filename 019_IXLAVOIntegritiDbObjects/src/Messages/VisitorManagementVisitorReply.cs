namespace IXLAVO.Integriti.DbObjects.Messages
{
    using System;

    /// <summary>
    /// The visitor service's answer to a visitor look-up: the visitor found, if any.
    /// </summary>
    [Serializable]
    public class VisitorManagementVisitorReply : VisitorManagementReply
    {
        public User Visitor { get; set; }
    }
}
