/*
 * Extension helpers for Web API controllers: one reports whether an async operation state is
 * final, the other loads the calling user through the ORM session.
 */
namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers
{
    using System.Security.Claims;
    using System.Web.Http;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Messages;
    using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;

    public static class Extensions
    {
        /// <summary>
        /// Returns true for DoneFail, UnavailableAllDevices and DoneOK; any other state returns
        /// false.
        /// </summary>
        public static bool IsCompleteState(this AsyncOperationState state)
        {
            return state == AsyncOperationState.DoneFail
                   || state == AsyncOperationState.UnavailableAllDevices
                   || state == AsyncOperationState.DoneOK;
        }

        /// <summary>The user the bearer token was issued to (its Version claim holds "id/rowversion"), or null.</summary>
        public static User GetDbUser(this ApiController controller, IXLAVO.ORM.ISession session)
        {
            // A principal that is not a ClaimsPrincipal, or that lacks the claim, leaves claim
            // null.
            var claim = (controller.User as ClaimsPrincipal)?.FindFirst(ClaimTypes.Version);
            // The parsed rowversion is discarded, so the user is looked up by id alone; a failed
            // parse skips the lookup.
            return claim != null && JwtTokenUtils.TryParseUniqueNameAsUserIdAndRowversion(claim.Value, out long userId, out _)
                ? session.GetObject<User>(userId) : null;
        }
    }
}
