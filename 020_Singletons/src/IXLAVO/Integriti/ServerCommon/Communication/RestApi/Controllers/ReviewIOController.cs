/*
 * Serves versioned REST endpoints under the Review route for reading database entities and for
 * saving Review records. The four read endpoints each pass their route values and query parameters
 * straight to a helper inherited from EntityController. SaveReview instead reads the raw XML body
 * and checks that its root element names the Review type. It then deserializes and validates the
 * review inside an operator session and rejects transitions outside
 * ValidTransitionsForSavingReview. Last, it normalizes the timestamps, type and ID, hands the
 * review to the current provider, and returns a serialized AddOrUpdateResult. The string constants
 * compose the HTML help text that the documentation attributes show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Xml;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using Microsoft.Web.Http;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    /// <summary>
    /// Review I/O Endpoints for the Platform. These endpoints allow for management of Review types.
    /// </summary>
    [ApiVersion("2.0")]
    [RoutePrefix("v{version:apiVersion}/Review")]
    public class ReviewIOController : EntityController
    {
        /// <summary>
        /// The link target and link text are kept as separate constants so that
        /// DOC_OVERVIEW_PAGE_LINK can join them into one anchor at compile time.
        /// </summary>
        public const string DOC_MAIN_PAGE_LINK_TO = "reviewio";
        public const string DOC_MAIN_PAGE_LINK_TEXT = "Review I/O";
        public const string DOC_OVERVIEW_PAGE_LINK_TO = "overview";
        public const string DOC_OVERVIEW_PAGE_LINK_TEXT = "Overview";
        /// <summary>
        /// Joins the main page target and the overview target into a single fragment route, with
        /// the overview text as the visible label.
        /// </summary>
        public const string DOC_OVERVIEW_PAGE_LINK = "<a href=#/p/" + DOC_MAIN_PAGE_LINK_TO + "/" + DOC_OVERVIEW_PAGE_LINK_TO + ">" + DOC_OVERVIEW_PAGE_LINK_TEXT + "</a>";

        /// <summary>
        /// These notes are declared const rather than static readonly because attribute arguments
        /// such as NamedDoc must be compile-time constants, and the endpoints below concatenate
        /// them into their descriptions.
        /// </summary>
        public const string DOC_QUERYABLE_TYPES = "List of Queryable Types can be found at the " + DOC_OVERVIEW_PAGE_LINK + " page.";
        public const string DOC_WRITE_PERMISSION_NOTE = "Note: The request will only be performed for Queryable Types that have Write Permission enabled. " + DOC_QUERYABLE_TYPES;
        public const string DOC_READ_PERMISSION_NOTE = "Note: The request will only be performed for Queryable Types that have Read or Read Summary Permission enabled. " + DOC_QUERYABLE_TYPES;

        /// <summary>
        /// Allowlist checked by SaveReview; a review whose Transition is not in this array is
        /// answered with BadRequest before any timestamp or type fix-up runs. The lookup is a
        /// linear LINQ Contains, so order here does not affect behaviour.
        /// </summary>
        public static readonly ReviewBase.Transitions[] ValidTransitionsForSavingReview = new ReviewBase.Transitions[]
                {
                    ReviewBase.Transitions.NormalToAlarm,
                    ReviewBase.Transitions.WarningToAlarm,
                    ReviewBase.Transitions.FailureToAlarm,
                    ReviewBase.Transitions.BypassToAlarm,

                    ReviewBase.Transitions.NormalToWarning,
                    ReviewBase.Transitions.AlarmToWarning,
                    ReviewBase.Transitions.BypassToWarning,
                    ReviewBase.Transitions.FailureToWarning,

                    ReviewBase.Transitions.NormalToFailure,
                    ReviewBase.Transitions.WarningToFailure,
                    ReviewBase.Transitions.AlarmToFailure,
                    ReviewBase.Transitions.BypassToFailure,

                    ReviewBase.Transitions.NormalToBypass,
                    ReviewBase.Transitions.AlarmToBypass,
                    ReviewBase.Transitions.WarningToBypass,
                    ReviewBase.Transitions.FailureToBypass,

                    ReviewBase.Transitions.UnknownToNormal,
                    ReviewBase.Transitions.NormalToUnknown,
                    ReviewBase.Transitions.UnknownToAlarm,
                    ReviewBase.Transitions.UnknownToFailure,
                    ReviewBase.Transitions.UnknownToWarning,

                    ReviewBase.Transitions.Upload,
                    ReviewBase.Transitions.UploadAccessGranted,
                    ReviewBase.Transitions.UploadAccessPartiallyGranted,
                    ReviewBase.Transitions.UploadAccessDenied,
                    ReviewBase.Transitions.UploadAntipassback,
                    ReviewBase.Transitions.UploadAccessGrantedAttendanceOn,
                    ReviewBase.Transitions.UploadAccessGrantedAttendanceOff,
                    ReviewBase.Transitions.UploadAccessCardBlocked,
                    ReviewBase.Transitions.UploadDoorForcedIconic,
                    ReviewBase.Transitions.UploadDoorForced,
                    ReviewBase.Transitions.UploadDoorForcedUnauthorised,
                    ReviewBase.Transitions.UploadDoorHeldIconic,
                    ReviewBase.Transitions.UploadDoorHeld,
                    ReviewBase.Transitions.UploadDoorCloseIconic,
                    ReviewBase.Transitions.UploadDoorCloseConfirmation,
                    ReviewBase.Transitions.UploadDoorClose,
                    ReviewBase.Transitions.UploadDoorAlarmCleared,

                    ReviewBase.Transitions.NoChange,
                    ReviewBase.Transitions.AlarmToBypassPending,
                    ReviewBase.Transitions.AlarmReset,
                    ReviewBase.Transitions.Unlatch,
                    ReviewBase.Transitions.Latch,
                    ReviewBase.Transitions.BypassPanelCancel,
                    ReviewBase.Transitions.Test,
                    ReviewBase.Transitions.WarningToBypassPending,
        };

        #region HTTP Endpoints

        /// <summary>
        /// Get DB Entity of any Type by provided Id/Address.
        /// </summary>
        /// <param name="type">The type of the DB Entity to get.</param>
        /// <param name="id">The ID/Address of the DB Entity to get.</param>
        /// <param name="qParams"></param>
        /// <returns>Contains the requested entity if found</returns>
        [HttpGet]
        [Route("{type}/{id}")]
        [Version(1)]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Integration)]
        [ApiExceptionFilter]
        [NamedDoc("Retrieve Specified DB Entity", "Get Entity for the requested Type and Id.<br>Note: The request will only be performed for Queryable Types that have Read or Read Summary Permission enabled. List of Queryable Types can be found at the <a href=#/p/reviewio/overview>Overview</a> page.")]
        [ResponseDoc(null, "Contains the requested entity if found")]
        [QueryParam("type", "The type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [QueryParam("id", "The ID/Address of the DB Entity to get.")]
        [ModelType(Type = typeof(GetEntityQueryParams))]
        public async Task<IHttpActionResult> GetEntity(string type, string id, [FromUri] GetEntityQueryParams qParams)
        {
            // Passes type, id and the optional query parameters unchanged to the inherited helper
            // and returns its result as is.
            return await this.GetEntityAsync(type, id, qParams);
        }

        /// <summary>
        /// Get Paged List of DB Entities of any Type.
        /// </summary>
        /// <param name="type">The type of the DB Entity to get.</param>
        /// <param name="pagedQParams"></param>
        /// <returns>Contains the requested entity if found</returns>
        [HttpGet]
        [Route("{type}")]
        [Version(1)]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Integration)]
        [ApiExceptionFilter]
        [NamedDoc("Retrieve Paged DB Entities", "Get paged result of entities for the requested Type.<br>" + DOC_READ_PERMISSION_NOTE)]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [QueryParam("type", "The type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [ModelType(Type = typeof(PagedQueryParams))]
        public async Task<IHttpActionResult> GetEntities(string type, [FromUri] PagedQueryParams pagedQParams)
        {
            // Paging, as well as any lookup and permission handling, is left to
            // GetEntityListAsync; this method adds nothing beyond routing and documentation.
            return await this.GetEntityListAsync(type, pagedQParams);
        }

        /// <summary>
        /// Get Paged List of DB Entities of any Type based on Filter Id.
        /// </summary>
        /// <param name="filterId">The id of the Filter to use.</param>
        /// <param name="pagedQParams"></param>
        /// <returns>Contains the requested entity if found</returns>
        [Route("PredefinedFilter/{filterId}")]
        [HttpGet]
        [Version(1)]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Integration)]
        [ApiExceptionFilter]
        [NamedDoc("Retrieve Paged DB Entities Using Predefined Filter", "Get paged result of entities based on the requested Filter Id. <br>You can discover the Id fo the Filter by opening the desired Filter in System Designer --> Home --> Filters. Alternatively, you can do a paged query of 'DBObjectFilter' and retrive the Id from the result set.<br>" + DOC_READ_PERMISSION_NOTE)]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [QueryParam("filterId", "The id of the Filter to use.")]
        [ModelType(Type = typeof(PagedQueryParams))]
        public async Task<IHttpActionResult> PredefinedFilter(string filterId, [FromUri] PagedQueryParams pagedQParams)
        {
            // The filterId route value is the only identifier passed on; no entity type is
            // supplied, so the helper has to work out what to return from the filter alone.
            return await this.GetEntityRelatedAsync(filterId, pagedQParams);
        }


        /// <summary>
        /// Get Paged List of Review using provided filter.
        /// </summary>
        /// <param name="type">The DB entity type.</param>
        /// <param name="pagedQParams"></param>
        /// <returns>Contains the requested entity if found</returns>
        [HttpPost]
        [Route("GetFilteredEntities/{type}")]
        [Version(1)]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Integration)]
        [ApiExceptionFilter]
        [RequestDoc(null, "You can discover the XML to use to perform your desired filtering by opening 'System Designer' --> Home --> Filters --> Add New:<br>Configure the filter you want to have, and view the XML by pressing the 'Generate REST Filter' button at the bottom of the screen.")]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [QueryParam("type", "The DB entity type.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [NamedDoc("Retrieve Paged DB Entities Using Provided Filter", "Get paged result of Entities based on the provided filter query and Type.<br>" + DOC_READ_PERMISSION_NOTE)]
        [ModelType(Type = typeof(PagedQueryParams))]
        public async Task<IHttpActionResult> GetFilteredEntities(string type, [FromUri] PagedQueryParams pagedQParams)
        {
            // Only the type and paging parameters are passed on, even though this is a POST whose
            // documentation describes a filter XML body.
            return await this.GetEntityCollectionAsync(type, pagedQParams);
        }
        
        /// <summary>
        /// Save the provided Review Integriti Object to the Database
        /// </summary>
        [HttpPost]
        [Route("SaveReview")]
        [Version(1)]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Integration)]
        [ApiExceptionFilter]
        [NamedDoc("Save Review", "Inserts a new Review in the Database.")]
        [ResponseDoc(typeof(AddOrUpdateResult), null)]
        [ReviewTransitionsRequestDoc(typeof(Review), null)]
        [ModelType(Type = typeof(AddOrUpdateQueryParams))]
        public async Task<IHttpActionResult> SaveReview([FromUri] AddOrUpdateQueryParams qParams)
        {
            // The whole body is read as text first because the root element name must be checked
            // before any deserialization; a null or empty body ends the request with BadRequest.
            string xml = await this.Request.Content.ReadAsStringAsync();
            if (string.IsNullOrEmpty(xml))
            {
                return this.ResponseMessage(this.Request.CreateResponse(HttpStatusCode.BadRequest, ""));
            }

            XmlDocument document = new XmlDocument();
            // LoadXml throws on malformed XML, so a body that is not well formed raises an
            // exception here instead of reaching the BadRequest paths below.
            document.LoadXml(xml);
            XmlNode rootNode = document.DocumentElement;
            // The root element name serves as the type name, so a body whose root element is
            // Review resolves to the Review type info.
            string typeName = rootNode == null ? null : rootNode.Name;
            DBObjectTypeInfo typeInfo = DBObjectTypeInfo.Get(typeName);
            // This is an exact type comparison, so an unknown name yields null and a type derived
            // from Review is rejected as well.
            if (typeInfo == null || typeInfo.Type != typeof(Review))
            {
                return this.ResponseMessage(this.Request.CreateResponse(HttpStatusCode.BadRequest, ""));
            }

            // The operator session is disposed when the using block ends, and that includes every
            // early BadRequest return inside it.
            using (ISession session = new OperatorSession(this.ApiContext.GetSession(), this.Operator))
            {
                IntegritiXmlSerializer serializer = new IntegritiXmlSerializer(session);
                // The XML is parsed a second time here, this time into a Review through the
                // session-bound serializer; the cast is valid only because the root type was
                // checked above.
                Review review = (Review)serializer.Deserialize(xml);
                // A review that fails its own Validate check is rejected before the transition
                // allowlist is consulted.
                if (!review.Validate())
                {
                    return this.ResponseMessage(this.Request.CreateResponse(HttpStatusCode.BadRequest, ""));
                }

                AddOrUpdateResult result = new AddOrUpdateResult();
                // An unlisted transition causes a return before any field of the review is
                // changed.
                if (!ValidTransitionsForSavingReview.Contains(review.Transition))
                {
                    string validTransitions = string.Join("", ValidTransitionsForSavingReview);
                    return this.ResponseMessage(this.Request.CreateResponse(HttpStatusCode.BadRequest, string.Format("", validTransitions)));
                }

                // A generated time earlier than the year 2010 or more than one day ahead of the
                // server clock is treated as invalid and replaced by the current time. For
                // example, an omitted time that deserializes as year 1 ends up as DateTime.UtcNow,
                // and the local time is then derived from it using the server time zone.
                if (review.UTCTimeGenerated.Year < 2010 || review.UTCTimeGenerated > DateTime.UtcNow.AddDays(1))
                {
                    review.UTCTimeGenerated = DateTime.UtcNow;
                    review.LocalTimeGenerated = review.UTCTimeGenerated.ToLocalTime();
                }
                else
                {
                    // Where the UTC time is plausible, the gap between UTC and local time is
                    // checked instead. If UTC is 12:00 and local is 02:00 on the same day, the gap
                    // is 10 hours and both are kept. If local is two days earlier, the gap is 58
                    // hours, which exceeds 36, so local time is recomputed from UTC.
                    TimeSpan offset = review.UTCTimeGenerated - review.LocalTimeGenerated;
                    if (Math.Abs(offset.TotalHours) > 36d)
                    {
                        review.LocalTimeGenerated = review.UTCTimeGenerated.ToLocalTime();
                    }
                }

                // The type implied by the transition always wins over the type the client sent, so
                // the two fields cannot disagree once saved.
                if (review.Type != TransitionMetadataOracle.GetTypeFromTransition(review.Transition))
                {
                    review.Type = TransitionMetadataOracle.GetTypeFromTransition(review.Transition);
                }

                // Clients may leave out the ID; an empty Guid is replaced with a new one, and that
                // new value is the ID reported back in the result.
                if (review.ID == Guid.Empty)
                {
                    review.ID = Guid.NewGuid();
                }

                // This runs only after every check and normalization step has passed, so the
                // provider receives the final form of the review.
                this.ApiContext.CurrentProvider.TrackReview(review);

                result.ID = review.ID.ToString();
                result.Message = "" + result.ID + "";
                // qParams is null when the request has no query string, which the null test
                // covers. Only on request is the review added to the result, and ControllerMode is
                // set on the same serializer that writes the response below.
                if (qParams != null && qParams.IncludeObjectInResult)
                {
                    result.NewOrUpdatedObject = review;
                    serializer.ControllerMode = true;
                }

                // The result is serialized with the session-bound serializer before the using
                // block disposes the session.
                return this.ResponseMessage(this.BuildMessageResponse(result.XMLSerialize(serializer).ToString()));
            }
        }

        #endregion HTTP Endpoints
    }
}
