/*
 * POST endpoint that loads a site keyword by id and returns its path as a pin, choosing the
 * primary or secondary path from the requested field name. Every outcome is returned through Ok,
 * so failures reach the client as an ErrorMsg rather than an error status.
 */
using ActionCommands;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Web.Http;

namespace IXLAVO.Integriti.WebInterface.Controllers
{
    [RoutePrefix("api/Pin")]
    [ActionCommands.ActionLoggingFilter]
    public class WIPinController : WebInterfaceControllerBase
    {
        [Route("GenerateNewPin")]
        [HttpPost]
        [ActionCommands.ControllerAuthorizationFilter]
        public IHttpActionResult GeneratePinForUser([FromBody] GeneratePinModel pinModel)
        {
            var result = new GeneratePinResult();
            try
            {
                var stype = DBObjectTypeInfo.Get(typeof(SiteKeyword));
                // The id text is converted to the site key's primary key type using invariant
                // culture; for an integer key, "42" becomes 42. Text that cannot be converted
                // throws and is handled by the catch block.
                object siteId = TypeDescriptor.GetConverter(stype.ORMTypeInfo.PrimaryKey.TargetType).ConvertFromInvariantString(pinModel.SiteId);
                // This is an exact, case-sensitive comparison, so any other field name selects the
                // non-primary path.
                bool isPrimary = EmbeddedStrings.ReadInternedString(281) == pinModel.FieldName;

                using (ISession session = CreateSession())
                {
                    var site = (SiteKeyword)session.GetObject(stype.Type, siteId);

                    result.Pin = WebEnvironment.GetSiteKeywordPath(site, isPrimary);

                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and a translated message is returned, while Pin stays
                // unset.
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, EmbeddedStrings.ReadInternedString(3628));
                result.ErrorMsg = TS.TranslateFS(EmbeddedStrings.ReadInternedString(3731));
                return Ok(result);
            }
        }

        public class GeneratePinModel
        {
            public string SiteId;
            public string FieldName;
        }

        public class GeneratePinResult
        {
            public string Pin;
            /// <summary>
            /// Defaults to empty, so successful responses carry "" instead of null.
            /// </summary>
            public string ErrorMsg = "";
        }
    }
}
