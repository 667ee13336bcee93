/*
 * Runs a stored controller action as a scheduled task and reports whether every resulting
 * invocation completed. Execute deserializes ActionToSendXML, finds the entity types the action
 * accepts, and builds invocation messages according to the selection mode. It builds either one
 * message carrying the stored XML or one message per target entity, with the action re-serialized
 * for each. The messages are then sent one after another, each waiting for a DoneOK status. The
 * task succeeds only if every reply reached that state.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.ORM.XML;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Scheduling;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Action = IXLAVO.Integriti.DbObjects.Action;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public partial class ControllerActionTaskAction : TaskAction
    {
        const int ACTION_TIMEOUT_SECONDS = 30;

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum EntitySelectionMode
        {
            [IRDescription("Use Selected Entity")]
            UseSelectedEntity = 0,
            [IRDescription("Use Entities From Context")]
            UseFromContext = 1,
            [IRDescription("Use Entities From Integrated Device In Context")]
            UseFromIntegratedDevice = 2,
        }

        public ControllerActionTaskAction() { }

        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.ControllerAction;
            }
        }

        /// <summary>
        /// Holds a serialized Action. Execute deserializes it afresh on every run, and the
        /// selected-entity mode sends it unchanged.
        /// </summary>
        public string ActionToSendXML { get; set; }
        public ActionEdgeType EdgeType { get; set; }
        public string ActionDescription { get; set; }
        public EntitySelectionMode GetEntitiesFromContext { get; set; }

        public override bool Execute(ContextBase context)
        {
            IServiceContext serviceContext = SchedulerService.Instance.SchedulerEnvironment;
            using(ISession session = serviceContext.GetSession())
            {
                DBObjectXMLSerializer serializer = session.CreateXMLSerializer();
                // The `as` cast gives null when the XML is not an Action.
                // GetAllowedEntityTypesForAction then returns an empty list.
                Action action = serializer.Deserialize(this.ActionToSendXML) as Action;
                List<Type> allowedTypes = this.GetAllowedEntityTypesForAction(action);
                List<InvokeActionMessage> invokeActionMessages = new List<InvokeActionMessage>();

                // A value outside the three members adds no messages, so Execute returns true
                // without sending anything.
                switch (this.GetEntitiesFromContext)
                {
                    case EntitySelectionMode.UseSelectedEntity:
                        // Produces exactly one message. The operator's user is serialized when an
                        // operator is set, and null is sent otherwise.
                        invokeActionMessages.Add(
                            new InvokeActionMessage(Guid.Empty, this.ActionToSendXML,
                                this.OperatorToRunAs != null ? serializer.Serialize(this.OperatorToRunAs.User) : null,
                                this.EdgeType));
                        break;
                    case EntitySelectionMode.UseFromContext:
                        foreach(var entity in this.GetEntitiesForInvocation(context, allowedTypes))
                        {
                            // The same action object is reused for every entity. Serializing it
                            // straight after setting the affected object fixes that entity into
                            // this message's XML before the next iteration overwrites it.
                            action.SetAffectedObject(entity);
                            invokeActionMessages.Add(
                                new InvokeActionMessage(Guid.Empty, serializer.Serialize(action),
                                this.OperatorToRunAs != null ? serializer.Serialize(this.OperatorToRunAs.User) : null,
                                this.EdgeType));
                        }
                        break;
                    case EntitySelectionMode.UseFromIntegratedDevice:
                        foreach (var entity in this.GetEntitiesFromIntegratedDeviceIdInContext(context, allowedTypes, session))
                        {
                            action.SetAffectedObject(entity);
                            invokeActionMessages.Add(
                                new InvokeActionMessage(Guid.Empty, serializer.Serialize(action),
                                this.OperatorToRunAs != null ? serializer.Serialize(this.OperatorToRunAs.User) : null,
                                this.EdgeType));
                        }
                        break;
                }

                // Runs once after all messages are built, so its effect lands only on the action
                // object in the last state set by This, not on the XML already queued; a stored XML
                // that is no action has nothing to prepare.
                action?.PrepareActionForUse();

                // Starts true, so an empty message list counts as success.
                var success = true;

                foreach (var m in invokeActionMessages)
                {
                    // Messages go out in list order, and each one blocks until a matching DoneOK
                    // status arrives or the 30000 timeout passes.
                    var result = SchedulerService.Instance.MessageSync.SendWaitForCondition<InvokeActionStatusMessage>(
                        m, 30000, status => status.State == AsyncOperationState.DoneOK);

                    // A null result counts as failure. The send happens before this check, so
                    // later messages are still sent after a failure. For example, with three
                    // messages where the second times out, all three are sent and Execute returns
                    // false.
                    success = success && result != null && result.State == AsyncOperationState.DoneOK;
                }

                return success;
            }
        }

        /// <summary>
        /// Builds the list of entity types the action accepts from its runtime type.
        /// SetUserAreaAction is tested first, so its fixed list applies whatever attributes it
        /// carries.
        /// </summary>
        private List<Type> GetAllowedEntityTypesForAction(Action action)
        {
            if (action == null)
                return new List<Type>();

            if(action is SetUserAreaAction)
            {
                var returnValue = new List<Type>();

                returnValue.Add(typeof(User));
                returnValue.Add(typeof(Area));
                returnValue.Add(typeof(Location));

                return returnValue;
            }

            if (action is EntityAction ea)
            {
                // Inherited attributes are included, and only the first TypeFilterAttribute found
                // is used.
                TypeFilterAttribute tfa = ea.GetType().GetCustomAttributes(true).Where(a => a is TypeFilterAttribute).FirstOrDefault() as TypeFilterAttribute;

                if (tfa != null)
                    return tfa.AllowedTypes.ToList();

                return new List<Type>();
            }
            else if(action is FloorLiftActionBase fla)
            {
                TypeFilterAttribute tfa = fla.GetType().GetCustomAttributes(true).Where(
                    a => a is TypeFilterAttribute).FirstOrDefault() as TypeFilterAttribute;

                var allowedEntityTypes = tfa?.AllowedTypes ?? new Type[0];

                tfa = fla.GetType().GetCustomAttributes(true).Where(
                    a => a is TypeFilterAttribute).FirstOrDefault() as TypeFilterAttribute;

                var allowedFloorTypes = tfa?.AllowedTypes ?? new Type[0];

                // Union removes duplicate types, and a missing attribute contributes an empty
                // array.
                return allowedEntityTypes.Union(allowedFloorTypes).ToList();
            }

            // Any other kind of action, or none, accepts no entity types.
            return new List<Type>();
        }

        /// <summary>
        /// Loads the integrated device by id and returns the Entity of each non-null association.
        /// An unknown id yields an empty list.
        /// </summary>
        private List<Entity> GetEntitiesFromIntegratedDeviceId(Guid integratedDeviceId, ISession session)
        {
            IntegratedDevice cameraHub = session.GetObject<IntegratedDevice>(integratedDeviceId);

            if (cameraHub != null)
                return cameraHub.Associations.Where(e => e != null).Select(e => e.Entity).ToList() ?? new List<Entity>();

            return new List<Entity>();
        }

        public override string ActionTypeName()
        {
            // Returns the localized controller-task header text.
            return IntegritiResourceManager.GetString("ActionTasks", "ControllerTaskHeader");
        }

        public override string ToString()
        {
            // Falls back to the same localized header when no description is set or it is empty.
            if(String.IsNullOrEmpty(ActionDescription))
                return IntegritiResourceManager.GetString("ActionTasks", "ControllerTaskHeader");
            return this.ActionDescription;
        }
    }
}
