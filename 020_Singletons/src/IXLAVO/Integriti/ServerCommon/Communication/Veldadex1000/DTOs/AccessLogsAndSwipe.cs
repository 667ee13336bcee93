using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    // Written from Veldadex1KClient's GetAccessLogsAsync and SendSwipeAsync. The system's routes
    // for them are not known here, so they carry no RouteAttribute2 yet: SendJsonAsync needs one
    // before these requests can be sent.

    /// <summary>Asks for the access log between two times; the client appends the time query.</summary>
    public class GetAccessLogsRequest : RequestBase<GetAccessLogsResponse>
    {
    }

    public class GetAccessLogsResponse : ResponseBase
    {
        public List<AccessLogEntryBase> AccessLogs { get; set; }
    }

    /// <summary>A card swipe at a reader, passed on to the lift system.</summary>
    public class SendSwipeRequest : RequestBase<SendSwipeResponse>
    {
        public string ReaderId { get; set; }
        public string Username { get; set; }
        public string ExternalId { get; set; }
        public int Facility { get; set; }
        public int Card { get; set; }
        public int Cluster { get; set; }
        public bool SwipeDirection { get; set; }
    }

    public class SendSwipeResponse : ResponseBase
    {
    }
}
