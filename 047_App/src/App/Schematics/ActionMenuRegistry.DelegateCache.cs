/*
 * Supplies the enable checks and run handlers for the action menu's access-control entries. Each
 * Can method answers whether the current session may use an entry, and each Apply, Lock, Override,
 * Enable or Disable method sends a configured action to the selected objects through
 * ActionHelpers. Most checks pass a FeaturePermissions predicate to
 * ClientContext.ClientSession.Permissions.IsFeaturePermitted and cache the method-group delegate
 * in a field on first use. No check reads its DBObject argument, so one answer applies to every
 * selected object. The override and warn-tone checks chain two predicates and consult
 * SendOverrideCommands only after SendAction passes.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;

namespace App.Schematics
{
public partial class ActionMenuRegistry : RegistryBase
{
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// Pattern shared by most checks below: the ?? assignment builds the delegate from
			/// HasSendActionPermission only while the field is still null, stores it, and hands
			/// that same instance to IsFeaturePermitted on later calls. The result here depends
			/// only on whether SendAction is granted.
			/// </summary>
			internal bool IsSendActionPermitted(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(HasSendActionPermissionDelegate ?? (HasSendActionPermissionDelegate = this.HasSendActionPermission));
			}

			internal bool HasSendActionPermission(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			/// <summary>
			/// Each call constructs a fresh AnalogAuxAction with no properties set and passes it,
			/// with the whole object sequence, to SetAnalogAuxValue.
			/// </summary>
			internal void ApplyAnalogAuxAction(IEnumerable<DBObject> objects)
			{
				ActionHelpers.SetAnalogAuxValue(objects, new IXLAVO.Integriti.DbObjects.AnalogAuxAction());
			}

			internal bool CanSetAnalogAuxValue(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(AuxActionAllowedDelegate ?? (AuxActionAllowedDelegate = this.AuxActionAllowed));
			}

			internal bool AuxActionAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			/// <summary>
			/// The door, latch, unlock, schedule and lock checks that follow give the same result.
			/// Each caches its own delegate, but every one of their predicates reads only
			/// SendAction, so granting SendAction enables all of them together.
			/// </summary>
			internal bool CanSendDoorAction(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(DoorActionAllowedDelegate ?? (DoorActionAllowedDelegate = this.DoorActionAllowed));
			}

			internal bool DoorActionAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool CanSendLatchAction(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(LatchActionAllowedDelegate ?? (LatchActionAllowedDelegate = this.LatchActionAllowed));
			}

			internal bool LatchActionAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool CanSendUnlockAction(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(UnlockActionAllowedDelegate ?? (UnlockActionAllowedDelegate = this.UnlockActionAllowed));
			}

			internal bool UnlockActionAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool CanSendScheduleAction(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ScheduleActionAllowedDelegate ?? (ScheduleActionAllowedDelegate = this.ScheduleActionAllowed));
			}

			internal bool ScheduleActionAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool CanSendLockAction(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(LockActionAllowedDelegate ?? (LockActionAllowedDelegate = this.LockActionAllowed));
			}

			internal bool LockActionAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			/// <summary>
			/// Sends a DoorAction with OnAssert True and Genre left at its default. LockDoors sends
			/// the same action with OnAssert False, so the two differ only in that flag.
			/// </summary>
			internal void ApplyDoorActionPulse(IEnumerable<DBObject> objects)
			{
				ActionHelpers.InvokeEntityAction(objects, new DoorAction { OnAssert = ActionPredicate.True });
			}

			/// <summary>
			/// Stricter than the plain send checks: the predicate needs both SendAction and
			/// CanLatchUnlockDoors. For example, a session with SendAction true and
			/// CanLatchUnlockDoors false gets false.
			/// </summary>
			internal bool CanLatchUnlockDoors(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(LatchUnlockDoorsAllowedDelegate ?? (LatchUnlockDoorsAllowedDelegate = this.LatchUnlockDoorsAllowed));
			}

			internal bool LatchUnlockDoorsAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction && permissions.CanLatchUnlockDoors;
			}

			/// <summary>
			/// Unlike the other door handlers, this one goes through UnlockEntities and passes a
			/// DoorAction with no properties set, leaving Genre and OnAssert at their defaults.
			/// </summary>
			internal void ApplyDoorAction(IEnumerable<DBObject> objects)
			{
				ActionHelpers.UnlockEntities(objects, new IXLAVO.Integriti.DbObjects.DoorAction());
			}

			internal bool CanSendDoorOverride(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(DoorOverrideAllowedDelegate ?? (DoorOverrideAllowedDelegate = this.DoorOverrideAllowed));
			}

			internal bool DoorOverrideAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			/// <summary>
			/// OnAssert False counterpart of ApplyDoorActionPulse, again with Genre left at its
			/// default.
			/// </summary>
			internal void LockDoors(IEnumerable<DBObject> objects)
			{
				ActionHelpers.InvokeEntityAction(objects, new DoorAction { OnAssert = ActionPredicate.False });
			}

			internal bool CanLockDoors(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(LockDoorsAllowedDelegate ?? (LockDoorsAllowedDelegate = this.LockDoorsAllowed));
			}

			internal bool LockDoorsAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			/// <summary>
			/// The three override handlers differ only in Genre and OnAssert: Unlatch with False
			/// here, Unlatch with True in OverrideDoorsUnlocked, and Latch with False in
			/// RemoveDoorsOverride.
			/// </summary>
			internal void OverrideDoorsLocked(IEnumerable<DBObject> objects)
			{
				ActionHelpers.InvokeEntityAction(objects, new DoorAction { Genre = DoorActionGenre.Unlatch, OnAssert = ActionPredicate.False });
			}

			/// <summary>
			/// The second IsFeaturePermitted call runs only when the first returns true, so the
			/// result equals SendAction and SendOverrideCommands together. A session with override
			/// rights but no SendAction gets false without the second call being made.
			/// </summary>
			internal bool CanOverrideDoorsLocked(DBObject obj)
			{
				if(ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionAllowedForCommandsDelegate ?? (SendActionAllowedForCommandsDelegate = this.SendActionAllowedForCommands)))
				{
					return ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendOverrideAllowedDelegate ?? (SendOverrideAllowedDelegate = this.SendOverrideAllowed));
				}
				return false;
			}

			internal bool SendActionAllowedForCommands(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool SendOverrideAllowed(FeaturePermissions permissions)
			{
				return permissions.SendOverrideCommands;
			}

			internal void OverrideDoorsUnlocked(IEnumerable<DBObject> objects)
			{
				ActionHelpers.InvokeEntityAction(objects, new DoorAction { Genre = DoorActionGenre.Unlatch, OnAssert = ActionPredicate.True });
			}

			/// <summary>
			/// Same two-step rule as CanOverrideDoorsLocked: SendAction first, then
			/// SendOverrideCommands.
			/// </summary>
			internal bool CanOverrideDoorsUnlocked(DBObject obj)
			{
				if(ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionAllowedForOverrideDelegate ?? (SendActionAllowedForOverrideDelegate = this.SendActionAllowedForOverride)))
				{
					return ClientContext.ClientSession.Permissions.IsFeaturePermitted(OverrideCommandsAllowedDelegate ?? (OverrideCommandsAllowedDelegate = this.OverrideCommandsAllowed));
				}
				return false;
			}

			internal bool SendActionAllowedForOverride(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool OverrideCommandsAllowed(FeaturePermissions permissions)
			{
				return permissions.SendOverrideCommands;
			}

			internal void RemoveDoorsOverride(IEnumerable<DBObject> objects)
			{
				ActionHelpers.InvokeEntityAction(objects, new DoorAction { Genre = DoorActionGenre.Latch, OnAssert = ActionPredicate.False });
			}

			/// <summary>
			/// Uses the same SendAction-then-SendOverrideCommands chain as the other override
			/// checks, through its own pair of cached delegates.
			/// </summary>
			internal bool CanRemoveDoorsOverride(DBObject obj)
			{
				if(ClientContext.ClientSession.Permissions.IsFeaturePermitted(DoorOverrideSendAllowedDelegate ?? (DoorOverrideSendAllowedDelegate = this.DoorOverrideSendAllowed)))
				{
					return ClientContext.ClientSession.Permissions.IsFeaturePermitted(OverrideCommandsAllowedFlagDelegate ?? (OverrideCommandsAllowedFlagDelegate = this.OverrideCommandsAllowedFlag));
				}
				return false;
			}

			internal bool DoorOverrideSendAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool OverrideCommandsAllowedFlag(FeaturePermissions permissions)
			{
				return permissions.SendOverrideCommands;
			}

			internal void EnableDotlFeedback(IEnumerable<DBObject> objects)
			{
				// Warning tone with OnAssert True. DisableDotlFeedback sends the False
				// form.
				ActionHelpers.InvokeEntityAction(objects, new DOTLWarnToneAction { OnAssert = ActionPredicate.True });
			}

			/// <summary>
			/// Gates the warn-tone entries with the override chain rather than with SendAction
			/// alone, so SendOverrideCommands is also required.
			/// </summary>
			internal bool CanSendWarnTone(DBObject obj)
			{
				if(ClientContext.ClientSession.Permissions.IsFeaturePermitted(WarnToneSendAllowedDelegate ?? (WarnToneSendAllowedDelegate = this.WarnToneSendAllowed)))
				{
					return ClientContext.ClientSession.Permissions.IsFeaturePermitted(WarnToneOverrideAllowedDelegate ?? (WarnToneOverrideAllowedDelegate = this.WarnToneOverrideAllowed));
				}
				return false;
			}

			internal bool WarnToneSendAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool WarnToneOverrideAllowed(FeaturePermissions permissions)
			{
				return permissions.SendOverrideCommands;
			}

			internal void DisableDotlFeedback(IEnumerable<DBObject> objects)
			{
				ActionHelpers.InvokeEntityAction(objects, new DOTLWarnToneAction { OnAssert = ActionPredicate.False });
			}

			/// <summary>
			/// Same two-step rule as CanSendWarnTone, kept in a separate pair of cached delegates.
			/// </summary>
			internal bool CanSendWarnToneOverride(DBObject obj)
			{
				if(ClientContext.ClientSession.Permissions.IsFeaturePermitted(WarnToneOverrideSendAllowedDelegate ?? (WarnToneOverrideSendAllowedDelegate = this.WarnToneOverrideSendAllowed)))
				{
					return ClientContext.ClientSession.Permissions.IsFeaturePermitted(WarnToneOverrideCommandsAllowedDelegate ?? (WarnToneOverrideCommandsAllowedDelegate = this.WarnToneOverrideCommandsAllowed));
				}
				return false;
			}

			internal bool WarnToneOverrideSendAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool WarnToneOverrideCommandsAllowed(FeaturePermissions permissions)
			{
				return permissions.SendOverrideCommands;
			}

			/// <summary>
			/// The only check here that uses neither IsFeaturePermitted nor a cached delegate. It
			/// reads the View flag from the type permission summary for DoorSchedule, so it follows
			/// object-type view rights rather than feature flags.
			/// </summary>
			internal bool CanViewDoorSchedule(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(DoorSchedule)).View;
			}

			internal bool CanSendDoorScheduleAction(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(DoorScheduleSendAllowedDelegate ?? (DoorScheduleSendAllowedDelegate = this.DoorScheduleSendAllowed));
			}

			internal bool DoorScheduleSendAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool CanSendControlLocker(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ControlLockerSendAllowedDelegate ?? (ControlLockerSendAllowedDelegate = this.ControlLockerSendAllowed));
			}

			internal bool ControlLockerSendAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool CanSendLockerAction(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(LockerActionAllowedDelegate ?? (LockerActionAllowedDelegate = this.LockerActionAllowed));
			}

			internal bool LockerActionAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			/// <summary>
			/// Passes a ControlLockerAction with OnAssert True to LockLockers for all the selected
			/// objects.
			/// </summary>
			internal void ApplyControlLockerAction(IEnumerable<DBObject> objects)
			{
				ActionHelpers.LockLockers(objects, new ControlLockerAction { OnAssert = ActionPredicate.True });
			}

			internal bool CanSendLockerBank(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(LockerBankSendAllowedDelegate ?? (LockerBankSendAllowedDelegate = this.LockerBankSendAllowed));
			}

			internal bool LockerBankSendAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			/// <summary>
			/// Takes one object rather than a sequence. The explicit cast throws
			/// InvalidCastException if obj is not a LockerBank, so callers are expected to pass
			/// only locker banks; a null obj reaches ShowForBank as null.
			/// </summary>
			internal void ApplyLockerBankAction(DBObject obj)
			{
				CreateLockersForm.ShowForBank((LockerBank)obj);
			}

			/// <summary>
			/// Sends a DoorListAction with OnAssert True. Its check, CanSendDoorList, needs both
			/// SendAction and CanLatchUnlockDoors, the same pair as CanLatchUnlockDoors.
			/// </summary>
			internal void ApplyDoorListAction(IEnumerable<DBObject> objects)
			{
				ActionHelpers.InvokeEntityAction(objects, new DoorListAction { OnAssert = ActionPredicate.True });
			}

			internal bool CanSendDoorList(DBObject obj)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(DoorListLatchAllowedDelegate ?? (DoorListLatchAllowedDelegate = this.DoorListLatchAllowed));
			}

			internal bool DoorListLatchAllowed(FeaturePermissions permissions)
			{
				return permissions.SendAction && permissions.CanLatchUnlockDoors;
			}
		}

}
}
