/*
 * Request and response pair for GET ping; neither side adds fields, so only the ResponseBase
 * fields come back.
 */
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    [RouteAttribute2("GET", "ping")]
    public class PingVELDADEXSystemRequest : RequestBase<PingVELDADEXSystemResponse>
    {
        public PingVELDADEXSystemRequest()
        {

        }
    }
    public class PingVELDADEXSystemResponse : ResponseBase
    {

    }
}
