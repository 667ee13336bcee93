/*
 * Exposes a versioned REST controller for reading database entities and sending control actions to
 * the system. The four query endpoints pass their route values and URI-bound paging or query
 * parameters straight to helpers inherited from EntityController. The control endpoints all follow
 * the same sequence: read options from the request body, open an OperatorSession for the calling
 * operator, and look up the target entity by ID or address. Each then builds an action, serializes
 * it to XML, and hands it to ProcessAction. ProcessAction wraps the XML in an InvokeActionMessage
 * and waits on Singletons.ActionCommands for up to the given time, and the resulting
 * ControllerCommand is serialized as the response.
 */
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using Microsoft.Web.Http;
using IXLAVO.ORM.XML;
using IXLAVO.Integriti.DbObjects.Messages;
using System.Net.Http.Headers;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
	/// <summary>
	/// Every Route below is appended to this prefix, and the version segment comes from the request
	/// path, so GetEntity answers at a path of the form v{version}/BasicStatus/{type}/{id}.
	/// </summary>
	[RoutePrefix("v{version:apiVersion}/BasicStatus")]
	[ApiVersion("2.0")]
	public class BasicStatusAndControlController : EntityController
	{
		/// <summary>
		/// These constants only build documentation text for the attributes below and do not affect
		/// request handling.
		/// </summary>
		public const string DOC_MAIN_PAGE_LINK_TO = "basicstatusandcontrol";
		public const string DOC_MAIN_PAGE_LINK_TEXT = "Basic Status And Control";

		public const string DOC_OVERVIEW_PAGE_LINK_TO = "overview";
		public const string DOC_OVERVIEW_PAGE_LINK_TEXT = "Overview";

		/// <summary>
		/// Joining the constants above gives the anchor &lt;a
		/// href=#/p/basicstatusandcontrol/overview&gt;Overview&lt;/a&gt;, which the permission
		/// notes then embed.
		/// </summary>
		public const string DOC_OVERVIEW_PAGE_LINK = "<a href=#/p/" + DOC_MAIN_PAGE_LINK_TO + "/" + DOC_OVERVIEW_PAGE_LINK_TO + ">" + DOC_OVERVIEW_PAGE_LINK_TEXT + "</a>";

		public const string DOC_QUERYABLE_TYPES = "List of Queryable Types can be found at the " + DOC_OVERVIEW_PAGE_LINK + " page.";

		/// <summary>
		/// This note is appended to endpoint descriptions, and DOC_READ_PERMISSION_NOTE below is
		/// its read-side counterpart.
		/// </summary>
		public const string DOC_WRITE_PERMISSION_NOTE = "Note: The request will only be performed for Queryable Types that have Write Permission enabled. " + DOC_QUERYABLE_TYPES;
		public const string DOC_READ_PERMISSION_NOTE = "Note: The request will only be performed for Queryable Types that have Read or Read Summary Permission enabled. " + DOC_QUERYABLE_TYPES;

		#region Main Entity Query Methods

		/// <summary>
		/// The type and id arrive as raw strings; this method does not parse or validate them
		/// before passing them on.
		/// </summary>
		[Route("{type}/{id}")]
		[HttpGet]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(null, "Contains the requested entity if found")]
		[ModelTypeAttribute(Type = typeof(GetEntityQueryParams))]
		[QueryParamAttribute("id", "The ID/Address of the DB Entity to get.")]
		[QueryParamAttribute("type", "The type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
		[NamedDocAttribute("Retrieve Specified DB Entity", "Get Entity for the requested Type and Id. <br>" + DOC_READ_PERMISSION_NOTE)]
		public async Task<IHttpActionResult> GetEntity(string type, string id, [FromUri]GetEntityQueryParams qParams)
		{
			// All lookup, permission handling and result shaping come from the inherited
			// GetEntityAsync.
			return await GetEntityAsync(type, id, qParams);
		}

		/// <summary>
		/// This single-segment route sits beside the literal routes PredefinedFilter/{filterId} and
		/// GetFilteredEntities/{type}. Web API attribute routing ranks literal segments ahead of
		/// parameters, so those paths reach their own actions and not this one or GetEntity.
		/// </summary>
		[Route("{type}")]
		[HttpGet]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(PagedQueryResult), null)]
		[ModelTypeAttribute(Type = typeof(PagedQueryParams))]
		[QueryParamAttribute("type", "The type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
		[NamedDocAttribute("Retrieve Paged DB Entities", "Get paged result of entities for the requested Type. <br>" + DOC_READ_PERMISSION_NOTE)]
		public async Task<IHttpActionResult> GetEntities(string type,
													  [FromUri]PagedQueryParams pagedQParams)
		{
			// Paging values bound from the query string are forwarded unchanged to the inherited
			// list query.
			return await GetEntityListAsync(type, pagedQParams);
		}


		[Route("PredefinedFilter/{filterId}")]
		[HttpGet]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(PagedQueryResult), null)]
		[ModelTypeAttribute(Type = typeof(PagedQueryParams))]
		[QueryParamAttribute("filterId", "The id of the Filter to use.")]
		[NamedDocAttribute("Retrieve Paged DB Entities Using Predefined Filter", "Get paged result of entities based on the requested Filter Id. <br>You can discover the Id fo the Filter by opening the desired Filter in System Designer --> Home --> Filters. Alternatively, you can do a paged query of 'DBObjectFilter' and retrive the Id from the result set.<br>" + DOC_READ_PERMISSION_NOTE)]
		public async Task<IHttpActionResult> PredefinedFilter(string filterId,
													  [FromUri]PagedQueryParams pagedQParams)
		{
			// The filter ID stands in for the type; the inherited GetEntityRelatedAsync resolves
			// it and applies paging.
			return await GetEntityRelatedAsync(filterId, pagedQParams);
		}

		[Route("GetFilteredEntities/{type}")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(PagedQueryResult), null)]
		[ModelTypeAttribute(Type = typeof(PagedQueryParams))]
		[RequestDocAttribute(null, "You can discover the XML to use to perform your desired filtering by opening 'System Designer' --> Home --> Filters --> Add New:<br>Configure the filter you want to have, and view the XML by pressing the 'Generate REST Filter' button at the bottom of the screen.")]
		[QueryParamAttribute("type", "The DB entity type.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
		[NamedDocAttribute("Retrieve Paged DB Entities Using Provided Filter", "Get paged result of Entities based on the provided filter query and Type." +
			 "<br>" + DOC_READ_PERMISSION_NOTE)]
		public async Task<IHttpActionResult> GetFilteredEntities(string type,
													  [FromUri]PagedQueryParams pagedQParams)
		{
			// This is a POST, but the body is not read here; only the type and the URI paging
			// parameters are passed to the inherited helper.
			return await GetEntityCollectionAsync(type, pagedQParams);
		}

		#endregion

		#region Control Methods
		/// <summary>
		/// Forwards the raw body XML as the action and waits up to five seconds for the command to
		/// complete.
		/// </summary>
		[Route("XML_Control")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[NamedDocAttribute("Process Action", "Sends the action specified in the request body and times out after 5 seconds.")]
		[RequestDocAttribute(null, "You can discover the XML to use to perform any action by opening 'System Designer' --> Automation --> Send Action Window:<br>Configure the action you want to send, and view the XML at the bottom of the screen.")]
		public async Task<IHttpActionResult> XML_Control()
		{
			// The HttpResponseMessage built by OnXmlControl is wrapped unchanged as the action
			// result.
			return ResponseMessage(await OnXmlControl(TimeSpan.FromSeconds(5)));
		}

		[Route("XML_ControlAsync")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[NamedDocAttribute("Process Action Asynchronously", "Sends the action specified in the request body, and wait for a response. All async actions return immediately.")]
		[RequestDocAttribute(null, "You can discover the XML to use to perform any action by opening 'System Designer' --> Automation --> Send Action Window:<br>Configure the action you want to send, and view the XML at the bottom of the screen.")]
		public async Task<IHttpActionResult> XML_ControlAsync()
		{
			// A zero wait is passed through, so the serialized command reflects whatever state it
			// has when SendControllerCommandAndWait returns without waiting.
			return ResponseMessage(await OnXmlControl(TimeSpan.Zero));
		}

		/// <summary>
		/// This method is shared by both XML control endpoints, which differ only in waitTime. The
		/// body is used verbatim as the action XML and is not parsed or checked here.
		/// </summary>
		[NonAction]
		private async Task<HttpResponseMessage> OnXmlControl(TimeSpan waitTime)
		{
			var content = await this.Request.Content.ReadAsStringAsync();

			// An empty or whitespace-only body is rejected with 400 before any session is opened.
			if (string.IsNullOrWhiteSpace(content))
			{
				return this.Request.CreateResponse(HttpStatusCode.BadRequest, "This action takes a controlCommand in the POST, but everything is null");
			}

			// The session binds the API context session to the calling operator and is disposed
			// when the using block ends. The serializer built on it is therefore only used inside
			// this block.
			using (ISession s = new OperatorSession(ApiContext.GetSession(), Operator))
			{
				var serializer = new DbObjectXmlReader(s);
				// Unlike the entity actions, this command is created without an action
				// description, because the action is only known as opaque XML.
				var controllerCommand = new ControllerCommand();
				// ProcessAction fills controllerCommand by reference, so it must run before the
				// command is serialized on the next line.
				ProcessAction(content, GetXMLSerializedOperatorUser(serializer), waitTime, controllerCommand);

				var action = SerializeHelper.SerializeItem(controllerCommand, null, true);

				return BuildMessageResponse(action);
			}
		}
		#endregion

		#region Entity Actions

		/// <summary>
		/// Grants temporary access through a door, with the unlock duration taken from the request
		/// options or the door's configuration.
		/// </summary>
		[Route("GrantAccess/{doorId}")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[RequestDocAttribute(typeof(GrantAccessActionOptions), null)]
		[QueryParamAttribute("doorId", "The ID/Address of Door to Temporarily Grant Access.")]
		[NamedDocAttribute("Grant Door Access", "Temporarily Grant Access through a Door with the provided doorId")]
		public async Task<IHttpActionResult> GrantAccess(string doorId)
		{
			// The options are deserialized from the request body via ApiUtilities before any
			// session is opened.
			var options = await ApiUtilities.ReadResponseAsync<GrantAccessActionOptions>(this.Request, true);

			using (ISession s = new OperatorSession(ApiContext.GetSession(), Operator))
			{
				// FindByAddress resolves doorId within the operator session, so the door is looked
				// up under that operator.
				var door = FindByAddress<Door>(s, doorId);
				var action = options.CreateAction(door);
				// A zero UnlockTime is treated as not supplied. For example, options that leave it
				// at 0 make the action use the door's configured UnlockTimeStandard.
				if (action.UnlockTime == TimeSpan.Zero)
				{
					action.UnlockTime = door.Configuration.UnlockTimeStandard;
				}

				var serializer = new DbObjectXmlReader(s);
				// The command is seeded with the description of the action's Completion edge,
				// matching the ActionEdgeType used when ProcessAction builds the message.
				var command = new ControllerCommand(action.GetActionDescription(ActionEdgeType.Completion));
				// The action goes through the same XML path as XML_Control: it is serialized by
				// the session-bound serializer, sent with the operator's XML as the causing
				// entity, and given a five-second wait.
				ProcessAction(serializer.Serialize(action), GetXMLSerializedOperatorUser(serializer), TimeSpan.FromSeconds(5), command);

				var actionResult = SerializeHelper.SerializeItem(command, null, true);

				return ResponseMessage(BuildMessageResponse(actionResult));
			}
		}

		[Route("OverrideDoor/{doorId}")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[QueryParamAttribute("doorId", "The ID/Address of the Door to Override.")]
		[RequestDocAttribute(typeof(OverrideDoorActionOptions), null)]
		[NamedDocAttribute("Override Door", "Override Door with the specified doorId")]
		public async Task<IHttpActionResult> OverrideDoor(string doorId)
		{
			// Apart from skipping the unlock-time default, this follows the same read, resolve,
			// serialize and send sequence as GrantAccess.
			var options = await ApiUtilities.ReadResponseAsync<OverrideDoorActionOptions>(this.Request, true);
			using (ISession s = new OperatorSession(ApiContext.GetSession(), Operator))
			{
				var door = FindByAddress<Door>(s, doorId);
				var action = options.CreateAction(door);

				var serializer = new DbObjectXmlReader(s);

				var command = new ControllerCommand(action.GetActionDescription(ActionEdgeType.Completion));

				ProcessAction(serializer.Serialize(action), GetXMLSerializedOperatorUser(serializer), TimeSpan.FromSeconds(5), command);

				var actionResult = SerializeHelper.SerializeItem(command, null, true);

				return ResponseMessage(BuildMessageResponse(actionResult));
			}
		}

		[Route("RemoveDoorOverride/{doorId}")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[QueryParamAttribute("doorId", "The ID/Address of the Door to Remove Override.")]
		[NamedDocAttribute("Remove Door Overrides", "Remove Overrides for Door with the specified doorId")]
		public async Task<IHttpActionResult> RemoveDoorOverride(string doorId)
		{
			// This endpoint reads the body itself instead of using ApiUtilities.ReadResponseAsync.
			var config = await this.Request.Content.ReadAsStringAsync();

			// An empty or whitespace body falls back to default RemoveDoorOverrideActionOptions,
			// so a request with no body still produces an action.
			RemoveDoorOverrideActionOptions p = String.IsNullOrWhiteSpace(config) ? new RemoveDoorOverrideActionOptions() : SerializeHelper.DeserializeItem<RemoveDoorOverrideActionOptions>(config);

			using (ISession s = new OperatorSession(ApiContext.GetSession(), Operator))
			{
				var door = FindByAddress<Door>(s, doorId);
				var action = p.CreateAction(door);
				var serializer = new DbObjectXmlReader(s);

				var command = new ControllerCommand(action.GetActionDescription(ActionEdgeType.Completion));

				ProcessAction(serializer.Serialize(action), GetXMLSerializedOperatorUser(serializer), TimeSpan.FromSeconds(5), command);

				var actionResult = SerializeHelper.SerializeItem(command, null, true);

				return ResponseMessage(BuildMessageResponse(actionResult));
			}
		}


		[Route("SetUserArea/{areaId}")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[QueryParamAttribute("areaId", "The ID/Address of the area to set the provided User.")]
		[RequestDocAttribute(typeof(SetUserAreaActionOptions), null)]
		[NamedDocAttribute("Set User Area", "Set User Area for the specified areaId.")]
		public async Task<IHttpActionResult> SetUserArea(string areaId)
		{
			// Here the area comes from the route and the remaining settings come from the body
			// options.
			var options = await ApiUtilities.ReadResponseAsync<SetUserAreaActionOptions>(this.Request, true);
			using (ISession s = new OperatorSession(ApiContext.GetSession(), Operator))
			{
				var area = FindByAddress<Area>(s, areaId);
				// Unlike the other option types, this CreateAction also receives the session along
				// with the area.
				var action = options.CreateAction(s, area);

				var serializer = new DbObjectXmlReader(s);

				var command = new ControllerCommand(action.GetActionDescription(ActionEdgeType.Completion));

				ProcessAction(serializer.Serialize(action), GetXMLSerializedOperatorUser(serializer), TimeSpan.FromSeconds(5), command);

				var actionResult = SerializeHelper.SerializeItem(command, null, true);

				return ResponseMessage(BuildMessageResponse(actionResult));
			}
		}

		[Route("GrantUserAmnesty/{userId}")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[QueryParamAttribute("userId", "The ID/Address of the User to Grant Amnesty.")]
		[RequestDocAttribute(typeof(GrantAmnestyActionOptions), null)]
		[NamedDocAttribute("Grant User Amnesty", "Grant Amnesty for User with the specified userId.")]
		public async Task<IHttpActionResult> GrantUserAmnesty(string userId)
		{
			// Follows the shared action sequence, with the target resolved as a User instead of a
			// Door.
			var options = await ApiUtilities.ReadResponseAsync<GrantAmnestyActionOptions>(this.Request, true);
			using (ISession s = new OperatorSession(ApiContext.GetSession(), Operator))
			{
				var user = FindByAddress<User>(s, userId);
				var action = options.CreateAction(user);

				var serializer = new DbObjectXmlReader(s);

				var command = new ControllerCommand(action.GetActionDescription(ActionEdgeType.Completion));

				ProcessAction(serializer.Serialize(action), GetXMLSerializedOperatorUser(serializer), TimeSpan.FromSeconds(5), command);

				var actionResult = SerializeHelper.SerializeItem(command, null, true);

				return ResponseMessage(BuildMessageResponse(actionResult));
			}
		}

		[Route("TriggerInput/{inputId}")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[QueryParamAttribute("inputId", "The ID/Address of the Input to trigger.")]
		[RequestDocAttribute(typeof(TriggerInputActionOptions), null)]
		[NamedDocAttribute("Trigger Input", "Trigger Input for the specified inputId")]
		public async Task<IHttpActionResult> TriggerInput(string inputId)
		{
			// Follows the shared action sequence, with the target resolved as an Input.
			var options = await ApiUtilities.ReadResponseAsync<TriggerInputActionOptions>(this.Request, true);
			using (ISession s = new OperatorSession(ApiContext.GetSession(), Operator))
			{
				var input = FindByAddress<Input>(s, inputId);
				var action = options.CreateAction(input);

				var serializer = new DbObjectXmlReader(s);

				var command = new ControllerCommand(action.GetActionDescription(ActionEdgeType.Completion));

				ProcessAction(serializer.Serialize(action), GetXMLSerializedOperatorUser(serializer), TimeSpan.FromSeconds(5), command);

				var actionResult = SerializeHelper.SerializeItem(command, null, true);

				return ResponseMessage(BuildMessageResponse(actionResult));
			}
		}

		[Route("IsolateInput/{inputId}")]
		[HttpPost]
		[ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.StatusAndControl)]
		[ApiExceptionFilter]
		[VersionAttribute(1)]
		[ResponseDocAttribute(typeof(ControllerCommand), null)]
		[QueryParamAttribute("inputId", "The ID/Address of the Input to Isolate.")]
		[RequestDocAttribute(typeof(IsolateInputActionOptions), null)]
		[NamedDocAttribute("Isolate Input", "Isolate Input for the specified inputId")]
		public async Task<IHttpActionResult> IsolateInput(string inputId)
		{
			// This is the same sequence as TriggerInput; only the options type, and so the created
			// action, differs.
			var options = await ApiUtilities.ReadResponseAsync<IsolateInputActionOptions>(this.Request, true);
			using (ISession s = new OperatorSession(ApiContext.GetSession(), Operator))
			{
				var input = FindByAddress<Input>(s, inputId);
				var action = options.CreateAction(input);

				var serializer = new DbObjectXmlReader(s);

				var command = new ControllerCommand(action.GetActionDescription(ActionEdgeType.Completion));

				ProcessAction(serializer.Serialize(action), GetXMLSerializedOperatorUser(serializer), TimeSpan.FromSeconds(5), command);

				var actionResult = SerializeHelper.SerializeItem(command, null, true);

				return ResponseMessage(BuildMessageResponse(actionResult));
			}
		}
		#endregion

		#region Helpers

		/// <summary>
		/// Callers pass a DbObjectXmlReader, which this parameter accepts as a
		/// DBObjectXMLSerializer.
		/// </summary>
		[NonAction]
		private string GetXMLSerializedOperatorUser(DBObjectXMLSerializer serializer)
		{
			Operator callingUser = Operator;
			// With no operator on the request, null is returned and passed to InvokeActionMessage
			// as the causing-entity XML.
			if (callingUser == null)
			{
				return null;
			}
			return serializer.Serialize(callingUser);

		}
		/// <summary>
		/// All control endpoints route through here, so message construction and dispatch happen in
		/// this one place.
		/// </summary>
		[NonAction]
		private void ProcessAction(string actionXML, string causingEntityXML, TimeSpan waitTime, ControllerCommand controllerCommand)
		{

			// A fresh Guid is generated for each call, so every dispatched action gets its own
			// message identifier, always with the Completion edge.
			InvokeActionMessage a = new InvokeActionMessage(Guid.NewGuid(), actionXML, causingEntityXML, ActionEdgeType.Completion);
			// This call is not awaited. The calling endpoint stays inside this method until
			// SendControllerCommandAndWait returns, which depends on waitTime: five seconds for
			// most endpoints and zero for XML_ControlAsync.
			Singletons.ActionCommands.SendControllerCommandAndWait(ApiContext, a, waitTime, controllerCommand);
		}
		#endregion
	}
}
