/*
 * Exposes an authorized POST endpoint that runs an action against an entity on behalf of the
 * calling user. The controller opens a database session and resolves the user from it. It then
 * checks that this user may control the entity at this moment, builds an invocation from the
 * request and invokes it. It returns the invocation's ID. All of these steps share the one
 * session, which is disposed before the response is returned.
 */
using IXLAVO.Integriti.DbObjectDtos.Dto;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System.Net;
using System.Web.Http;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers
{
    [RoutePrefix("api/action")]
    public class ActionController : ApiController
    {
        private IActionInvokingService _actionInvokingService;
        private ISessionProvider _dbm;
        private IReviewManager _revMgr;
        private IUserPermissionOracle _userPermOracle;

        public ActionController(ISessionProvider dbm, IReviewManager revMgr, IUserPermissionOracle permOracle, IActionInvokingService actionInvokingService)
        {
            _dbm = dbm;
            _revMgr = revMgr;
            _userPermOracle = permOracle;
            _actionInvokingService = actionInvokingService;
        }

        [Route("invoke")]
        [Authorize]
        [AcceptVerbs("POST")]
        public InvokeActionResposne Invoke(InvokeActionRequest request)
        {
            var resultItem = new InvokeActionResposne();
            var edgeType = request.ActionEdgeType;

            using (var dbSession = _dbm.GetSession())
            {
                var user = this.GetDbUser(dbSession);

                // A failed check throws a Forbidden response exception before any invocation is
                // built, so nothing is invoked for an unauthorized user.
                if (!_userPermOracle.CanControlEntity_Now(user, request.EntityId))
                {
                    throw new SkycommandshipResponseException(HttpStatusCode.Forbidden, StringTable.GetString(1009));
                }

                var invocation = _actionInvokingService.BuildActionInvocationFromRequest(request, dbSession);

                invocation.Invoke(_dbm.MessagingServices, _revMgr, dbSession, user);

                // The ID is read only after Invoke has run, inside the session, so it reflects the
                // invocation that was just performed.
                resultItem.Id = invocation.ID;
            }

            return resultItem;
        }
    }
}
