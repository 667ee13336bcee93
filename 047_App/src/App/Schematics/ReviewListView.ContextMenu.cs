/*
 * Builds the grid's right-click menu for reviews, colours review rows, and works out which row to
 * focus after a time-column sort. A right-button press on a data cell runs ShowContextMenu. It
 * pauses live refresh, stores the clicked review in selectedReview and fills the entity submenus.
 * Each entity is reloaded from the server, and any entity already shown in another submenu is
 * hidden. It then sets the fixed items' visibility, refreshes the associated-device and permission
 * items, and rebuilds the per-review command buttons before showing the popup. OnPopupHidden
 * resumes refresh only if refresh was running before the menu opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Integriti = IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects;
using System.Drawing;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.ORM;
using IXLAVO.Util;
using DevExpress.Utils;

namespace App.Schematics
{
    public partial class ReviewListView : ReviewFilterHost
    {
        #region Methods

        private Color? GetReviewForeColor(Review review)
        {
            // Unacknowledged-alarm transitions are tested first, so they win over the
            // breached/active check and over any type colour below.
            if (TransitionMetadataOracle.GetTransitionsFromCategories(new[] { ReviewBase.Categories.AlarmUnacknowledged }).Contains(review.Transition))
                return Color.DarkGreen;

            // Breached or active-alarm transitions get dark red whatever the review type is.
            if (TransitionMetadataOracle.GetTransitionsFromCategories(new[] { ReviewBase.Categories.Breached, ReviewBase.Categories.AlarmActive }).Contains(review.Transition))
                return Color.DarkRed;

            // Only reached when neither transition category matched, so the colour comes from the
            // review type alone.
            switch (review.Type)
            {
                case ReviewBase.ReviewTypes.Communication:
                    return Color.Red;
                case ReviewBase.ReviewTypes.System:
                    return Color.MediumOrchid;
                case ReviewBase.ReviewTypes.Security:
                    return Color.IndianRed;
                case ReviewBase.ReviewTypes.Alarm:
                    return Color.DarkRed;
                case ReviewBase.ReviewTypes.Active:
                case ReviewBase.ReviewTypes.Timezone:
                case ReviewBase.ReviewTypes.Latched:
                    return Color.DarkRed;
            }

            // Null means no colour override, which covers any type not listed in the switch.
            return default;
        }

        private Color? GetHighlightColor(Review review)
        {
            // Only this one transition code gets a highlight; every other review returns null.
            if ((int)review.Transition == 20053)
                return Color.PapayaWhip;

            return default;
        }

        private void OnSortHeaderMouseDown(object sender, MouseEventArgs e)
        {
            var view = sender as GridView;
            // Takes the grid from sender with a soft cast, so this handler expects to be wired to
            // a GridView.
            ToggleColumnSort(view, e);
        }


        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            // Runs on every mouse press; ShowContextMenu itself ignores anything that is not a
            // right-click on a data cell.
            ShowContextMenu(e);
        }


        // Show context menu in grid
        private void ShowContextMenu(MouseEventArgs dragMouseEvent)
        {
            ReviewMenuContext context = new ReviewMenuContext();
            GridHitInfo GHI = GridView.CalcHitInfo(dragMouseEvent.Location);
            // Returns unless the right button was pressed over a cell of a data row, because
            // negative row handles are not data rows.
            if (dragMouseEvent.Button != MouseButtons.Right ||
                GHI.InRowCell == false || GHI.RowHandle < 0)
            {
                return;
            }

            context.review = GridView.GetRow(GHI.RowHandle) as Review;
            if (context.review == null) return;

            // Stores the pause state from before the menu opened, so OnPopupHidden does not resume
            // a pause that something else set.
            isSelectionLocked = LiveRefreshPaused;
            LiveRefreshPaused = true;

            // RefreshAssociatedDevices and RebuildPopupItems read selectedReview, so it must be
            // set before they run.
            selectedReview = context.review;
            context.canEditRadioExpanders = ClientContext.ClientSession.Permissions.TypePermissionsSummary
                .ForType(typeof(RadioExpanderModule)).Edit;

            // Shared across every submenu in this pass. If Entity_2 has the same identity as
            // Entity_1, entity2Menu is hidden and the object appears only once.
            List<object> CreatedSubMenu = new List<object>();

            //Submenus
            foreach (BarItemLink al in contextMenu.ItemLinks)
            {
                if (al.Item == columnsMenu)
                {
                    PopulateEntityMenu(columnsMenu, context.review.Entity_1, CreatedSubMenu);
                }

                if (al.Item == entity2Menu)
                {
                    PopulateEntityMenu(entity2Menu, context.review.Entity_2, CreatedSubMenu);
                }

                if (al.Item == entity3Menu)
                {
                    PopulateEntityMenu(entity3Menu, context.review.Entity_3, CreatedSubMenu);
                }

                if (al.Item == entity4Menu)
                {
                    PopulateEntityMenu(entity4Menu, context.review.Entity_4, CreatedSubMenu);
                }

                if (al.Item == entity5Menu)
                {
                    PopulateEntityMenu(entity5Menu, context.review.Entity_5, CreatedSubMenu);
                }

                if (al.Item == contextObjectMenu)
                {
                    // Shows the first non-null of Card, Camera, Asset and IntercomPoint in that
                    // order; if all are null, the submenu is hidden.
                    if (context.review.Card != null)
                    {
                        PopulateEntityMenu(contextObjectMenu, context.review.Card, CreatedSubMenu);
                    }
                    else if (context.review.Camera != null)
                    {
                        PopulateEntityMenu(contextObjectMenu, context.review.Camera, CreatedSubMenu);
                    }
                    else if (context.review.Asset != null)
                    {
                        PopulateEntityMenu(contextObjectMenu, context.review.Asset, CreatedSubMenu);
                    }
                    else if (context.review.IntercomPoint != null)
                    {
                        PopulateEntityMenu(contextObjectMenu, context.review.IntercomPoint, CreatedSubMenu);
                    }
                    else
                        PopulateEntityMenu(contextObjectMenu, null, CreatedSubMenu);
                }

                if (al.Item == otherObjectMenu)
                {
                    // Always passes null here, so this submenu is hidden whenever the menu opens.
                    PopulateEntityMenu(otherObjectMenu, null, CreatedSubMenu);
                }

                // Each call changes visibility only when the link belongs to its item, so every
                // link is checked against all four items and only the matching condition runs.
                UpdateItemVisibility(primaryActionButton, al, context.CanCopyCardNumber);
                UpdateItemVisibility(helpItem, al, context.HasDirectEntryTransition);
                UpdateItemVisibility(saveLayoutItem, al, context.CanCreateNewUser);
                UpdateItemVisibility(exportItem, al, context.CanEnrolSensor);
            }

            RefreshAssociatedDevices();
            RebuildPopupItems();

            // Uses the current screen cursor position rather than the event location, which is
            // relative to the grid.
            contextMenu.ShowPopup(Control.MousePosition);
        }


        // Track the sort direction of the time generated columns
        private void ToggleColumnSort(GridView view, MouseEventArgs e)
        {
            // Ignores double-clicks and other buttons, so only a single left click counts as a
            // sort toggle.
            if (e.Button != MouseButtons.Left || e.Clicks > 1) return;

            GridHitInfo GHI = view.CalcHitInfo(e.Location);

            // A click away from any column gives a null Column. The null field name then fails
            // both comparisons and the method returns.
            if (GHI.Column?.FieldName != "UTCTimeGenerated" &&
                GHI.Column?.FieldName != "LocalTimeGenerated")
                return;

            ColumnSortOrder NewSortOrder = GetNextSortOrder(GHI);

            // Predicts the order this click will produce. Ascending focuses the last row and
            // descending the first. When the order becomes None, both flags end up false.
            focusLastRow = NewSortOrder == ColumnSortOrder.Ascending;
            focusFirstRow = NewSortOrder == ColumnSortOrder.Descending;
        }

        private ColumnSortOrder GetNextSortOrder(GridHitInfo GHI)
        {
            // Control held with no other modifier clears the sort.
            if (Control.ModifierKeys == Keys.Control)
                return ColumnSortOrder.None;
            // None and Descending both go to Ascending, and Ascending goes to Descending.
            switch (GHI.Column.SortOrder)
            {
                case ColumnSortOrder.Ascending:
                    return ColumnSortOrder.Descending;
                case ColumnSortOrder.Descending:
                case ColumnSortOrder.None:
                    return ColumnSortOrder.Ascending;
            }

            // Any other sort order value falls back to clearing the sort.
            return ColumnSortOrder.None;
        }

        private void OnPopupHidden(object sender, EventArgs e)
        {
            // Undoes the pause from ShowContextMenu only when refresh was running before the menu
            // opened.
            if (!isSelectionLocked)
                LiveRefreshPaused = false;
        }


        private void UpdateItemVisibility(BarButtonItem control, BarItemLink i, Func<bool> condition)
        {
            // The condition is invoked only for the matching link, so other links never evaluate
            // it.
            if (i.Item != control) return;
            i.Item.Visibility = condition()
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;
        }
        
        private void PopulateEntityMenu(BarSubItem groupControl, AbstractIntegritiObject obj, List<object> CreatedSubMenu)
        {
            var objId = obj?.GetIdentity();
            // A null object or an identity already used by another submenu in this opening hides
            // the submenu.
            if (objId == null || CreatedSubMenu.Contains(objId))
            {
                groupControl.Visibility = BarItemVisibility.Never;
                return;
            }

            // The identity is recorded before the reload, so the object counts as used even if the
            // reload fails.
            CreatedSubMenu.Add(objId);
            try
            {
                //reload obj from the server to get the latest version
                var newObj = ClientContext.ClientSession.DataServices.GetObject(obj.GetType(), objId) as AbstractIntegritiObject;
                // A null result from the server keeps the local copy, and that copy is then
                // treated as deleted in PopulateItemMenu.
                obj = newObj ?? obj;
                // OnCommandItemClick reads this Tag as the target of each command in the submenu.
                groupControl.Tag = obj;
                groupControl.Visibility = BarItemVisibility.Always;

                var tpd = EntityInfo.Registry.GetTypeInfo(obj.GetType());
                groupControl.ImageOptions.Image = tpd.LargeIconImage;
                groupControl.ImageOptions.SvgImage = tpd.IconSvg;

                groupControl.Caption = GetObjectCaption(obj);

                PopulateItemMenu(groupControl, obj, newObj == null);

            }
            catch
            {
                // Any failure while loading or building hides the submenu instead of stopping the
                // menu from opening.
                groupControl.Visibility = BarItemVisibility.Never;
            }
        }


        private void PopulateItemMenu(BarSubItem groupControl, AbstractIntegritiObject obj, bool deleted)
        {
            // Copies the links first because items are removed from the manager inside the loop.
            var linksToRemove = groupControl.ItemLinks.ToList();
            foreach (var ddx in linksToRemove)
            {
                // Only items created by this method, tagged with an object or a command, are
                // unhooked and removed; other items stay.
                if (ddx.Item.Tag is DBObject)
                    ddx.Item.ItemClick -= OpenTaggedObject;
                else if (ddx.Item.Tag is EntityTarget)
                    ddx.Item.ItemClick -= OnCommandItemClick;
                else
                    continue;

                barManager.Items.Remove(ddx.Item);
            }

            // The edit item is always added first, and it is the only item when the object is
            // deleted.
            var lmnOpen = new BarButtonItem(barManager, TS.TranslateFS("Edit {0}", GetObjectCaption(obj)));
            lmnOpen.Tag = obj;
            var tpd = EntityInfo.Registry.GetTypeInfo(obj.GetType());
            groupControl.ImageOptions.Image = tpd.LargeIconImage;
            groupControl.ImageOptions.SvgImage = tpd.IconSvg;

            lmnOpen.ItemClick += OpenTaggedObject;
            groupControl.AddItem(lmnOpen);
            // A deleted object gets a re-create caption and no instance commands.
            if (deleted)
            {
                groupControl.Caption = TS.TranslateFS("Re-Create Deleted Item {0}...", GetObjectCaption(obj));
                return;
            }

            foreach (var com in EntityInfo.Registry.GetInstanceCommands(obj))
            {
                var createOnlyCommandDropDownItem = new BarButtonItem(barManager, com.Caption);
                createOnlyCommandDropDownItem.ImageOptions.Image = com.Icon;
                createOnlyCommandDropDownItem.ImageOptions.SvgImage = com.IconSvg;
                createOnlyCommandDropDownItem.ImageOptions.SvgImageColorizationMode =
                    SvgImageColorizationMode.CommandBar;
                // The command is stored on the item while the target comes from the parent
                // submenu's Tag, so one handler serves every submenu.
                createOnlyCommandDropDownItem.Tag = com.Command;
                createOnlyCommandDropDownItem.ItemClick += OnCommandItemClick;
                groupControl.AddItem(createOnlyCommandDropDownItem).BeginGroup = com.BeginsGroup;
            }
        }


        private string GetObjectCaption(AbstractIntegritiObject obj)
        {
            // Falls back to the object's string form when the name is blank. An entity named
            // "Door" with address A gives "Door (A)".
            var name = string.IsNullOrWhiteSpace(obj.Name) ? $"{obj}" : obj.Name;
            if (obj is Entity ent)
                name += $" ({ent.Address})";

            return name;
        }


        private void OnCommandItemClick(object sender, ItemClickEventArgs e)
        {
            if (!(e.Item.Tag is EntityTarget gcd)) return;
            // Both tags must be present; the command then targets that single object as the whole
            // selection.
            if (!(e.Link.OwnerItem.Tag is DBObject o)) return;

            ActionHelpers.DispatchCommand(gcd, o, new List<DBObject>() { o });
        }
        
        private void OnDynamicItemClick(object sender, ItemClickEventArgs e)
        {
            if (!(e.Item.Tag is EntityTarget gcd)) return;

            // Unlike submenu commands, these act on the focused row together with every selected
            // entity.
            var o = GridView.GetFocusedRow();
            var oo = GetSelectedEntities<DBObject>();

            ActionHelpers.DispatchCommand(gcd, o, oo);
        }
        

        private void RefreshAssociatedDevices()
        {
            // Looks up linked devices for the selected review only.
            var linkages = ClientContext.ClientSession.Services.IntegrationServices.GetAssociatedDevices(new List<TypedIdentifier>()
            {
                new TypedIdentifier(selectedReview)
            }, true);

            // Statuses are translated before the list is stored in the Tag, where other handlers
            // can read it.
            linkages.ForEach(x => x.TranslateStatus());

            AssociateDevicesButton.Tag = linkages;
            // The button and its entry are shown only when at least one linked device exists.
            AssociateDevicesButton.Visibility = associatedDevicesEntry.Visibility = linkages.Count > 0
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;

            // The copy item depends on Create permission for EvidenceItem, and the paste item on
            // View permission.
            copyItem.Visibility = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(EvidenceItem)).Create
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;

            pasteItem.Visibility = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(EvidenceItem)).View
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;
        }

        public void RebuildPopupItems()
        {
            // Removes the buttons from the previous opening and unhooks their handler before
            // dropping them from the manager.
            foreach (var i in dynamicMenuItems)
            {
                i.ItemClick -= OnDynamicItemClick;
                barManager.Items.Remove(i);
            }

            dynamicMenuItems.Clear();

            // With no selected review, the menu keeps only its fixed items.
            if (selectedReview == null)
                return;

            bool FirstSubMenu = true;
            foreach (var command in EntityInfo.Registry.GetInstanceCommands(selectedReview))
            {
                var commandButton = new BarButtonItem(barManager, command.Caption);
                commandButton.ImageOptions.Image = command.Icon;
                commandButton.ImageOptions.SvgImage = command.IconSvg;
                commandButton.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.CommandBar;
                commandButton.Tag = command.Command;
                commandButton.ItemClick += OnDynamicItemClick;
                dynamicMenuItems.Add(commandButton);
                // The first command always starts a group, which separates the dynamic commands
                // from the fixed items above them.
                contextMenu.AddItem(commandButton).BeginGroup = command.BeginsGroup || FirstSubMenu;
                FirstSubMenu = false;
            }
        }

        #endregion Methods
    }
}
