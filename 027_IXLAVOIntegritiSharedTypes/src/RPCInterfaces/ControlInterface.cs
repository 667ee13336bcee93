/*
 * Event data for entity control status and for guard tour instance changes. Each type is filled
 * once through its constructor and exposes read-only properties afterwards. Control status can be
 * built in two ways: for an action invocation, which records the action and its edge, or for a
 * controller, which records a controller id. The action form delegates to the controller form, so
 * both share the same command id, state, description and error fields.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using Action = IXLAVO.Integriti.DbObjects.Action;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class EntityControlStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Chains to the controller constructor with controller id 0, so a status built from an
        /// action always reports ControllerId 0. Action and Edge are set afterwards.
        /// </summary>
        public EntityControlStatusEventArgs(Guid commandId, AsyncOperationState state, Action action, ActionEdgeType edge,
            string description, InvokeActionStatusMessage.ActionErrors error)
            : this(commandId, 0, description, state, error)
        {
            Action = action;
            Edge = edge;
        }

        /// <summary>
        /// Leaves Action and Edge at their defaults: null for Action and the zero value for Edge.
        /// </summary>
        public EntityControlStatusEventArgs(Guid commandId, int controllerId, string description,
            AsyncOperationState state, InvokeActionStatusMessage.ActionErrors error)
        {
            State = state;
            CommandID = commandId;
            ControllerId = controllerId;
            Description = description;
            Error = error;
        }

        public Guid CommandID { get; private set; }
        public int ControllerId { get; private set; }
        public string Description { get; private set; }
        public AsyncOperationState State { get; private set; }


        public InvokeActionStatusMessage.ActionErrors Error { get; private set; }

        public Action Action { get; private set;}
        public ActionEdgeType Edge { get; private set; }
    }

    // Additional EventArgs for GuardTour instances changed:
    public class GuardTourInstancesChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the list reference passed in rather than a copy, so later changes to that list
        /// show through GuardTourInstanceIds.
        /// </summary>
        public GuardTourInstancesChangedEventArgs(System.Collections.Generic.List<System.Guid> guardTourInstanceIds)
        {
            GuardTourInstanceIds = guardTourInstanceIds;
        }

        public System.Collections.Generic.List<System.Guid> GuardTourInstanceIds { get; private set; }
    }
}
