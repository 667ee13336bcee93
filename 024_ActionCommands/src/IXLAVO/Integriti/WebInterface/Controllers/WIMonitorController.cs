/*
 * Serves two grid endpoints for a monitoring view. GetSchema describes the columns for one entity
 * type: fixed ID, Address, Name and Status text columns, plus a Commands column listing the
 * commands this session may send. GetGridData loads one page of rows for a posted filter. It wraps
 * each Entity or ScheduledTask row in a MonitoringResult and writes the page as JSON by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using ActionCommands;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.WebInterface.Models;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.WebInterface.Controllers
{
  using IXLAVO.Integriti.DbObjects;
  using IXLAVO.Integriti.DbObjects.Scheduler;
  using IXLAVO.Logging;
  using IXLAVO.Util;
  using Newtonsoft.Json;

  [ActionLoggingFilter]
  [RoutePrefix("api/Monitor")]
  public class WIMonitorController : WebInterfaceControllerBase
  {
    /// <summary>
    /// Gets the grid headers (including column types)-  that the client will use to render the grid
    /// </summary>
    [Route("schema/{entityTypeName}")]
    [ControllerAuthorizationFilter]
    [HttpGet]
    public IHttpActionResult GetSchema(String entityTypeName)
    {
      WebSession sess = this.GetSession();
      Log.WriteNamed(LogLevel.Info, "Monitor", "Getting grid schema for type:", entityTypeName);

      // An unknown type name yields 404 before any schema is built.
      var type = DBObjectTypeInfo.Get(entityTypeName);
      if (type == null)
      {
        return this.NotFound();
      }

      MonitorSchema schema = new MonitorSchema(type.Type.Name, type.DisplayName, type.PluralDisplayName);
      // MonitorStatusTypeName is left unset when the type has no entity-state counterpart.
      Type es = EntityManager.ConvertToEntityStateType(type.Type);
      if (es != null)
      {
        schema.MonitorStatusTypeName = es.Name;
      }



      // Columns appear in the order added here, and Address starts hidden on the client.
      schema.AddSchema(new TextSchema("ID", "ID"), false);
      schema.ColumnProperties.Add(new ColumnProperty("ID"));

      schema.AddSchema(new TextSchema("Address", "Address"), false) ;
      schema.ColumnProperties.Add(new ColumnProperty("Address") { DefaultVisibility = false });

      schema.AddSchema(new TextSchema("Name", "Name"), false);
      schema.ColumnProperties.Add(new ColumnProperty("Name"));

      schema.AddSchema(new TextSchema("Status", "Status"), false);
      schema.ColumnProperties.Add(new ColumnProperty("Status") { IsAutoWidth = false });

      // A command is offered only if its own access check passes for this session.
      List<CommandRegistry.CommandDescriptor> commands = CommandRegistry.GetCommands(type.Type);
      List<Command> supportedCommands = new List<Command>();
      foreach (CommandRegistry.CommandDescriptor commandAttribute in commands)
      {
        if (commandAttribute.CheckAccess(sess))
          supportedCommands.Add(
            new Command()
            {
              CommandName = commandAttribute.CommandName,
              DisplayName = commandAttribute.DisplayName,
              EntityType = commandAttribute.EntityType.Name
            }
          );
      }
      // The Commands schema needs both at least one allowed command and the SendAction feature
      // permission.
      if (supportedCommands.Any())
      {
        if (sess.CheckFeaturePermissions(fp => fp.SendAction))
          schema.AddSchema(new CommandSchema("Commands", "Commands") { Commands = supportedCommands }, false);
      }

      schema.ColumnProperties.Add(new ColumnProperty("Commands"));


      return this.Ok(schema);
    }

    /// <summary>
    /// Flattens a row into five strings. An object that is neither an Entity nor a ScheduledTask
    /// leaves every property null.
    /// </summary>
    public class MonitoringResult
    {
      public MonitoringResult(AbstractIntegritiObject o)
      {
        var monObj = o as Entity;
        if (monObj != null)
        {
          this.ID = monObj.ID.ToString();
          this.Address = monObj.Address;
          this.Name = monObj.Name;
          this.EntityType = monObj.GetType().Name;
          this.State = monObj.State != null ? monObj.State.Summary : "";
        }
        var monObj2 = o as ScheduledTask;
        if (monObj2 != null)
        {
          this.ID = monObj2.ID.ToString();
          // A scheduled task has no address, so its Name fills both Address and Name.
          this.Address = monObj2.Name;
          this.Name = monObj2.Name;
          this.EntityType = monObj2.GetType().Name;
          // State shows the last run time, formatted through TS.TranslateFS, or is empty when
          // there is no status.
          this.State = monObj2.Status != null ? TS.TranslateFS("Last Run at: {0,dt}", monObj2.Status.LastRunTime) : "";
        }
      }
      public String ID { get; set; }
      public String Address { get; set; }
      public String Name { get; set; }
      public String State { get; set; }
      public String EntityType { get; set; }
    }

    [ControllerAuthorizationFilter]
    [HttpPost]
    [Route("gridData")]
    public IHttpActionResult GetGridData([FromBody]GridRequestFilter filter)
    {
      HttpResponseMessage response = this.Request.CreateResponse();

      GridQuery context = new GridQuery(filter);
      using (ISession session = this.CreateSession())
      {
        // LoadIds runs first on the same session that GetPage then uses to fetch the page.
        context.LoadIds(session);
        GridRequestResult res = context.GetPage(session);

        // OfType and Select are deferred, so rows are wrapped only during serialization. That
        // happens inside the using block while the session is still open.
        res.Result = res.Result.OfType<AbstractIntegritiObject>().Select(e => new MonitoringResult(e));

        var settings = new JsonSerializerSettings();
        // TypeNameHandling.None keeps $type metadata out of the JSON.
        settings.TypeNameHandling = TypeNameHandling.None;

        string resultsJson = JsonConvert.SerializeObject(res, settings);

        response.Content = new StringContent(resultsJson, System.Text.Encoding.UTF8, "application/json");
      }


      return this.ResponseMessage(response);
    }

  }
}
