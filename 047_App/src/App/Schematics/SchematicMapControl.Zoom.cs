/*
 * Zooms and navigates the schematic map control. ZoomToItem looks for an object first as an
 * element on any loaded schematic, then as a location on a map, and zooms to it. The toolbar
 * handlers pass zoom, reset and auto-orient commands to the document's VectorGraphicsManager, and
 * the isInteractive flag keeps the zoom edit box and the real zoom in step. RebuildMapItems builds
 * the tree of maps, building groups and task elements that the lookup editors show, and
 * SelectMapItem zooms to whatever the user picks from that tree.
 */
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Integriti.VectorGraphics.Formats;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    /// <summary>
    /// Integriti schematics
    /// </summary>
    public partial class SchematicMapControl : XtraUserControl
    {
        #region Zooming

        /// <summary>
        /// Zoom the schematic into the specified element id, with the zoom percent
        /// </summary>
        public void ZoomToItem(TypedIdentifier objRef, uint zoomPercent)
        {
            // With no document loaded there is nothing to search, so the call does nothing.
            if (document == null) return;

            #region Try to find on map

            LayerContainer schematicItemWithElement = null;
            Element elementToZoomTo = null;

            // try to find schematic with an element of the object on it
            // NOTE this is also pretty slow :(
            foreach (var schematicItem in document.Content)
            {
                // The break leaves only this inner loop, so the outer loop keeps scanning, and a
                // matching element on a later schematic replaces an earlier match.
                foreach (var element in schematicItem.GetAllElements())
                {
                    // An element matches when any of its associated objects has the same typed id
                    // as objRef.
                    if (element.ElementDetails is SchematicElementDetails elementDetails
                        && elementDetails.ObjectInfos
                        .Any(o => o.AssociatedObjectTypedId == objRef))
                    {
                        elementToZoomTo = element;
                        schematicItemWithElement = schematicItem;
                        break;
                    }
                }
            }

            #endregion

            #region Show element on map if found

            // An element match wins over any map location, so the location lookup below runs only
            // when no schematic element refers to the object.
            if (elementToZoomTo != null)
            {
                // Zoom into element
                schematicItemWithElement.ZoomToElement(elementToZoomTo, zoomPercent);
                Log.Write(LogLevel.Debug,
                    "Zooming to Element '{0}' on Schematic '{1}' at {2} percent",
                    elementToZoomTo.ElementDetailsDescription, CurrentSchematic?.Name ?? "NULL", zoomPercent);
            }
            #endregion

            #region Else show if it is an item with a location on a map

            else if (typeof(ILocationProvider).IsAssignableFrom(objRef.Type)
                && document.Overlay is SchematicMapDocument)
            {
                // The object is fetched from the data services only in this branch, because its X
                // and Y positions are needed.
                var objectOnMap
                    = ClientContext.ClientSession.DataServices.GetObject(objRef.Type, objRef.ID);

                var locationOfObject = objectOnMap as ILocationProvider;

                // The method stops here if the object has no location interface or its location
                // fails the helper's validity check.
                if (locationOfObject == null || !LocationHelper.CheckForValidLocation(locationOfObject))
                {
                    Log.Write(
                        LogLevel.Debug, "Unable to show {0} on Map: No location set", objectOnMap);
                    return;
                }

                // Find the maps with any part of the location on them
                var mapsWithLocation = document.Content.Where(
                    o => o.Schematic is SchematicMap map && map.IsLocationInMap(locationOfObject));

                // Prefer a map with the whole location on it
                LayerContainer mapToShowLocationOn =
                    mapsWithLocation.FirstOrDefault(
                        o => ((SchematicMap)o.Schematic).IsLocationFullyInMap(locationOfObject)) ??
                    mapsWithLocation.FirstOrDefault();

                // mapToShowLocationOn prefers a map that holds the whole location, falls back to
                // one that holds only part of it, and is null when no map covers it. The lazy
                // query may be enumerated twice to find this.
                if (mapToShowLocationOn == null)
                {
                    Log.Write(LogLevel.Debug,
                        "Unable to show {0} on Map: Unable to find Map covering location [{1},{2}]",
                        objectOnMap, locationOfObject.XPosition, locationOfObject.YPosition);
                    return;
                }

                // The map is addressed by its schematic ID as a string, and the location becomes a
                // VGVec2D at the object's own coordinates.
                document.VectorGraphicsManager.ZoomToLocationOnMap(
                    mapToShowLocationOn.Schematic.ID.ToString(),
                    new VGVec2D(locationOfObject.XPosition, locationOfObject.YPosition),
                    zoomPercent, 10u);

                Log.Write(LogLevel.Debug,
                    "Zooming to position [{0},{1}] for {2} on Schematic '{3}' at {4} percent zoom",
                    locationOfObject.XPosition, locationOfObject.YPosition, objectOnMap,
                    CurrentSchematic?.Name, zoomPercent);
            }
            #endregion

            #region Otherwise log warning that element not found

            else
                Log.Write(LogLevel.Debug, "Unable to show {0} (ID = {1}) on Map: Element not on map",
                    objRef.TypeName, objRef.ID);

            #endregion
        }

        /// <summary>
        /// Returns to the original zoom level of the map
        /// </summary>
        public void ResetMapZoom(bool showMapList = true)
        {
            // Unlike the toolbar reset, this call also requires an overlay, and it passes
            // showMapList through.
            if (document?.Overlay == null) return;
            document.VectorGraphicsManager.ResetZoom(showMapList);
        }

        private void OnResetZoomClick(object sender, ItemClickEventArgs e)
        {
            // The toolbar reset always asks for the map list to be shown. The null checks make the
            // button do nothing while no document or manager exists.
            document?.VectorGraphicsManager?.ResetZoom(true);
        }

        private void OnZoomInClick(object sender, ItemClickEventArgs e)
        {
            document?.VectorGraphicsManager?.ZoomIn();
        }

        private void OnZoomOutClick(object sender, ItemClickEventArgs e)
        {
            document?.VectorGraphicsManager?.ZoomOut();
        }

        private void OnZoomLevelChanged(object sender, EventArgs e)
        {
            // Edits are applied only after the user has clicked the zoom item. A value written by
            // SetZoomLevelDisplay clears the flag, so it is not sent back to SetZoom.
            if (!isInteractive)
                return;

            // A double is clamped to int.MaxValue and otherwise rounded by Convert.ToInt32, so
            // 150.6 becomes 151. Any other boxed value reads as 0 on the left side and is
            // converted directly.
            var zoomLevel = (searchItem.EditValue as double?).GetValueOrDefault() < int.MaxValue
                ? Convert.ToInt32(searchItem.EditValue) : int.MaxValue;

            document?.VectorGraphicsManager?.SetZoom(zoomLevel);
        }

        private void SetZoomLevelDisplay(object sender, double e)
        {
            // The flag is cleared before EditValue is written, so a change event raised by that
            // write leaves the zoom alone.
            isInteractive = false;

            // Change zoom numeric part and refresh the edit value from textbox field
            searchItem.EditValue = e < int.MaxValue ? Convert.ToInt32(e) : int.MaxValue;
        }

        private void OnZoomLevelItemClick(object sender, ItemClickEventArgs e)
        {
            // Clicking the zoom item marks the next edit as coming from the user, so
            // OnZoomLevelChanged applies it.
            isInteractive = true;
        }

        private void OnAutoOrientClick(object sender, ItemClickEventArgs e)
        {
            // The cast requires the clicked item to be a BarToggleSwitchItem, and its checked
            // state turns auto-orientation on or off.
            document?.VectorGraphicsManager?.AutoOrientMapGroup(((BarToggleSwitchItem)e.Item).Checked);
        }
        #endregion

        /// <summary>
        /// Refresh the information on the map
        /// </summary>
        public void RebuildMapItems()
        {
            // The lock covers only the closing check. The rest of the rebuild reads the document
            // outside the lock.
            lock (syncLock)
            {
                // First check for closing or no document
                if (isClosing || document == null)
                    return;
            }

            // Schematic IDs, element IDs and group name strings share one key space. Add throws on
            // a duplicate schematic or element key, while group names are checked with ContainsKey
            // first.
            var itemsForLookup = new Dictionary<object, MapItemDetails>();
            foreach (var contentItem in document.Content)
            {
                if (contentItem.Schematic == null)
                    continue;

                itemsForLookup.Add(contentItem.Schematic.ID, new MapItemDetails(contentItem.Schematic.ID, contentItem.Schematic.Name));

                // Only elements of ActiveMapDetailsTaskElementType go into the lookup. Each one is
                // listed with its schematic's ID and name.
                foreach (var element in contentItem.GetAllElements().Where(o => o.ElementType == ActiveMapDetailsTaskElementType))
                {
                    // The display text falls back to the element type description when the element
                    // has no description or only whitespace.
                    var details = new MapItemDetails(contentItem.Schematic.ID, contentItem.Schematic.Name, element.ID, !string.IsNullOrWhiteSpace(element.ElementDetailsDescription) ? element.ElementDetailsDescription : element.ElementTypeDescription, element.ElementTypeDescription);

                    itemsForLookup.Add(details.ID, details);
                }
            }

            // Load zoom group aliases
            if (document is SchematicMapViewer mapViewer)
            {
                if (mapViewer.CurrentMapGroup?.SchematicMapGroupRefs != null)
                {
                    foreach (var mapGroupRef in mapViewer.CurrentMapGroup.SchematicMapGroupRefs)
                    {
                        // Map group refs with an empty group name add no group node and leave the
                        // map's parent unset.
                        if (!string.IsNullOrEmpty(mapGroupRef.GroupName))
                        {
                            if (!itemsForLookup.ContainsKey(mapGroupRef.GroupName))
                                itemsForLookup.Add(mapGroupRef.GroupName, new MapItemDetails(mapGroupRef.GroupName));

                            if (mapGroupRef.SchematicMap?.ID != null && itemsForLookup.ContainsKey(mapGroupRef.SchematicMap.ID))
                            {
                                // The map entry gets a ParentId made from "Building:" and the
                                // group name, which the tree list uses to place it under a group.
                                itemsForLookup[mapGroupRef.SchematicMap.ID].ParentId =
                                    "Building:" + mapGroupRef.GroupName;
                            }
                        }
                    }
                }
            }

            // Invoke runs the control updates on the thread that owns the control and waits for
            // them, so the rebuild can be triggered from the data-change events.
            Invoke(
                (MethodInvoker)(() =>

            {
                groupToggle.Checked = document.Overlay is SchematicMapDocument mapDocument
                    && mapDocument.AutoOrientMapGroupHierarchy;

                // Update the drop down as well
                mapLookupEditor.DataSource = itemsForLookup.Values;
                // KeyFieldName and ParentFieldName let the tree list build its hierarchy from each
                // MapItemDetails' ID and ParentId.
                mapLookupEditor.TreeList.KeyFieldName = "ID";
                mapLookupEditor.TreeList.ParentFieldName = "ParentId";
            }));

        }

        private void OnMapDataChanged(object sender, Guid e)
        {
            // Any data change leads to a full rebuild of the lookup items.
            RebuildMapItems();
        }

        private void OnMapDataReloaded(object sender, Guid e)
        {
            RebuildMapItems();
        }

        private void OnMapLookupCloseUp(object sender, CloseUpEventArgs e)
        {
            // Selection happens only on a normal close, and only when the closed-up value equals
            // the lookup item's current EditValue.
            if (e.CloseMode != PopupCloseMode.Normal || e.Value == null
                || !e.Value.Equals(mapLookupItem.EditValue))
            {
                return;
            }

            SelectMapItem(e.Value as MapItemDetails);
        }

        private void OnMapLookupValueChanged(object sender, EventArgs e)
        {
            // isLookupUpdating suppresses selection while the lookup's value is being changed in
            // code.
            if (isLookupUpdating)
                return;

            var edit = sender as TreeListLookUpEdit;
            SelectMapItem(edit.EditValue as MapItemDetails);
        }

        private void SelectMapItem(MapItemDetails itemDetails)
        {
            if (itemDetails == null || document == null)
                return;

            // A Map entry selects that map and zooms to it at 75 percent, while an element entry
            // below zooms at 25 percent.
            if (itemDetails.Type == "Map")
            {
                document.VectorGraphicsManager.SelectMap(itemDetails.ID.ToString(), false);
                document.VectorGraphicsManager.ZoomToMap(itemDetails.ID.ToString(), 75u);
            }
            else if (itemDetails.Type == "Building")
            {
                // A building has no map of its own, so the method takes its first child node in
                // elementTree and zooms only if that child is a Map.
                var childNode = elementTree.FindNodeByKeyID(itemDetails.ID)?.FirstNode;
                if (childNode == null)
                    return;
                var mapDetails = elementTree.GetDataRecordByNode(childNode) as MapItemDetails;

                if (mapDetails == null || mapDetails.Type != "Map")
                    return;

                document.VectorGraphicsManager.SelectMap(mapDetails.ID.ToString(), false);
                document.VectorGraphicsManager.ZoomToMap(mapDetails.ID.ToString(), 75u);
            }
            else
            {
                // The element's layers are made visible before the zoom, and the zoom happens only
                // if the element is found on the schematic whose ID equals MapId.
                ShowElementLayers(itemDetails.ElementId);
                Element element = null;

                var map = document.Content.FirstOrDefault(o => o.Schematic is Schematic schematic && schematic.ID == itemDetails.MapId);

                if (map != null)
                    map.Elements.TryGetValue(itemDetails.ElementId, out element);

                if (element != null)
                    map.ZoomToElement(element, 25u);
            }
        }

        /// <summary>
        /// Makes the layers holding the given element visible
        /// </summary>
        private void ShowElementLayers(Guid elementGuid)
        {
            if (document == null)
                return;

            foreach (var map in document.Content)
            {
                // Layers are matched by whether the name contains the GUID's default string form,
                // lowercase with hyphens, using a case-sensitive search.
                foreach (var layer in map.Layers.Where(o => o.Name.Contains(elementGuid.ToString())))
                    map.UpdateLayer(layer, new LayerFormat() { IsVisible = true });
            }
        }

        private void OnTooltipModeChanged(object sender, EventArgs e)
        {
            ImageComboBoxEdit comboBox = sender as ImageComboBoxEdit;

            // SelectedIndex is -1 when nothing is selected, and then the tooltip mode stays
            // unchanged.
            if (comboBox.SelectedIndex >= 0)
            {
                document.SetTooltipMode((ApplicationFormat.ShowTooltips)((ImageComboBoxItem)comboBox.SelectedItem).Value);
            }
        }

        private void OnFovModeChanged(object sender, EventArgs e)
        {
            ImageComboBoxEdit comboBox = sender as ImageComboBoxEdit;

            if (comboBox.SelectedIndex >= 0)
            {
                // The selected item's Value is cast to the ShowFovs enum and passed to the
                // document.
                document.SetFovMode((ApplicationFormat.ShowFovs)((ImageComboBoxItem)comboBox.SelectedItem).Value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The refresh timer is disposed and the viewers are cleared whether or not disposing
            // is true. The designer components are released only when it is.
            if (refreshTimer != null)
                refreshTimer.Dispose();

            mapHost.ClearViewers();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void OnDescriptionEditorLoaded(object sender, EventArgs e)
        {
            // Once the description editor has loaded, its default text is set to Tahoma at 8.25
            // points.
            descriptionEditor.Document.DefaultCharacterProperties.FontName = "Tahoma";
            descriptionEditor.Document.DefaultCharacterProperties.FontSize = 8.25f;
        }
    }
}
