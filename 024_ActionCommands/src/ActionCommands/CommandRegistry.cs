using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ActionCommands
{
    public static class CommandRegistry
    {
        public class CommandDescriptor
        {
            public Type EntityType;
            public string ImageResourge { get; set; }
            public string CommandName { get; set; }
            public string DisplayName { get; set; }
            /// <summary>
            /// this can be used to hide actions that are not able to be performaed by a user, this is compared agains the security key sent with the API request
            /// </summary>
            public Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> AccessCondition { get; set; }
            /// <summary>
            /// this is the action the client should perform
            /// </summary>
            public ActionInvoker ActionToPerform { get; set; }
            /// <summary>
            /// Tests whether or not the supplied session has permission to use this command
            /// </summary>
            /// <param name="session"></param>
            /// <returns></returns>
            public bool CheckAccess(WebSession session)
            {
                if (this.AccessCondition != null)
                {
                    return session.CheckFeaturePermissions(this.AccessCondition);
                }
                else
                {
                    return true;
                }
            }

            public CommandDescriptor(Type Type, string ImageResource, string DisplayName, Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> AccessCondition, ActionInvoker ActionToPerform)
            {
                this.EntityType = Type;
                this.ImageResourge = ImageResource;
                this.DisplayName = DisplayName;
                this.CommandName = DisplayName.Replace(" ", "");// remove any whitespace;
                this.AccessCondition = AccessCondition;
                this.ActionToPerform = ActionToPerform;
            }

        }
        /// <summary>
        /// Register a command to the commands list, 
        /// </summary>
        /// <param name="Type">the Type the command will be activated on</param>
        /// <param name="ImageResource"> the image resource to use to dispaly this command within the UI</param>
        /// <param name="DisplayName">The name that will be displayed for this command to users</param>
        /// <param name="ActionToPerform">A function that that will be called if the command is triggered by a user</param>
        public static void RegisterCommand(Type Type, string ImageResource, string DisplayName, ActionFactory ActionToPerform)
        {
            RegisterCommand(Type, ImageResource, DisplayName, null, ActionToPerform);
        }
        /// <summary>
        /// Register a command to the commands list, 
        /// </summary>
        /// <param name="Type">the Type the command will be activated on</param>
        /// <param name="ImageResource"> the image resource to use to dispaly this command within the UI</param>
        /// <param name="DisplayName">The name that will be displayed for this command to users</param>
        /// <param name="AccessCondition">this function is used to determain whether or not the command can be displayed to the user, using thier FeaturePermissions</param>
        /// <param name="ActionToPerform">A function that that will be called if the command is triggered by a user</param>
        public static void RegisterCommand(Type Type, string ImageResource, string DisplayName, Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> AccessCondition, ActionFactory ActionToPerform)
        {
            RegisterCommand(Type, ImageResource, DisplayName, AccessCondition, new ActionInvoker((entityType, affectedObjectId, duration) => new InvokeActionCommand(ActionToPerform.Invoke(entityType, affectedObjectId, duration))));
        }
        /// <summary>
        /// Register a command to the commands list, 
        /// </summary>
        /// <param name="Type">the Type the command will be activated on</param>
        /// <param name="ImageResource"> the image resource to use to dispaly this command within the UI</param>
        /// <param name="DisplayName">The name that will be displayed for this command to users</param>
        /// <param name="ActionToPerform">A function that that will be called if the command is triggered by a user</param>
        public static void RegisterCommand(Type Type, string ImageResource, string DisplayName, ActionInvoker ActionToPerform)
        {
            RegisterCommand(Type, ImageResource, DisplayName, null, ActionToPerform);
        }
        /// <summary>
        /// Register a command to the commands list, 
        /// </summary>
        /// <param name="Type">the Type the command will be activated on</param>
        /// <param name="ImageResource"> the image resource to use to dispaly this command within the UI</param>
        /// <param name="DisplayName">The name that will be displayed for this command to users</param>
        /// <param name="AccessCondition">this function is used to determain whether or not the command can be displayed to the user, using thier FeaturePermissions</param>
        /// <param name="ActionToPerform">A function that that will be called if the command is triggered by a user</param>
        public static void RegisterCommand(Type Type, string ImageResource, string DisplayName, Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> AccessCondition, ActionInvoker ActionToPerform)
        {
            if (commands.TryGetValue(Type, out var typeCommands) == false)// the key is not yet in the dictionary
            {
                commands.Add(Type, typeCommands = new());
            }

            typeCommands.Add(new(Type, ImageResource, DisplayName, AccessCondition, ActionToPerform));
        }

        /// <summary>
        /// Returns the commands registered for the supplied type, or an empty list if there are none
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static List<CommandDescriptor> GetCommands(Type Type)
        {
            if (commands.TryGetValue(Type, out var typeCommands) == false)
            {
                return new List<CommandDescriptor>();
            }

            return typeCommands;
        }

        /// <summary>
        /// this is used to hanbdle commands from a client, it will call the correct commands action, assuming it is a registered action, and the action in question is available to the user in question
        /// </summary>
        /// <param name="session"></param>
        /// <param name="entityType"></param>
        /// <param name="CommandName"></param>
        /// <param name="entityObjectId"></param>
        /// <param name="duration"></param>
        /// <returns>the command to be run for the session</returns>
        internal static SessionCommand ExecuteCommand(WebSession session, Type entityType, string CommandName, string entityObjectId, TimeSpan duration)
        {
            var theCommand = GetCommands(entityType).FirstOrDefault(x => x.CommandName == CommandName);
            if (theCommand == null || theCommand.CheckAccess(session) == false)// the Action is not registered, or the user does not have permission to use this command
            {
                throw new System.Security.SecurityException(TS.TranslateFS("From static method Cammands.PerformAction, Attempting to run a command that is not registered within the commands list?"));
            }

            return theCommand?.ActionToPerform.Invoke(entityType, entityObjectId, duration);


        }
        private static readonly Dictionary<Type, List<CommandDescriptor>> commands = new();

        public delegate IXLAVO.Integriti.DbObjects.Action ActionFactory(Type entityType, string affectedObjectId, TimeSpan duration);

        public delegate SessionCommand ActionInvoker(Type entityType, string affectedObjectId, TimeSpan duration);

        static CommandRegistry()
        {
            #region Lock down command

            RegisterCommand(typeof(Door), IntegritiResource.DOOR, TS.Translate("Lock Down"), (c) => c.CanLatchUnlockDoors, (type, id, dur) =>
            {
                // call unlockdown on the target door
                var doorAction = new DoorAction();
                doorAction.SetAffectedObject(LoadEntity(type, id));
                doorAction.OnAssert = ActionPredicate.TurnOn;
                return doorAction;
            });

            #endregion Lock down command

            #region Unlock command

            RegisterCommand(typeof(Door), IntegritiResource.DOOR, TS.Translate("Unlock"), (type, id, dur) =>
            {
                // call unlock on the target door
                var doorAction = new DoorAction();
                doorAction.SetAffectedObject(LoadEntity(type, id));
                doorAction.OnAssert = ActionPredicate.TurnOn;
                doorAction.UnlockTime = dur;
                return doorAction;
            });

            #endregion Unlock command

            #region Lock command

            RegisterCommand(typeof(Door), IntegritiResource.DOOR, TS.Translate("Lock"), (type, id, dur) =>
            {
                // call reset on the target door
                var doorAction = new DoorAction();
                var resultOfSet = doorAction.SetAffectedObject(LoadEntity(type, id));
                doorAction.OnAssert = ActionPredicate.TurnOff;
                return doorAction;
            });

            #endregion Lock command

            #region Lock down command

            RegisterCommand(typeof(DoorList), IntegritiResource.DOORS, TS.Translate("Lock Down"), (c) => c.CanLatchUnlockDoors, (type, id, dur) =>
            {
                //call unlockdown on the target door
                var doorlistAction = new DoorListAction();
                doorlistAction.SetAffectedObject(LoadEntity(type, id));
                doorlistAction.OnAssert = ActionPredicate.TurnOn;
                return doorlistAction;
            });

            #endregion Lock down command

            #region Unlock command

            RegisterCommand(typeof(DoorList), IntegritiResource.DOORS, TS.Translate("Unlock"), (type, id, dur) =>
            {
                // call unlock on the target door
                var doorlistAction = new DoorListAction();
                doorlistAction.SetAffectedObject(LoadEntity(type, id));
                doorlistAction.OnAssert = ActionPredicate.TurnOn;
                doorlistAction.UnlockTime = dur;
                return doorlistAction;
            });

            #endregion Unlock command

            #region Lock command

            RegisterCommand(typeof(DoorList), IntegritiResource.DOORS, TS.Translate("Lock"), (type, id, dur) =>
            {
                // call reset on the target door
                var doorlistAction = new DoorListAction();
                doorlistAction.SetAffectedObject(LoadEntity(type, id));
                doorlistAction.OnAssert = ActionPredicate.TurnOff;
                return doorlistAction;
            });

            #endregion Lock command

            #region Secure command

            RegisterCommand(typeof(Area), IntegritiResource.AREA, TS.Translate("Secure"), (type, id, dur) =>
            {
                //force the area to reset (secure)
                var AreaActoin = new AreaAction();
                AreaActoin.SetAffectedObject(LoadEntity(type, id));
                AreaActoin.OnAssert = ActionPredicate.TurnOff;
                return AreaActoin;
            });

            #endregion Secure command

            #region Unsecure command

            RegisterCommand(typeof(Area), IntegritiResource.AREA, TS.Translate("Unsecure"), (type, id, dur) =>
            {
                // call set on the target Area
                var AreaActoin = new AreaAction();
                AreaActoin.SetAffectedObject(LoadEntity(type, id));
                AreaActoin.OnAssert = ActionPredicate.TurnOn;
                return AreaActoin;
            });

            #endregion Unsecure command

            #region Enable Command

            RegisterCommand(typeof(Input), IntegritiResource.INPUT, TS.Translate("Enable"), (type, id, dur) =>
            {
                // call reset on the target Input
                var isolateAct = new IsolateAction();
                isolateAct.SetAffectedObject(LoadEntity(type, id));
                isolateAct.OnAssert = ActionPredicate.TurnOff;
                isolateAct.IsolateMode = ActionIsolateMode.IsolateMode;
                isolateAct.Sticky = false;
                return isolateAct;
            });

            #endregion Enable Command

            #region Disable Command

            RegisterCommand(typeof(Input), IntegritiResource.INPUT, TS.Translate("Disable"), (type, id, dur) =>
            {
                // call isolate to the target Input, isolate-sticky
                var isolateAct = new IsolateAction();
                isolateAct.SetAffectedObject(LoadEntity(type, id));
                isolateAct.OnAssert = ActionPredicate.TurnOn;
                isolateAct.IsolateMode = ActionIsolateMode.IsolateMode;
                isolateAct.Sticky = true;
                return isolateAct;
            });

            #endregion Disable Command

            #region Isolate Command

            RegisterCommand(typeof(Input), IntegritiResource.INPUT, TS.Translate("Isolate"), (type, id, dur) =>
            {
                // call isolate to the target Input
                var isolateAct = new IsolateAction();
                isolateAct.SetAffectedObject(LoadEntity(type, id));
                isolateAct.OnAssert = ActionPredicate.TurnOn;
                isolateAct.IsolateMode = ActionIsolateMode.IsolateMode;
                return isolateAct;
            });

            #endregion Isolate Command

            #region Secure command

            RegisterCommand(typeof(AreaList), IntegritiResource.AREAS, TS.Translate("Secure"), (type, id, dur) =>
            {
                //force the area to reset (secure)
                var AreaActoin = new AreaListAction();
                AreaActoin.SetAffectedObject(LoadEntity(type, id));
                AreaActoin.OnAssert = ActionPredicate.TurnOff;
                return AreaActoin;
            });

            #endregion Secure command

            #region Unsecure command

            RegisterCommand(typeof(AreaList), IntegritiResource.AREAS, TS.Translate("Unsecure"), (type, id, dur) =>
            {
                // call set on the target Area
                var AreaActoin = new AreaListAction();
                AreaActoin.SetAffectedObject(LoadEntity(type, id));
                AreaActoin.OnAssert = ActionPredicate.TurnOn;
                return AreaActoin;
            });

            #endregion Unsecure command

            #region relay off

            RegisterCommand(typeof(Auxiliary), IntegritiResource.OUTPUT, TS.Translate("Off"), (type, id, dur) =>
            {
                var action = new AuxAction();
                action.SetAffectedObject(LoadEntity(type, id));
                action.OnAssert = ActionPredicate.TurnOff;
                return action;
            });

            #endregion relay off

            #region relay on

            RegisterCommand(typeof(Auxiliary), IntegritiResource.OUTPUT, TS.Translate("On"), (type, id, dur) =>
            {
                var action = new AuxAction();
                action.SetAffectedObject(LoadEntity(type, id));
                action.OnAssert = ActionPredicate.TurnOn;
                return action;
            });

            #endregion relay on

            #region relay off

            RegisterCommand(typeof(AuxiliaryList), IntegritiResource.OUTPUTS, TS.Translate("Off"), (type, id, dur) =>
            {
                var action = new AuxListAction();
                action.SetAffectedObject(LoadEntity(type, id));
                action.OnAssert = ActionPredicate.TurnOff;
                return action;
            });

            #endregion relay off

            #region relay on

            RegisterCommand(typeof(AuxiliaryList), IntegritiResource.OUTPUTS, TS.Translate("On"), (type, id, dur) =>
            {
                var action = new AuxListAction();
                action.SetAffectedObject(LoadEntity(type, id));
                action.OnAssert = ActionPredicate.TurnOn;
                return action;
            });

            #endregion relay on

            #region Named Action

            RegisterCommand(typeof(NamedAction), IntegritiResource.OS_APPLICATION, TS.Translate("Off"), (entityType, affectedObjectId, duration) =>
            {
                return new InvokeNamedActionCommand(long.Parse(affectedObjectId), false);
            });

            RegisterCommand(typeof(NamedAction), IntegritiResource.OS_APPLICATION, TS.Translate("On"), (entityType, affectedObjectId, duration) =>
            {
                return new InvokeNamedActionCommand(long.Parse(affectedObjectId), true);
            });

            #endregion Named Action

            #region Run NamedAction

            RegisterCommand(typeof(ScheduledTask), IntegritiResource.ACTION, TS.Translate("Run Now"), (entityType, affectedObjectId, duration) =>
            {
                // tell the server to run the scheduled task immediatly
                return new ScheduleTaskTriggerCommand(Guid.Parse(affectedObjectId));
            });

            #endregion Run NamedAction

        }
        public static IXLAVO.ORM.DBObject LoadEntity(Type entityType, string affectedObjectId)
        {
            var info = DBObjectTypeInfo.Get(entityType);

            object val = Convert.ChangeType(affectedObjectId, info.ORMTypeInfo.PrimaryKey.TargetType);

            var DBObject = (IXLAVO.ORM.DBObject)Activator.CreateInstance(info.Type);
            IXLAVO.ORM.ORMUtilities.SetEntityIdentity(DBObject, val);
            IXLAVO.ORM.ORMUtilities.AcceptEntityChanges(DBObject);

            return DBObject;
        }
    }
}
