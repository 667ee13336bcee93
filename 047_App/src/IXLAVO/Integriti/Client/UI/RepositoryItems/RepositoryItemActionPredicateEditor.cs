using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// Choice of what an action does (nothing, on, off, toggle), named as its action type names it.
    /// </summary>
    public class RepositoryItemActionPredicateEditor : RepositoryItemImageComboBox
    {
        public void SetActionType(ActionType actionType)
        {
            Items.Clear();
            foreach (var predicate in new[] { ActionPredicate.None, ActionPredicate.TurnOn, ActionPredicate.TurnOff, ActionPredicate.Toggle })
                Items.Add(new ImageComboBoxItem(ActionInfo.GetStateName(actionType, predicate), predicate));
        }
    }
}
