/*
 * Tracks the current entity and row of a grid view laid over a ServerListBase, and reports changes
 * through events. Most navigation methods first raise SelectionChanging so a subscriber can
 * cancel. They then fetch the entity again through the client session's data services and pass it
 * to AcceptEntityChanges. Next they move grid focus and selection through CurrentIndex and raise
 * StateChanged and CurrentItemChanged. The current entity and the current index are kept apart:
 * SetCurrentItem and AddNewEntity change only the entity, and SelectItem changes only the index. A
 * change in the list's loading state is passed on as DataRefreshed.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Util;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Markup.Localizer;
using System.Security.Claims;
using IXLAVO.Integriti;
using DevExpress.XtraGrid.Columns;
using System.ComponentModel;
using DevExpress.Data;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI;

namespace App.Schematics
{
    public class GridEntityNavigator : EntityNavigator
    {
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private App.Grid.ServerListBase entities;
        /// <summary>
        /// Subscribers set Cancel to stop a pending navigation; see RaiseChanging.
        /// </summary>
        public event CancelEventHandler SelectionChanging;
        public event EventHandler StateChanged;
        public event EventHandler DataRefreshed;
        public event EventHandler CurrentItemChanged;
        /// <summary>
        /// Counts items in the list, not rows in the grid view.
        /// </summary>
        public int RowCount => entities.Count;

        private int currentIndex;

        public int CurrentIndex
        {
            get => currentIndex;
            set
            {
                // Only the upper bound is clamped. With 10 rows, 15 becomes 9, and with no rows
                // any value becomes -1.
                value = Math.Min(value, RowCount - 1);
                currentIndex = value;
                // Turns the index into a row handle, then focuses that row and makes it the only
                // selected row.
                int handle = gridView.GetRowHandle(value);
                gridView.FocusedRowHandle = handle;
                gridView.ClearSelection();
                gridView.SelectRow(handle);
            }
        }

        private object currentEntity;

        public object CurrentItem
        {
            get => currentEntity;
        }

        /// <summary>
        /// Used by TryLoadFirstEntity when no type is given.
        /// </summary>
        public System.Type NavigatedType => entities.ElementType;

        public GridEntityNavigator(App.Grid.ServerListBase collection,
            DevExpress.XtraGrid.Views.Grid.GridView
view)
        {
            entities = collection;
            // Any change in the list's loading state is reported as DataRefreshed.
            entities.LoadingChanged += OnEntitiesRefreshed;
            gridView = view;
        }

        /// <summary>
        /// Makes a newly created entity current without raising SelectionChanging and without
        /// moving the grid. No event is raised if creation fails.
        /// </summary>
        public void AddNewEntity(
            System.Type
type)
        {
            if (!TryLoadFirstEntity(
                type))
            {
                return;
            }

            RaiseSelectionChanged();
            RaiseCurrentEntityChanged();
        }

        /// <summary>
        /// Replaces the current entity without a cancellable check and without moving the grid.
        /// </summary>
        public void SetCurrentItem(
            object entity)
        {
            currentEntity = entity;
            RaiseSelectionChanged();
            RaiseCurrentEntityChanged();
        }

        /// <summary>
        /// Fetches the entity at the current index again through NavigateToRow, so
        /// SelectionChanging can still cancel it.
        /// </summary>
        public void RefreshCurrent() => NavigateToRow
            (CurrentIndex);

        public void SetCurrentItemByIdentity(System.Type type,
            object id)
        {
            if (RaiseChanging())
            {
                return;
            }

            currentEntity = ClientContext.ClientSession
                .DataServices.GetObject(type,
                    id);
            IXLAVO.ORM.ORMUtilities.AcceptEntityChanges(currentEntity);
            // The list is searched by the identity of the fetched entity. If it is not found, the
            // index stays where it was but both events are still raised.
            var index = entities.IndexOf(IXLAVO.ORM.ORMUtilities.GetEntityIdentity(currentEntity));
            if (index >= 0)
            {
                CurrentIndex = index;
            }

            RaiseSelectionChanged();
            RaiseCurrentEntityChanged();
        }

        public void NavigateToRow(int index)
        {
            if (RaiseChanging())
            {
                return;
            }

            // The row must exist, be an ORM entity and be found again by the data services;
            // otherwise the method returns without raising events.
            int handle = gridView.GetRowHandle(index);
            object row = gridView.GetRow(handle);
            if (row == null)
            {
                return;
            }

            if (!IXLAVO.ORM.ORMUtilities.IsORMEntity(row))
            {
                return;
            }

            Type type = row.GetType();
            object identity = IXLAVO.ORM.ORMUtilities.GetEntityIdentity(row);
            currentEntity = ClientContext.ClientSession
                .DataServices.GetObject(type, identity);
            // currentEntity has already been replaced here, so a failed fetch leaves CurrentItem
            // null and raises no event.
            if (currentEntity == null)
            {
                return;
            }

            IXLAVO.ORM.ORMUtilities.AcceptEntityChanges(currentEntity);
            // Stores the data-source index for the focused handle rather than the visible position
            // passed in.
            CurrentIndex = gridView.GetDataSourceRowIndex(handle);
            RaiseSelectionChanged();
            RaiseCurrentEntityChanged();
        }

        public void SelectItem(System.Type type,
            object id)
        {
            if (RaiseChanging())
            {
                return;
            }

            // Looks the item up by id in the list, and moves only the selection; CurrentItem stays
            // unchanged.
            int index = entities.IndexOf(id);
            if (index >= 0)
            {
                CurrentIndex = index;
            }

            RaiseSelectionChanged();
        }

        public int IndexOfItem(System.Type
            type, object
            id) => entities.IndexOf(id);

        private void OnEntitiesRefreshed(object
            sender, bool
            changed) => RaiseRefreshed();

        /// <summary>
        /// Returns true when cancelled; with no subscribers navigation goes ahead. All subscribers
        /// share one CancelEventArgs, so the value left by the last one to run decides.
        /// </summary>
        private bool RaiseChanging()
        {
            // Copying the delegate to a local keeps an unsubscribe between the check and the call
            // from causing a null call.
            CancelEventHandler handler = SelectionChanging;
            if (handler == null)
            {
                return false;
            }

            CancelEventArgs args = new CancelEventArgs();
            handler.Invoke(this, args);
            return args.Cancel;
        }

        private void RaiseRefreshed()
        {
            EventHandler handler = DataRefreshed;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseSelectionChanged()
        {
            EventHandler handler = StateChanged;
            handler?.Invoke(this, new EventArgs());
        }

        private void RaiseCurrentEntityChanged()
        {
            EventHandler handler = CurrentItemChanged;
            handler?.Invoke(this, new EventArgs());
        }

        private bool TryLoadFirstEntity(System.Type
            type)
        {
            // Uses the list's element type when type is null. A null result leaves the current
            // entity unchanged and returns false.
            object entity = ClientMetadataHolder.Instance.CreateEntity(type ?? entities.ElementType, 0);
            if (entity == null)
            {
                return false;
            }

            currentEntity = entity;
            return true;
        }
    }
}
