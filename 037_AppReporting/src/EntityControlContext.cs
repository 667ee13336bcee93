/*
 * Checks an operator's permissions and then dispatches an action to the rest of the system as a
 * broadcast message, and reports how that action went through the ActionStatus event. InvokeAction
 * checks the permissions, writes an audit review, serializes the action and the operator's user
 * reference into an InvokeActionMessage, and broadcasts it. Replies come back through the
 * MessageReceived subscription made in the constructor. They are filtered by this instance's
 * originator guid and re-raised as status events. Dispose must be called to detach that
 * subscription.
 */
namespace App.Reporting;

using System;
using System.Security;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.ORM.XML;
using IXLAVO.RPC;
using IXLAVO.Util;
using Singletons;
using Action = IXLAVO.Integriti.DbObjects.Action;

public sealed class EntityControlContext : IEntityControlContext, IRPCInterface, IRemoteDisposable, IDisposable
{
	/// <summary>
	/// Taken once from the server's DbManager; the same services both send the outgoing messages
	/// and deliver the replies.
	/// </summary>
	readonly IMessagingServices _m_messagingServices;
	/// <summary>
	/// Fixed per instance and sent as the originator of every InvokeActionMessage, so
	/// OnMessageReceived can ignore status messages meant for other contexts.
	/// </summary>
	readonly Guid _m_guid = Guid.NewGuid();

	public EntityControlContext()
	{
		_m_messagingServices = ServerApplication.Current.DbManager.MessagingServices;
		// The messaging services hold this handler, and through it this instance, until Dispose
		// removes it.
		_m_messagingServices.MessageReceived += OnMessageReceived;
	}

	public event EventHandler<EntityControlStatusEventArgs> ActionStatus;

	void OnActionStatus(EntityControlStatusEventArgs status)
	{
		this.ActionStatus?.Invoke(this, status);
	}

	/// <summary>
	///         Invoke an action
	///     </summary>
	/// <param name="action">the action object to pump</param>
	/// <param name="edge">the edge to perform the action along. typically only relevant to door and floor unlock type actions</param>
	public void InvokeAction(Action action, ActionEdgeType edge)
	{
		// The checks run in order: SendAction always, SendOverrideCommands only when
		// RequiresOverridePermission is true, and CanLatchUnlockDoors only for a door action that
		// unlocks on assert with an UnlockTime of zero. Any failure throws SecurityException
		// before anything is recorded or sent.
		AclFilterBuilder featurePermissions = OperatorContext2.OperatorContext.Permissions;
		if (!featurePermissions.HasFeaturePermission((FeaturePermissions permissions) => permissions.SendAction))
		{
			throw new SecurityException(TS.TranslateFS("Current operator does not have permission : Send Action"));
		}
		if (RequiresOverridePermission(action))
		{
			featurePermissions = OperatorContext2.OperatorContext.Permissions;
			if (!featurePermissions.HasFeaturePermission((FeaturePermissions permissions) => permissions.SendOverrideCommands))
			{
				throw new SecurityException(TS.TranslateFS("Current operator does not have permission : Send Override Commands"));
			}
		}
		if (action is DoorActionBase door && door.OnAssert == ActionPredicate.Unlock && door.UnlockTime == TimeSpan.Zero)
		{
			featurePermissions = OperatorContext2.OperatorContext.Permissions;
			if (!featurePermissions.HasFeaturePermission((FeaturePermissions permissions) => permissions.CanLatchUnlockDoors))
			{
				throw new SecurityException(TS.TranslateFS("Current operator does not have permission : Can Latch Unlock Doors"));
			}
		}
		using (ISession session = ServerApplication.Current.GetDatabaseSession())
		{
			Operator @object = session.GetObject<Operator>(OperatorContext2.OperatorContext.OperatorId);
			// If the operator record is missing, the method returns silently: no review, no
			// message and no status event.
			if (@object == null)
			{
				return;
			}
			IXLAVO.Integriti.DbObjects.Review review = new IXLAVO.Integriti.DbObjects.Review(DateTimeOffset.Now, ServerApplication.Current.DbManager.ServerInstance.Actor, ReviewBase.Transitions.InputTrigger, ReviewBase.Levels.Audit, $"{@object.Name} from {OperatorContext2.OperatorContext.ClientHostName ?? TS.Translate("Unknown Host")} issued operator command ({action.GetActionDescription(edge)}). Deactivate this operator's permission for this command under Operator > Permissions > Advanced Operation.", null);
			// Entity_1_ID is the entity ID only for an EntityAction that has an entity, otherwise
			// 0; Entity_2_ID is the qualifier ID or 0.
			review.Entity_1_ID = (!(action is EntityAction entityAction)) ? 0 : (entityAction.Entity?.ID ?? 0);
			review.Entity_2_ID = ((action.Qualifier != null) ? action.Qualifier.ID : 0);
			ServerApplication.Current.DbManager.InsertObject(review);
			DBObjectXMLSerializer dBObjectXMLSerializer = session.CreateXMLSerializer();
			// Runs before Serialize below, so any change it makes to the action is part of the
			// broadcast payload.
			action.PrepareActionForUse();
			Guid x = _m_guid;
			InvokeActionMessage o = new InvokeActionMessage(x, dBObjectXMLSerializer.Serialize(action), dBObjectXMLSerializer.SerializeRef(@object.User), edge);
			// Raised before BroadcastMessage, so handlers get this Completed event even if the
			// broadcast then throws.
			OnActionStatus(new EntityControlStatusEventArgs(o.ID, AsyncOperationState.Completed, action, edge, "Action dispatched", InvokeActionStatusMessage.ActionErrors.None));
			_m_messagingServices.BroadcastMessage(o);
		}
	}

	/// <summary>
	/// Returns true only for an InputOutput action, or for a door action whose Genre is nonzero.
	/// For example, a door action with Genre 0 and a different ActionType returns false, so only
	/// SendAction is checked. A null action returns false.
	/// </summary>
	bool RequiresOverridePermission(Action action)
	{
		if (action == null)
		{
			return false;
		}
		if (action.ActionType == ActionType.InputOutput)
		{
			return true;
		}
		if (action is DoorActionBase doorActionBase && doorActionBase.Genre != 0)
		{
			return true;
		}
		return false;
	}

	void OnMessageReceived(object sender, MessageReceivedEventArgs e)
	{
		// Ignores every message type other than InvokeActionStatusMessage, and any status message
		// whose OriginatorID differs from this context's guid.
		if (!(e.Message is InvokeActionStatusMessage invokeActionStatusMessage) || !_m_guid.Equals(invokeActionStatusMessage.OriginatorID))
		{
			return;
		}
		Guid requestID = invokeActionStatusMessage.RequestID;
		OnActionStatus(new EntityControlStatusEventArgs(requestID, invokeActionStatusMessage.ControllerId, invokeActionStatusMessage.Description, invokeActionStatusMessage.State, invokeActionStatusMessage.Error));
	}

	public void Dispose()
	{
		_m_messagingServices.MessageReceived -= OnMessageReceived;
	}
}
