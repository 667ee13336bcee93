/*
 * Nested helper classes supply the predicates used by the card credential editor.
 * PinPermissionFilters turns a FeaturePermissions object into yes/no answers about setting,
 * inspecting, sending and generating PINs, and asks the ORM whether a card has unsaved changes.
 * UserCardFilter works with SameCredentialFilter to find edited cards that are missing from an
 * owner's card list, and ClashCardDataFilter finds cards whose raw card data matches the card in a
 * credential clash. The filters that carry context read it from public fields, so those fields
 * must be set before their methods run.
 */
using System;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Resources;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace App.Schematics
{
    public partial class CardCredentialEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        [System.Serializable]
        private sealed partial class PinPermissionFilters
        {
            public static System.Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> CanSetAnyPinPredicate;
            /// <summary>
            /// Holds no instance state, so this one instance can serve every caller.
            /// </summary>
            public static readonly CardCredentialEditor.PinPermissionFilters Shared = new CardCredentialEditor.PinPermissionFilters();
            internal bool CanSetAnyPin(FeaturePermissions permissions)
            {
                return permissions.CanSetAnyPIN;
            }
        }
        partial class PinPermissionFilters
        {
            public static System.Predicate<IXLAVO.Integriti.DbObjects.Card> CardHasChanges;
            public static System.Func<IXLAVO.Integriti.DbObjects.Card, bool> CardHasChangesTest;
            /// <summary>
            /// Gives the same result as HasCardChanged: both defer to the ORM's change tracking for
            /// the card.
            /// </summary>
            internal bool IsCardModified(IXLAVO.Integriti.DbObjects.Card card)
            {
                return IXLAVO.ORM.ORMUtilities.HasChanges(card);
            }
            internal bool HasCardChanged(IXLAVO.Integriti.DbObjects.Card card)
            {
                return IXLAVO.ORM.ORMUtilities.HasChanges(card);
            }
        }
        private sealed class UserCardFilter
        {
            public IXLAVO.Integriti.DbObjects.User CardOwner;
            public System.Func<IXLAVO.Integriti.DbObjects.Card, bool> OwnerCardFilter;
            public System.Func<IXLAVO.Integriti.DbObjects.Card, bool> OwnerMatchFilter;
            /// <summary>
            /// CardOwner must be set first, because its Cards collection is enumerated.
            /// </summary>
            internal bool HasUnsavedDuplicate(IXLAVO.Integriti.DbObjects.Card card)
            {
                CardCredentialEditor.SameCredentialFilter filter = new CardCredentialEditor.SameCredentialFilter();
                filter.Card = card;
                // True only when no card in the owner's list has this card's ID and the card has
                // changes. Example: the owner holds cards 3 and 5, so an edited card 7 gives true,
                // while card 5 gives false even if it is edited.
                return !System.Linq.Enumerable.Any((System.Collections.Generic.IEnumerable<IXLAVO.Integriti.DbObjects.Card>)this.CardOwner.Cards, new System.Func<IXLAVO.Integriti.DbObjects.Card, bool>(filter.HasSameCredentialId)) && IXLAVO.ORM.ORMUtilities.HasChanges(filter.Card);
            }
            internal bool BelongsToOtherUser(IXLAVO.Integriti.DbObjects.Card card)
            {
                // A card with no user counts as belonging to someone else. Example: with owner ID
                // 4, a card whose user ID is 9 gives true, and one whose user ID is 4 gives false.
                return card.User == null || card.User.ID != this.CardOwner.ID;
            }
        }
        private sealed class SameCredentialFilter
        {
            public IXLAVO.Integriti.DbObjects.Card Card;
            internal bool HasSameCredentialId(IXLAVO.Integriti.DbObjects.Card other)
            {
                // Matches on ID alone, and Card must be assigned before this is called.
                return other.ID == Card.ID;
            }
        }
        private sealed class ClashCardDataFilter
        {
            public IXLAVO.Integriti.DbObjects.CredentialClashException Clash;
            internal bool HasMatchingCardData(IXLAVO.Integriti.DbObjects.Card card)
            {
                // The clash object is cast to Card, so a clash on any other type throws
                // InvalidCastException. Card data is compared by content through ArraysEqual
                // rather than by reference.
                return IXLAVO.Util.Misc.ArraysEqual(card.CardData, ((IXLAVO.Integriti.DbObjects.Card)this.Clash.ClashObject).CardData);
            }
        }
        partial class PinPermissionFilters
        {
            public static System.Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> CanInspectPinsPredicate;
            public static System.Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> CanSendPinsPredicate;
            public static System.Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> CanInspectPinsFilter;
            public static System.Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> CanGeneratePinsPredicate;
            internal bool CanInspectPins(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
            {
                return permissions.CanInspectPINs;
            }
            internal bool CanSendPins(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
            {
                return permissions.CanSendPINs;
            }
            /// <summary>
            /// Returns the same value as CanInspectPins.
            /// </summary>
            internal bool CanInspectPinsOnly(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
            {
                return permissions.CanInspectPINs;
            }
            internal bool CanGeneratePins(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
            {
                // Any GeneratePinPermission level above None counts as permission to generate.
                return permissions.CanGeneratePINs > GeneratePinPermission.None;
            }
            /// <summary>
            /// Returns the same value as CanSendPins.
            /// </summary>
            internal bool CanSendPinsOnly(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
            {
                return permissions.CanSendPINs;
            }
            public static System.Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions> CanSendPinsFilter;
        }
    }
}
