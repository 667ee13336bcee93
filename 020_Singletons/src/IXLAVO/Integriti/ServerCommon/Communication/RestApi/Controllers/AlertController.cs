/*
 * Exposes versioned alert endpoints of two kinds. Read-only entity queries pass straight to the
 * base entity controller. State-changing actions claim, unclaim, mute, unmute or finalize a single
 * alert. Each action reads optional options from the request body, parses the id, opens an
 * operator-scoped session, and enters a lock on the shared static object under a per-alert name.
 * It then loads the alert, rejecting it if it is missing or finalized, and saves the changed alert
 * followed by a new AlertResponse record. Failures are written into the AlertResult body instead
 * of being thrown. The claim steps sit in a private helper, and finalize is also called through a
 * helper, so the combined claim-and-finalize action can run both inside one lock.
 */
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Microsoft.Web.Http;
using Singletons;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Xml.Linq;
using static IXLAVO.Integriti.DbObjects.Alert.AlertResponse;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    /// <summary>
    /// The Alert Api Controller
    /// </summary>
    [ApiVersion("2.0")]
    [RoutePrefix("v{version:apiVersion}/Alert")]
    internal partial class AlertController : EntityController
    {
        #region Fields
        /// <summary>
        /// Passed to InstrumentedLock.CreateAndEnter by every alert action, together with a
        /// per-alert name from GetLockName. Being static, the same object is shared by all requests
        /// handled by this controller type.
        /// </summary>
        private static object s_alertServiceStick = new object();
        #endregion

        #region Constructor

        /// <summary>
        /// Construct the Alert Controller 
        /// </summary>
        public AlertController()
            : base()
        { }

        #endregion

        #region DB Entities

        /// <summary>
        /// Returns Entity for the provided Type and Id
        /// </summary>
        /// <param name="type">The DB Entity Type to get</param>
        /// <param name="id">The DB Entity ID</param>
        /// <param name="qParams">Optional params</param>
        [HttpGet]
        [Route("{type}/{id}")]
        [NamedDoc("Retrieve Specified DB Entity", "Get Entity for the requested Type and Id")]
        [ModelType(Type = typeof(GetEntityQueryParams))]
        [ResponseDoc(null, "Contains the requested entity if found")]
        [QueryParam("type", "The type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [QueryParam("id", "The id of the DB Entity to get.")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> GetEntity(string type, string id, [FromUri] GetEntityQueryParams qParams)
        {
            // Forwards the raw route strings and the bound query options unchanged; the base
            // method does the parsing, the lookup and the choice of reply.
            return await base.GetEntityAsync(type, id, qParams);
        }

        /// <summary>
        /// Gets the paged result of entities.
        /// </summary>
        [HttpGet]
        [Route("{type}")]
        [NamedDoc("Retrieve Paged DB Entities", "Get paged result of entities for the requested Type")]
        [ModelType(Type = typeof(PagedQueryParams))]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [QueryParam("type", "The type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> GetEntities(
            string type,
            [FromUri]PagedQueryParams pagedQParams)
        {
            // Adds only routing, documentation and the Alert API-key category check on top of the
            // base list query.
            return await base.GetEntityListAsync(type, pagedQParams);
        }

        /// <summary>
        /// Gets the paged result of Entities using the specified predefined filter.
        /// If the predefined filter takes arguments you may pass those using the pagedQParams
        /// </summary>
        [HttpGet]
        [Route("PredefinedFilter/{filterId}")]
        [NamedDoc("Retrieve Paged DB Entities Using Predefined Filter", "Get paged result of entities based on the requested filter Id")]
        [ModelType(Type = typeof(PagedQueryParams))]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [QueryParam("filterId", "The id of the Filter to use.")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> PredefinedFilter(
            string filterId,
            [FromUri]PagedQueryParams pagedQParams)
        {
            // The filter id is passed through as an unparsed string, together with the paging
            // options that may carry filter arguments.
            return await base.GetEntityRelatedAsync(filterId, pagedQParams);
        }

        /// <summary>
        /// Gets the paged result of entities where the specified filter clause has been applied.
        /// </summary>
        /// <remarks>
        /// You can discover the XML to use to perform your desired filtering by opening 'System Designer' --> Home --> Filters --> Add New
        /// Configure the filter you want to have, and view the XML by pressing the 'Generate REST Filter' button at the bottom of the screen.
        /// </remarks>
        [HttpPost]
        [Route("GetFilteredEntities/{typeName}")]
        [NamedDoc("Retrieve Paged DB Entities Using Provided Filter", "Get paged result of Entities based on the provided filter query and Type")]
        [ModelType(Type = typeof(PagedQueryParams))]
        [RequestDoc(null, "You can discover the XML to use to perform your desired filtering by opening 'System Designer' --> Home --> Filters --> Add New:<br>Configure the filter you want to have, and view the XML by pressing the 'Generate REST Filter' button at the bottom of the screen.")]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [QueryParam("typeName", "The DB entity type.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> GetFilteredEntities(
            string typeName,
            [FromUri]PagedQueryParams pagedQParams)
        {
            // Only typeName and the query-string paging options are passed on; this method itself
            // does not read the body sent with this POST.
            return await base.GetEntityCollectionAsync(typeName, pagedQParams);
        }
        #endregion

        #region Alert
        /// <summary>
        /// Formats the alert id into Strings._checkAlertLock, so a given Guid yields the same lock
        /// name on every request.
        /// </summary>
        static string GetLockName(Guid alertId) => String.Format(Strings._checkAlertLock, alertId);

        /// <summary>
        /// Builds an AlertResponse for one action on an alert, but does not save it; callers save
        /// the alert first and this record second. The actor is the requesting operator, and the
        /// workstation type marks the REST API as the source.
        /// </summary>
        [NonAction]
        private IXLAVO.Integriti.DbObjects.Alert.AlertResponse CreateAlertResponse(
            string message,
            IXLAVO.Integriti.DbObjects.Alert.Alert alert,
            DbObjects.Alert.AlertResponse.ResponseType responseType)
        {
            var response = new IXLAVO.Integriti.DbObjects.Alert.AlertResponse();
            response.Message = message;
            response.Type = responseType;
            response.Actor = this.Operator.Actor;
            response.WorkstationHostName = "";
            response.WorkstationType = DbObjects.ClientApplicationType.IntegritiRestApi;
            // Uses the server's local time with its offset, so the stored instant is exact, while
            // the offset shown follows the server.
            response.DateTime = DateTimeOffset.Now;
            response.Alert = alert;
            // Runs only after every field above has been assigned, just before the record is
            // handed back.
            response.GetDescription().Update();
            return response;
        }

        /// <summary>
        /// Loads the alert in the given session and returns true only if it exists and is not
        /// Finalized; any other state, including Claimed, passes. On false it fills alertResult
        /// with Fail, a reason and a message, so the caller can return that result directly.
        /// </summary>
        [NonAction]
        private bool TryGetUnFinalizedAlert(
            ISession session,
            Models.AlertResult alertResult,
            Guid alertId,
            string verb,
            out IXLAVO.Integriti.DbObjects.Alert.Alert alert)
        {
            alert = session.GetObject<IXLAVO.Integriti.DbObjects.Alert.Alert>(alertId);
            if (alert == null)
            {
                alertResult.Status = Models.AlertResult.StatusTypes.Fail;
                alertResult.FailReason = Models.AlertResult.FailReasons.AlertNotFound;
                // The verb passed in, such as Strings._verb_claim, is formatted into the message,
                // so one template serves every action.
                alertResult.Message = String.Format(Strings._cannotVerbAlert_MissingMessage, verb, alertId);
                return false;
            }

            // Every alert action goes through this check, so muting or unmuting a finalized alert
            // is refused, just as claiming or finalizing it is.
            if (alert.State == DbObjects.Alert.Alert.AlertStates.Finalized)
            {
                alertResult.Status = Models.AlertResult.StatusTypes.Fail;
                alertResult.FailReason = Models.AlertResult.FailReasons.AlertAlreadyFinalized;
                alertResult.Message = String.Format(Strings._cannotVerbAlert_FinalizedMessage, verb);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns the route id into a Guid. A string that Guid.TryParse rejects, such as "abc", sets
        /// Fail with the AlertNotFound reason, and alertId is left as Guid.Empty.
        /// </summary>
        [NonAction]
        private bool ParseAlertID(
            Models.AlertResult result,
            string id,
            out Guid alertId)
        {
            if (!Guid.TryParse(id, out alertId))
            {
                result.Status = Models.AlertResult.StatusTypes.Fail;
                result.FailReason = Models.AlertResult.FailReasons.AlertNotFound;
                result.Message = String.Format(Strings._idArgMalformed, id, Strings._argName_id);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Claim an Alert with the specified id
        /// </summary>
        /// <param name="id">The alert id</param>
        [HttpPost]
        [Route("ClaimAlert/{id}")]
        [NamedDoc("Claim Alert", "Claim an Alert with the specified id")]
        [ResponseDoc(typeof(Models.AlertResult), null)]
        [RequestDoc(typeof(ClaimAlertOptions), null)]
        [QueryParam("id", "The id of the Alert to Claim.")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> ClaimAlert(
            string id)
        {
            // When the read yields null, a new default options object is used; ClaimAlert falls
            // back to its template whenever Message is null or empty.
            var options = (await ApiUtilities.ReadResponseAsync<ClaimAlertOptions>(this.Request, false)) ?? new ClaimAlertOptions();
            var result = new IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models.AlertResult();

            Guid alertId;
            // The id is validated before any session or lock is opened, so a malformed id causes
            // no database work.
            if (!ParseAlertID(result, id, out alertId))
                return this.ResponseMessage(this.Request.CreateResponse(result));

            // The session is created first and the lock second, so on leaving the block the lock
            // is released before the session is disposed. The early return below also leaves
            // through both using statements, which release them.
            using (ISession session = new OperatorSession(this.ApiContext.GetSession(), this.Operator))
            using (InstrumentedLock instrument = InstrumentedLock.CreateAndEnter(AlertController.s_alertServiceStick, GetLockName(alertId), LogLevel.Debug, 1000))
            {
                IXLAVO.Integriti.DbObjects.Alert.Alert alert;
                if (!TryGetUnFinalizedAlert(session, result, alertId, Strings._verb_claim, out alert))
                    return this.ResponseMessage(this.Request.CreateResponse(result));

                // The state change lives in the private ClaimAlert helper, which
                // ClaimAndFinalizeAlert reuses under its own lock.
                var response = ClaimAlert(session, alert, options);

                result.Status = Models.AlertResult.StatusTypes.Success;
                result.Message = response.Message;
            }

            // Request.CreateResponse with only a value produces 200 OK. Callers must therefore
            // read Status and FailReason in the body to detect failure, and the same holds for
            // each early return above.
            return this.ResponseMessage(this.Request.CreateResponse(result));
        }

        /// <summary>
        /// Moves the alert to Claimed under the requesting operator. The alert is saved before the
        /// response record that references it, and the device update runs after both saves.
        /// Already-claimed alerts pass TryGetUnFinalizedAlert, so each call adds one to ClaimCount:
        /// two claims in a row raise it by 2.
        /// </summary>
        [NonAction]
        private IXLAVO.Integriti.DbObjects.Alert.AlertResponse ClaimAlert(
            ISession session,
            IXLAVO.Integriti.DbObjects.Alert.Alert alert,
            IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models.ClaimAlertOptions alertOptions)
        {
            // A caller-supplied message wins; otherwise the default template is filled with the
            // operator's name. The same text becomes LatestResponse and the response record's
            // Message.
            var message = String.IsNullOrEmpty(alertOptions.Message) == false
                ? alertOptions.Message
                : String.Format(Strings._claimAlertMessageDefault, this.Operator.Name);

            alert.State = IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Claimed;
            alert.Actor = this.Operator.Actor;
            alert.ClaimTimeout = DateTimeOffset.MinValue;
            alert.ClaimCount++;
            alert.LatestResponse = message;
            session.Save(alert);

            var response = CreateAlertResponse(message, alert, DbObjects.Alert.AlertResponse.ResponseType.Claimed);
            session.Save(response);

            // Only alerts tied to a device group update that group's device; the active form is
            // built after the saves, from the alert's updated fields.
            if (alert.DeviceGroup != null)
                alert.DeviceGroup.Device.SetActiveAlert(alert.ToActiveAlert(this.Operator));

            return response;
        }

        /// <summary>
        /// UnClaim an Alert with the specified id
        /// </summary>
        /// <param name="id">The alert id</param>
        [HttpPost]
        [Route("UnClaimAlert/{id}")]
        [NamedDoc("Un-Claim Alert", "Un-Claim an Alert with the specified id")]
        [ResponseDoc(typeof(Models.AlertResult), null)]
        [RequestDoc(typeof(UnClaimAlertOptions), null)]
        [QueryParam("id", "The id of the Alert to UnClaim.")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> UnClaimAlert(
            string id)
        {
            // Same flow as ClaimAlert, but the state change is written inline because no other
            // action reuses it.
            var options = (await ApiUtilities.ReadResponseAsync<UnClaimAlertOptions>(this.Request, false)) ?? new UnClaimAlertOptions();
            var result = new IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models.AlertResult();

            Guid alertId;
            if (!ParseAlertID(result, id, out alertId))
                return this.ResponseMessage(this.Request.CreateResponse(result));

            using (ISession session = new OperatorSession(this.ApiContext.GetSession(), this.Operator))
            using (InstrumentedLock instrument = InstrumentedLock.CreateAndEnter(AlertController.s_alertServiceStick, GetLockName(alertId), LogLevel.Debug, 1000))
            {
                IXLAVO.Integriti.DbObjects.Alert.Alert alert;
                if (!TryGetUnFinalizedAlert(session, result, alertId, Strings._verb_unclaim, out alert))
                    return this.ResponseMessage(this.Request.CreateResponse(result));

                var message = String.IsNullOrEmpty(options.Message) == false
                    ? options.Message
                    : String.Format(Strings._unClaimAlertMessageDefault, this.Operator.Name);

                // Returning to Pending clears the actor but leaves ClaimCount and ClaimTimeout as
                // they are, so a later claim increments the count from its current value.
                alert.State = IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Pending;
                alert.Actor = null;
                alert.LatestResponse = message;
                session.Save(alert);

                var response = CreateAlertResponse(message, alert, DbObjects.Alert.AlertResponse.ResponseType.Unclaimed);
                session.Save(response);

                // As in ClaimAlert, the device receives the active form of the alert, which is now
                // Pending and has no actor.
                if (alert.DeviceGroup != null)
                    alert.DeviceGroup.Device.SetActiveAlert(alert.ToActiveAlert(this.Operator));
  
                result.Status = Models.AlertResult.StatusTypes.Success;
                result.Message = response.Message;
            }

            return this.ResponseMessage(this.Request.CreateResponse(result));
        }

        /// <summary>
        /// Mute an Alert with the specified id
        /// </summary>
        /// <param name="id">The alert id</param>
        [HttpPost]
        [Route("MuteAlert/{id}")]
        [NamedDoc("Mute Alert", "Mute an Alert with the specified id")]
        [ResponseDoc(typeof(Models.AlertResult), null)]
        [RequestDoc(typeof(MuteAlertOptions), null)]
        [QueryParam("id", "The id of the Alert to Mute.")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> MuteAlert(
            string id)
        {
            // Unlike claim and finalize, the lock here covers only the load and the saves;
            // serialization below runs after the lock is released, while the session is still
            // open.
            var options = (await ApiUtilities.ReadResponseAsync<MuteAlertOptions>(this.Request, false)) ?? new MuteAlertOptions();
            var result = new IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models.AlertResult();

            Guid alertId;
            if (!ParseAlertID(result, id, out alertId))
                return this.ResponseMessage(this.Request.CreateResponse(result));

            using (ISession session = new OperatorSession(this.ApiContext.GetSession(), this.Operator))
            {
                IXLAVO.Integriti.DbObjects.Alert.AlertResponse response;
                using (InstrumentedLock instrument = InstrumentedLock.CreateAndEnter(AlertController.s_alertServiceStick, GetLockName(alertId), LogLevel.Debug, 1000))
                {
                    IXLAVO.Integriti.DbObjects.Alert.Alert alert;
                    if (!TryGetUnFinalizedAlert(session, result, alertId, Strings._verb_mute, out alert))
                        return this.ResponseMessage(this.Request.CreateResponse(result));

                    // The default message also carries the requested MutedUntil as text, next to
                    // the operator's name.
                    var message = String.IsNullOrEmpty(options.Message) == false
                            ? options.Message
                            : String.Format(Strings._muteAlertMessageDefault, this.Operator.Name, options.MutedUntil.ToString());

                    // The requested end time is stored as given, and the alert's state is left
                    // unchanged, so a claimed alert stays claimed while muted.
                    alert.MutedUntil = options.MutedUntil;
                    alert.LatestResponse = message;
                    session.Save(alert);

                    response = CreateAlertResponse(message, alert, DbObjects.Alert.AlertResponse.ResponseType.Muted);
                    session.Save(response);
                }

                // The response is declared outside the lock block so it can be serialized after
                // release. The reply carries the saved AlertResponse as XML through
                // BuildMessageResponse, not an AlertResult.
                XElement responseXml = new DbObjectXmlReader(session).Serialize(response, false);
                return this.ResponseMessage(base.BuildMessageResponse(responseXml.ToString()));
            }
        }

        /// <summary>
        /// UnMute an Alert with the specified id
        /// </summary>
        /// <param name="id">The alert id</param>
        [HttpPost]
        [Route("UnMuteAlert/{id}")]
        [NamedDoc("Un-Mute Alert", "Un-Mute an Alert with the specified id")]
        [ResponseDoc(typeof(Models.AlertResult), null)]
        [RequestDoc(typeof(UnMuteAlertOptions), null)]
        [QueryParam("id", "The id of the Alert to UnMute.")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> UnMuteAlert(
            string id)
        {
            var options = (await ApiUtilities.ReadResponseAsync<UnMuteAlertOptions>(this.Request, false)) ?? new UnMuteAlertOptions();
            var result = new IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models.AlertResult();

            Guid alertId;
            if (!ParseAlertID(result, id, out alertId))
                return this.ResponseMessage(this.Request.CreateResponse(result));

            using (ISession session = new OperatorSession(this.ApiContext.GetSession(), this.Operator))
            {
                IXLAVO.Integriti.DbObjects.Alert.AlertResponse response;
                using (InstrumentedLock instrument = InstrumentedLock.CreateAndEnter(AlertController.s_alertServiceStick, GetLockName(alertId), LogLevel.Debug, 1000))
                {
                    IXLAVO.Integriti.DbObjects.Alert.Alert alert;
                    if (!TryGetUnFinalizedAlert(session, result, alertId, Strings._verb_unmute, out alert))
                        return this.ResponseMessage(this.Request.CreateResponse(result));

                    var message = String.IsNullOrEmpty(options.Message) == false
                            ? options.Message
                            : String.Format(Strings._unMuteAlertMessageDefault, this.Operator.Name);

                    // Sets MutedUntil to one day before now, so the mute end is already past: at
                    // 10:00 on the 5th it becomes 10:00 on the 4th, with the server's offset.
                    alert.MutedUntil = DateTimeOffset.Now.Subtract(TimeSpan.FromDays(1));
                    alert.LatestResponse = message;
                    session.Save(alert);

                    response = CreateAlertResponse(message, alert, DbObjects.Alert.AlertResponse.ResponseType.UnMuted);
                    session.Save(response);
                }

                XElement responseXml = new DbObjectXmlReader(session).Serialize(response, false);
                return this.ResponseMessage(base.BuildMessageResponse(responseXml.ToString()));
            }
        }

        /// <summary>
        /// Finalize an Alert with the specified id
        /// </summary>
        /// <param name="id">The id of the Alert to Finalize</param>
        [HttpPost]
        [Route("FinalizeAlert/{id}")]
        [NamedDoc("Finalize Alert", "Finalize an Alert with the specified id")]
        [ResponseDoc(typeof(Models.AlertResult), null)]
        [RequestDoc(typeof(FinalizeAlertOptions), null)]
        [QueryParam("id", "The id of the Alert to Finalize.")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> FinalizeAlert(
            string id)
        {
            // The permission check comes before id parsing and before the lock. A request that
            // asks to force without CanForceFinalize therefore fails with
            // InsufficientPermissionToForceFinalize, even when the id is malformed or the alert
            // does not exist.
            var options = (await ApiUtilities.ReadResponseAsync<FinalizeAlertOptions>(this.Request, false)) ?? new FinalizeAlertOptions();
            var result = new IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models.AlertResult();

            //insufficient permissions to continue with force operation (according to the provided options)
            if (options.ForceFinalize
                && this.Operator.OperatorType.FeaturePermissions.CanForceFinalize == false)
            {
                // Looks up a FeaturePermissions property by the name held in
                // Strings._checkPermission_message, so the failure text can show that property's
                // DisplayName.
                System.ComponentModel.PropertyDescriptor permission = System.ComponentModel.TypeDescriptor.GetProperties(typeof(DbObjects.Permissions.FeaturePermissions))[Strings._checkPermission_message];
                result.Status = Models.AlertResult.StatusTypes.Fail;
                result.FailReason = Models.AlertResult.FailReasons.InsufficientPermissionToForceFinalize;
                result.Message = String.Format(Strings._insufficientPermissionToForceFinalize, permission.DisplayName);
                return this.ResponseMessage(this.Request.CreateResponse(result));
            }

            Guid alertId;
            if (!ParseAlertID(result, id, out alertId))
                return this.ResponseMessage(this.Request.CreateResponse(result));

            using (ISession session = new OperatorSession(this.ApiContext.GetSession(), this.Operator))
            using (InstrumentedLock instrument = InstrumentedLock.CreateAndEnter(AlertController.s_alertServiceStick, GetLockName(alertId), LogLevel.Debug, 1000))
            {
                IXLAVO.Integriti.DbObjects.Alert.Alert alert;
                // Finalized alerts are rejected here, so a second finalize of the same alert fails
                // with AlertAlreadyFinalized.
                if (!TryGetUnFinalizedAlert(session, result, alertId, Strings._verb_finalize, out alert))
                    return this.ResponseMessage(this.Request.CreateResponse(result));

                // The helper receives the caller's options unchanged, including a ForceFinalize
                // flag that has already passed the permission check above.
                var response = FinalizeAlert(session, alert, options);

                result.Status = Models.AlertResult.StatusTypes.Success;
                result.Message = response.Message;
            }

            return this.ResponseMessage(this.Request.CreateResponse(result));
        }

        /// <summary>
        /// Claim and Finalize an Alert with the specified id
        /// It first Claims the Alert, then Finalizes it
        /// </summary>
        /// <param name="id">The id of the Alert to Claim and Finalize</param>
        [HttpPost]
        [Route("ClaimAndFinalizeAlert/{id}")]
        [NamedDoc("Claim and Finalize Alert", "Claim and Finalize an Alert with the specified id. It first Claims the Alert, then Finalizes it.")]
        [ResponseDoc(typeof(Models.AlertResult), null)]
        [RequestDoc(typeof(ClaimAndFinalizeAlertOptions), "Provide options to Claim and Finalize the Alert")]
        [QueryParam("id", "The id of the Alert to Claim and Finalize.")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public async Task<IHttpActionResult> ClaimAndFinalizeAlert(
            string id)
        {
            // A single options object holds separate claim and finalize messages plus
            // ForceFinalize; the permission check runs first, as in FinalizeAlert.
            var options = (await ApiUtilities.ReadResponseAsync<ClaimAndFinalizeAlertOptions>(this.Request, false)) ?? new ClaimAndFinalizeAlertOptions();
            var result = new IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models.AlertResult();

            //insufficient permissions to continue with force operation (according to the provided options)
            if (options.ForceFinalize
                && this.Operator.OperatorType.FeaturePermissions.CanForceFinalize == false)
            {
                System.ComponentModel.PropertyDescriptor permission = System.ComponentModel.TypeDescriptor.GetProperties(typeof(DbObjects.Permissions.FeaturePermissions))[Strings._checkPermission_message];
                result.Status = Models.AlertResult.StatusTypes.Fail;
                result.FailReason = Models.AlertResult.FailReasons.InsufficientPermissionToForceFinalize;
                result.Message = String.Format(Strings._insufficientPermissionToForceFinalize, permission.DisplayName);
                return this.ResponseMessage(this.Request.CreateResponse(result));
            }

            Guid alertId;
            if (!ParseAlertID(result, id, out alertId))
                return this.ResponseMessage(this.Request.CreateResponse(result));

            using (ISession session = new OperatorSession(this.ApiContext.GetSession(), this.Operator))
            using (InstrumentedLock instrument = InstrumentedLock.CreateAndEnter(AlertController.s_alertServiceStick, GetLockName(alertId), LogLevel.Debug, 1000))
            {
                IXLAVO.Integriti.DbObjects.Alert.Alert alert;
                // One load and one lock scope span both steps; the finalize helper receives the
                // same alert object that the claim helper has just changed and saved.
                if (!TryGetUnFinalizedAlert(session, result, alertId, Strings._verb_claimAndFinalize, out alert))
                    return this.ResponseMessage(this.Request.CreateResponse(result));

                // The claim message is wrapped in a ClaimAlertOptions, so an empty or null
                // ClaimAlertMessage falls back to the claim template.
                var claimResponse = ClaimAlert(session, alert, new ClaimAlertOptions { Message = options.ClaimAlertMessage });

                // Runs after the claim, so the alert passed in is already Claimed, with the
                // requesting operator as its actor.
                var finalizeResponse = FinalizeAlert(session, alert, new FinalizeAlertOptions { Message = options.FinalizeAlertMessage, ForceFinalize = options.ForceFinalize });

                result.Status = Models.AlertResult.StatusTypes.Success;
                // Both messages are joined with Strings._space between them: claim message A and
                // finalize message B give A, then that separator, then B.
                result.Message = String.Concat(claimResponse.Message, Strings._space, finalizeResponse.Message);
            }

            return this.ResponseMessage(this.Request.CreateResponse(result));
        }

        /// <summary>
        /// Issues a trigger on the alert device group with the specified id
        /// </summary>
        /// <param name="id">The Id of the Alert</param>
        [HttpPost]
        [Route("TriggerAlert/{id}")]
        [NamedDoc("Trigger Alert", "Trigger Alert")]
        [ApiExceptionFilter]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Alert)]
        public IHttpActionResult TriggerAlert(
            string id)
        {
            //  Get by GUID not supported in 23.4; Using full query functionality to look up GUIDs
            var response = this.Request.CreateResponse(HttpStatusCode.NotFound, $"Get Alert by GUID not supported in 23.4, Please Use OData Querying Functionality With Filter");
            // Every call to this action ends here with 404 Not Found and a fixed text body.
            return this.ResponseMessage(response);
        }
        #endregion
    }
}
