/*
 * Runs an operator's command against one entity. The caller's session must grant the SendAction
 * feature permission. The entity type name is then resolved, and CommandRegistry turns the type,
 * action text and ID into a command object that is executed with the web environment.
 */
using System;
using System.Web.Http;
using ActionCommands;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;

namespace IXLAVO.Integriti.WebInterface.Controllers
{
    /// <summary>
    /// Represents the action request item
    /// </summary>
    public class ActionModel {
      /// <summary>
      /// The ID of the target entity
      /// </summary>
        public string ID;

        /// <summary>
        /// The name and possibly JSON encoded param of the action
        /// </summary>
        public string Action;

        /// <summary>
        /// The entity type of the target
        /// </summary>
        public string EntityType;
    }

    /// <summary>
    /// Controller for Actions
    /// </summary>
    [RoutePrefix("api/Action")]
    [ActionLoggingFilter]
    public class WIActionController : WebInterfaceControllerBase
    {
        /// <summary>
        /// Performs the specified action.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        [Route("Perform")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult Perform([FromBody] ActionModel action)
        {
            var user = GetSession();

            // The permission check comes before any lookup, so an operator without SendAction gets
            // a SecurityException and nothing is resolved or run.
            if (!user.OperatorPermissions
                     .CheckFeaturePermissions(fp => fp.SendAction))
            {
                throw new System.Security.SecurityException(
                    TS.TranslateFS("Operator doesn't have permissions to send actions"));
            }

            var type = DBObjectTypeInfo.Get(action.EntityType);
            
            // Every command receives the configured default door unlock time, whatever the action
            // text says.
            var doorUnlockDuration = InterfaceConfig.ServiceSettings.DefaultDoorUnlockTime;

            var entityAction = CommandRegistry.ExecuteCommand(user,
                        type.Type,
                        action.Action,
                        action.ID,
                        doorUnlockDuration);


            // The command object returned above does nothing until Execute runs it with the same
            // user.
            entityAction.Execute(user, WebEnvironment);

            return Ok();
        }
    }
}
