/*
 * Handles visitor records for the partial VisitorService: deleting a user's stored visits, working
 * out a visitor's permission group and extra permissions from the visitor-management
 * configuration, stamping a location state, and applying checkout and card-return rules.
 * RemoveVisitsForCredential opens its own session from Connection. ResetVisitor and
 * ReturnVisitCard work through a session the caller passes in. CalculatePermissionGroup and
 * CalculateUserState only build values and save nothing.
 */
#nullable disable
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Singletons
{

    public partial class VisitorService
    {
        #region public methods

        public void RemoveVisitsForCredential(CredentialBase credential)
        {
            using (ISession session = Connection.GetSession())
            {
        // Visits are matched on the credential's User ID, so every visit of that user is deleted,
        // not only visits tied to this credential. ToList fixes the set before any delete runs.
        var s =   session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>().Where(x => x.Visitor.ID == credential.User.ID).ToList();
                foreach (VisitorManagerVisit visitorManagerVisit in s)
                {
                    session.Delete(visitorManagerVisit);
                }
            }
       }

        #endregion

        #region Private Methods

        private (PermissionGroup, List<UserPermission>) CalculatePermissionGroup(
      VisitorManagementConfiguration config,
      User visitor)
        {
            PermissionGroup permissionGroup = null;
            List<UserPermission> userPermissionList = new List<UserPermission>();
            // If PermissionVisitor matches none of the three cases, the returned group stays null.
            switch (config.PermissionVisitor)
            {
                case VisitorManagementConfiguration.VisitorPermissionType .Host:
                    permissionGroup = visitor.PrimaryPermissionGroup;
                    break;
                case VisitorManagementConfiguration.VisitorPermissionType .Fixed:
                    permissionGroup = config.PermissionsGroup;
                    break;
                case VisitorManagementConfiguration.VisitorPermissionType .HostVisitorProperties:
                    permissionGroup = visitor.VisitorPermissionGroup;
                    break;
            }
            // Permissions are copied only for the Host supplementary type; otherwise the list
            // comes back empty, never null. Each permission is cloned, and a clone that is not a
            // UserPermission is skipped.
            if (config.SupplementaryPermissionVisitor == VisitorManagementConfiguration.VisitorSupplementaryPermissionType .Host)
            {
                foreach (UserPermission upr in visitor.Permissions)
                {
                    if (upr.Clone() is UserPermission userPermission)
                        userPermissionList.Add(userPermission);
                }
            }
            return (permissionGroup, userPermissionList);
        }

        /// <summary>Returns the User State</summary>
        private UserState CalculateUserState(User user, Entity entity)
        {
            // An existing state is changed in place; a new one is created only when the user has
            // none.
            UserState userState = user.State ?? new UserState(user.ID);
            // A null entity returns null before the state gets a new timestamp or location.
            if (userState == null || entity == null)
                return null;
            userState.TimeStamp = DateTime.Now;
            userState.AreaOrLocation = entity;
            return userState;
        }

        /// <summary>Resets the visitors status</summary>
        private bool ResetVisitor(
          ISession rpcSession,
          VisitorManagementConfiguration config,
          User visitor)
        {
            bool changed = false;
            List<Card> removedCards = new List<Card>();
            // The visitor is reloaded by ID from rpcSession, so all later edits apply to that
            // session's copy.
            visitor = rpcSession.GetObject<User>(visitor.ID);
            var cards = visitor?.Cards;
            foreach (IXLAVO.Integriti.DbObjects.Card card in (cards != null ? cards.ToList() : null)!)
            {
                // Remove collects the card for detaching after the loop, Suspend marks it Lost,
                // Delete removes it from the store, and DoNothing skips it without setting
                // changed.
                switch (config.CardCheckoutOptions)
                {
                    case VisitorManagementConfiguration.CardOptionsOnCheckout .Remove:
                        changed = true;
                        removedCards.Add(card);
                        rpcSession.Save(card);
                        break;
                    case VisitorManagementConfiguration.CardOptionsOnCheckout .Suspend:
                        changed = true;
                        card.State = CredentialState.Lost;
                        rpcSession.Save(card);
                        break;
                    case VisitorManagementConfiguration.CardOptionsOnCheckout .Delete:
                        changed = true;
                        rpcSession.Delete(card);
                        break;
                    case VisitorManagementConfiguration.CardOptionsOnCheckout .DoNothing:
                        continue;
                }
            }
            // Cards are detached from visitor.Cards only after every card has been handled.
            if (removedCards.Any<IXLAVO.Integriti.DbObjects.Card>())
            {
                foreach (IXLAVO.Integriti.DbObjects.Card removedCard in removedCards)
                {
                    visitor.Cards.Remove(removedCard);
                }
            }
            // The visitor is disabled at checkout only when deactivation is set to CheckOut.
            if (config.DeactivationTime == VisitorManagementConfiguration.VisitorDeactivationTime.CheckOut)
            {
                changed = true;
                visitor.Disabled = true;
            }
            if (config.ClearPermissionsOnCheckoutOut)
            {
                visitor.Permissions = new List<UserPermission>();
                visitor.PrimaryPermissionGroup = null;
                changed = true;
            }
            // The current state is replaced by a new one with no location and the current time,
            // and that state is saved on its own.
            if (config.ClearLocationOnCheckout)
            {
                UserState clearedState = new UserState(visitor.ID);
                clearedState.AreaOrLocation = null;
                clearedState.TimeStamp = DateTime.Now;
                visitor.State = clearedState;
                rpcSession.Save(visitor.State);
                changed = true;
            }
            // True when any rule above fired. For example, DoNothing for cards with all three
            // flags off returns false.
            return changed;
        }

        private void ReturnVisitCard(VisitorManagerVisit visit, ISession session, Card card)
        {
            try
            {
                // Only the Remove return option does anything. The card is detached from the
                // visitor, and both are saved.
                if (visit.AssociatedVisitConfiguration.CardReturnOptions == VisitorManagementConfiguration.CardOptionsOnReturn.Remove)
                {
                    visit.Visitor.Cards.Remove(card);
                    session.Save(visit.Visitor);
                    session.Save(card);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning and swallowed, so the caller carries on.
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(106764), Array.Empty<object>());
            }
        }
        #endregion
    }
}
