using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Comment reference item of a comms task programming (GsmCTProgramming.CommentReferences).
    /// </summary>
    public class CommsTaskCommentRef
    {
    }
}
