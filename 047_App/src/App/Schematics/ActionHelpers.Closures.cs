/*
 * Small private holder classes inside ActionHelpers, each pairing a field with an instance method
 * that reads it, so that method can be handed out as a predicate or selector delegate carrying
 * that value. The confirmation filters test IControlNeedsConfirmation items against a stored area,
 * area-list or entity action. Two classes check enum members for a non-empty Description
 * attribute. DelegateCache exposes stateless predicates and selectors through one shared Instance,
 * and CachedDelegates provides static delegate slots.
 */
namespace App.Schematics
{
    using DevExpress.XtraEditors;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.ORM;
    using IXLAVO.Util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;

    public static partial class ActionHelpers
    {
        /// <summary>
        /// Carries one LockerBank value alongside code that needs it; it has no behavior of its
        /// own.
        /// </summary>
        private sealed class LockerBankContext
        {
            public LockerBank LockerBank;
        }

        private sealed class EnumDescriptionFilter
        {
            public Type EnumType;

            /// <summary>
            /// Finds the member on EnumType named by value.ToString() and returns true only when
            /// its first DescriptionAttribute has non-empty text. A member without the attribute
            /// yields null and so false. EnumType must be the enum that declares value.
            /// </summary>
            internal bool HasDescription(Enum value)
            {
                return !string.IsNullOrEmpty(AttributeHelper.GetFirstCustomAttribute<DescriptionAttribute>(this.EnumType.GetMember(value.ToString())[0], false)?.Description);
            }
        }

        private sealed class PermissionCopyHolder
        {
            /// <summary>
            /// Equivalence is decided by IsEquivilentTo against TargetPermission, which must be set
            /// before this method is used as a predicate.
            /// </summary>
            internal bool IsEquivalentToTarget(PermissionGroupPermission permission)
            {
                return permission.IsEquivilentTo(this.TargetPermission);
            }

            public PermissionGroupPermission TargetPermission;
        }

        private sealed class PermissionFlattenHolder
        {
            internal bool IsEquivalentToGroup(PermissionGroupPermission permission)
            {
                return permission.IsEquivilentTo(this.GroupPermission);
            }

            public PermissionGroupPermission GroupPermission;
        }

        /// <summary>
        /// Performs the same lookup as EnumDescriptionFilter, with its own EnumType field.
        /// </summary>
        private sealed class CheckedEnumTypeHolder
        {
            public Type EnumType;

            internal bool HasDescription(Enum value)
            {
                return !string.IsNullOrEmpty(AttributeHelper.GetFirstCustomAttribute<DescriptionAttribute>(this.EnumType.GetMember(value.ToString())[0], false)?.Description);
            }
        }

        private sealed class UserAssetHolder
        {
            public IEnumerable<User> Users;
        }

        private sealed class AreaActionConfirmFilter
        {
            public AreaAction ConfirmedAction;

            /// <summary>
            /// The item decides for itself, given the action stored in ConfirmedAction.
            /// </summary>
            internal bool RequiresAreaConfirmation(IControlNeedsConfirmation item)
            {
                return item.RequiresConfirmation(this.ConfirmedAction);
            }
        }

        private sealed class AreaListActionConfirmFilter
        {
            public AreaListAction ConfirmedAction;

            internal bool RequiresAreaListConfirmation(IControlNeedsConfirmation item)
            {
                return item.RequiresConfirmation(this.ConfirmedAction);
            }
        }

        private sealed class EntityActionConfirmFilter
        {
            public EntityAction ConfirmedAction;

            internal bool RequiresEntityConfirmation(IControlNeedsConfirmation item)
            {
                return item.RequiresConfirmation(this.ConfirmedAction);
            }
        }

        private sealed class EntityActionConfirmCheck
        {
            public EntityAction ConfirmedAction;

            internal bool RequiresEntityActionConfirmation(IControlNeedsConfirmation item)
            {
                return item.RequiresConfirmation(this.ConfirmedAction);
            }
        }

        /// <summary>
        /// Its methods read no instance state, so the single shared Instance is enough to bind them
        /// as delegates.
        /// </summary>
        private sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            internal bool HasActiveCredentialState(Card card)
            {
                return card.State == CredentialState.Active;
            }

            // A door whose configuration cannot take a dynamic unlock time has a fixed unlock.
            internal bool AllDoorsFixedUnlock(DBObject entity)
            {
                // Entities that are not doors, and doors with no configuration, return false.
                return entity is Door door && door.Configuration != null && !door.Configuration.CanHaveDynamicUnlockTime;
            }

            internal string GetEntityName(Entity entity)
            {
                return entity.Name;
            }

            /// <summary>
            /// Unlike GetEntityName, this uses the entity's ToString result, which may differ from
            /// Name.
            /// </summary>
            internal string GetEntityLabel(Entity entity)
            {
                return entity.ToString();
            }
        }

        /// <summary>
        /// Each field starts null and holds a delegate only after a caller stores one.
        /// </summary>
        private static class CachedDelegates
        {
            public static Func<Enum, string> EnumDescriptionSelector;
            public static EventHandler ClosedHandler;
            public static Func<IntegratedDeviceEndpoint, bool> EndpointPredicate;
            public static Func<IntercomSystemDevice, bool> IntercomPredicate;
        }
    }
}
