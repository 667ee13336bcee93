using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// This class is used to edit the maps of a schematic map group.
    /// </summary>
    public partial class SchematicMapEditor : SchematicMapGroupLoader
    {
        /// <summary>
        /// The map group can be edited in this control.
        /// </summary>
        public override bool IsEditMode => true;

        /// <summary>
        /// Enables map group editing once the browser has loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnBrowserLoaded(object sender, EventArgs e)
        {
            VectorGraphicsManager.EnabledMapGroupEdit(true);
            base.OnBrowserLoaded(sender, e);
        }

        public SchematicMapEditor()
        {
        }

        /// <summary>
        /// Called to add a map to the schematic map group control.
        /// </summary>
        /// <param name="schematicMap">The map being added.</param>
        protected override void ShowMap(SchematicMap schematicMap)
        {
            // The unlock state is set before the base call so that the base ShowMap already sees
            // it. Maps whose coordinates are not yet finalized start unlocked.
            schematicMap.MapUnlocked = !schematicMap.GeoReferencedCoordinatesFinalized;
            base.ShowMap(schematicMap);
            MapGroupRefs.Add(mapGroup.SchematicMapGroupRefs.FirstOrDefault(c => c.SchematicMap.ID == schematicMap.ID));

            // Each shown map gets its own sub control in SchematicMapSubControls. RemoveMapGroups
            // later finds it there by map ID.
            var mapDocument = new SchematicElementMapper(this);
            SchematicMapSubControls.Add(mapDocument);

            mapDocument.AssignMap(schematicMap);

            //Load the coordinate estimator if the coordinates are not finalized.
            if (!(schematicMap.GeoReferencedCoordinatesFinalized))
            {
                // The flag stays false while the estimator loads, so the properties sent below
                // report the map as not finalized, and MapUnlocked keeps the value set above.
                mapDocument.LoadCoordinateEstimator();
            }

            VectorGraphicsManager.SendMapPropertiesToJS(schematicMap.ID, new MapFormat
            {
                IsGeoReferencedCoordinatesFinalized = schematicMap.GeoReferencedCoordinatesFinalized,
                IsLocationEditEnabled = schematicMap.MapUnlocked
            });
        }

        /// <summary>
        /// Lets the user select maps and adds them to the schematic map group.
        /// </summary>
        public void LoadAllMaps()
        {
            // A null result means no selection came back, and the group is left unchanged.
            var schematicMaps = FindEntityForm.SelectObjects<SchematicMap>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            if (schematicMaps == null)
                return;

            // The insert bound is initialised once per selection, before any of the selected maps
            // are added.
            VectorGraphicsManager.InitNewMapInsertBound();
            
            //Load all maps.
            foreach (var map in schematicMaps)
            {
                AddMapFromDatabase(map);
            }
        }

        /// <summary>
        /// Called when a map needs to be rendered in the schematic map group.
        /// </summary>
        /// <param name="schematicMap"></param>
        void AddMapFromDatabase(SchematicMap schematicMap)
        {
            //Map already added to the schematic map group.
            if (mapGroup.SchematicMapGroupRefs.FirstOrDefault(c => c.SchematicMap.ID == schematicMap.ID) != null)
                return;
            
            // The reference is added before ShowMap, so the group's reference list already holds
            // the map while it renders. The duplicate check above relies on this list, so each map
            // ID appears at most once.
            mapGroup.SchematicMapGroupRefs.Add(new RefSchematicMapGroup(schematicMap));

            //Add the map to the SMG.
            ShowMap(schematicMap);

            //Select the map that was just added.
            VectorGraphicsManager.SelectMap(schematicMap.ID.ToString(), true);

            //Zoom to the map. 
            VectorGraphicsManager.ZoomToMap(schematicMap.ID.ToString(), 50);
        }

        /// <summary>
        /// Called when maps are removed from the map group.
        /// </summary>
        /// <param name="maps"></param>
        public void RemoveMapGroups(List<RefSchematicMapGroup> maps)
        {
            //Remove the map from the smg and schematic map group.
            foreach (var map in maps)
            {
                // The sub control is matched by map ID, not by the reference instance. A reference
                // with no shown control is skipped, and it also stays in the group.
                var schematicMapSubControl = SchematicMapSubControls.FirstOrDefault(c => c.Schematic.ID == map.SchematicMap.ID);

                if (schematicMapSubControl != null)
                {
                    // The control is disposed first, but its Schematic is still read afterwards
                    // for the ID to remove from the vector graphics.
                    schematicMapSubControl.Dispose();

                    //Remove the map from vector graphics.
                    if (schematicMapSubControl.Schematic != null)
                    {
                        // The group reference is removed only when the sub control still has a
                        // Schematic. Otherwise the control goes but the reference stays in the
                        // group.
                        VectorGraphicsManager.RemoveMap((schematicMapSubControl.Schematic).ID);

                        //Remove the Ref schematic from the schematic map group.
                        mapGroup.SchematicMapGroupRefs.Remove(map);
                        MapGroupRefs.Remove(map);
                    }

                    SchematicMapSubControls.Remove(schematicMapSubControl);
                }
            }

            //Reset the zoom of the map.
            VectorGraphicsManager.ResetZoom(true);
        }
    }


    /// <summary>
    /// This class is used to view the maps of a schematic map group.
    /// </summary>
    internal class SchematicMapViewer : SchematicMapGroupLoader
    {
        public SchematicMapViewer()
        {
        }

        /// <summary>
        /// The map group is read only in this control.
        /// </summary>
        public override bool IsEditMode => false;

        /// <summary>
        /// Called to add a map to the schematic map group control.
        /// </summary>
        /// <param name="schematicMap">The map being added.</param>
        protected override void ShowMap(SchematicMap schematicMap)
        {
            base.ShowMap(schematicMap);

            var mapView = new SchematicMapView(this);
            SchematicMapSubControls.Add(mapView);

            mapView.AssignMap(schematicMap);

            mapView.ElementAdded += OnElementAdded;
            mapView.ElementRemoved += OnElementRemoved;
            mapView.Selection.SelectionChanged += OnSelectionChanged;
        }

        /// <summary>
        /// Tells the user that a map could not be loaded.
        /// </summary>
        /// <param name="mapName">The name of the map.</param>
        void ShowLoadError(string mapName)
        {
            // Maps are loaded on the background loader thread, so the message box is marshalled to
            // the UI thread first.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => ShowLoadError(mapName)));
                return;
            }

            System.Windows.MessageBox.Show(TS.TranslateFS("Could Not Load Schematic Map {0}. \nEither the map has no Georeference enabled or has less then three Georeferenced Coordinates. \n\nUse the Schematic Map Editor to enabled Georeference and make sure it has three or more Georeferenced Coordinates.", mapName), TS.Translate("Unable To Load Map"));
        }
    }


    /// <summary>
    /// Loads the maps of a schematic map group on a background thread.
    /// </summary>
    public abstract class SchematicMapGroupLoader : BrowserHostedControl
    {
        protected SchematicMapGroup mapGroup;

        Thread loadThread;
        bool disposed;

        protected SchematicMapGroupLoader()
        {
        }

        /// <summary>
        /// The schematic map group being shown.
        /// </summary>
        public SchematicMapGroup CurrentMapGroup
        {
            get { return mapGroup; }
        }

        protected override void OnBrowserLoaded(object sender, EventArgs e)
        {
            base.OnBrowserLoaded(sender, e);
            VectorGraphicsManager.EnableMapGroup();
            StartMapGroupLoader();
        }

        public override void SetSchematic(Schematic schematic)
        {
            mapGroup = schematic as SchematicMapGroup;
            ReadyToLoadMap = true;
            StartMapGroupLoader();
        }

        /// <summary>
        /// Starts loading the map group once the browser and the map group are ready.
        /// </summary>
        protected override void StartMapGroupLoader()
        {
            // This runs from both SetSchematic and OnBrowserLoaded. It does nothing until both
            // flags are set, so whichever event comes last starts the load. Each call that passes
            // this check starts a new thread.
            if (!BrowserReady || !ReadyToLoadMap)
                return;

            loadThread = new Thread(LoadMapGroup);
            // As a background thread, it does not keep the process alive on exit.
            loadThread.IsBackground = true;
            loadThread.Name = "MapGroupLoaderThread";
            loadThread.Start();
        }

        public void RefreshMaps()
        {
            // The loop walks a copy of the list, because a refresh may change the sub control
            // collection.
            foreach (var mapDocument in SchematicMapSubControls.ToList())
            {
                (mapDocument as LayerContainer)?.RefreshLayers();
            }
        }

        /// <summary>
        /// Sends the grouped maps to the vector graphics.
        /// </summary>
        public void BuildOverlappingMaps()
        {
            var overlappingMaps = new List<OverlappingMap>();
            foreach (var mapGroupRef in mapGroup.SchematicMapGroupRefs)
            {
                // Only references with a group name are sent. An empty or null name means the map
                // is not in any overlap group.
                if (!string.IsNullOrEmpty(mapGroupRef.GroupName))
                {
                    overlappingMaps.Add(new OverlappingMap
                    {
                        Name = mapGroupRef.GroupName,
                        Id = mapGroupRef.SchematicMap.ID
                    });
                }
            }
            VectorGraphicsManager.UpdateOverlappingMaps(overlappingMaps);
        }

        public void AutoGroupMaps()
        {
            VectorGraphicsManager.AutoGroupOverlappingMaps();
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // The flag is set before the abort, so a loader still running sees it and stops
                // showing further maps.
                disposed = true;
                if (loadThread != null)
                {
                    // Aborting raises a ThreadAbortException inside LoadMapGroup. That exception
                    // is caught and logged there at INFO level instead of being shown as an error.
                    loadThread.Abort();
                }
                ClearMaps();
            }
            base.Dispose(disposing);
        }

        void LoadMapGroup()
        {
            try
            {
                if (disposed)
                    return;

                // A reload clears the maps from any earlier load before showing the group again.
                if (SchematicMapSubControls.Any())
                    ClearMaps();

                foreach (var mapGroupRef in mapGroup.SchematicMapGroupRefs)
                {
                    // The disposed flag is checked for each map, so disposing the control during
                    // the loop stops any further maps from being added.
                    if (!disposed)
                        ShowMap(mapGroupRef.SchematicMap);
                }

                // Overlapping groups are sent only after every map has been shown.
                BuildOverlappingMaps();

                if (mapGroup.EnableMapTiles)
                    VectorGraphicsManager.EnableMapTiles(true);

                // This calls the base implementation rather than the override, so it does not
                // start another loader thread.
                base.StartMapGroupLoader();
            }
            catch (ThreadAbortException ex)
            {
                Log.WriteException(LogLevel.INFO, ex, TS.Translate("Map Group Loader Thread Aborted."), Array.Empty<object>());
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARNING, ex, "Unable to load schematic map group '{0}'.", mapGroup);
                MessageBox.Show(TS.Translate("Unable to load the Schematic Map Group correctly. See the log file for more information."), TS.Translate("Unable to Open"));
            }
        }
    }


    /// <summary>
    /// This class is needed to render a single map inside the schematic map group.
    /// </summary>
    public partial class SchematicElementMapper : SchematicMapDocument
    {
        public SchematicElementMapper(BrowserHostedControl owner) : base(owner)
        {
        }

        /// <summary>Hands the map's reference coordinates to the view, which estimates positions from them.</summary>
        public void LoadCoordinateEstimator()
        {
            VectorGraphicsManager.SendMapPropertiesToJS(CurrentSchematic.ID, new MapFormat
            {
                GeoReferencedCoordinateList = ToVectorGraphicsCoordinates(CurrentSchematic.GeoReferencedCoordinates)
            });
        }

        /// <summary>
        /// Requests updated details for all elements once the map is initialised.
        /// </summary>
        protected override void InitializeMapState()
        {
            base.InitializeMapState();

            //Refresh all elements in the schematic element details.
            //Some detail are set in javascript
            if (Schematic == null)
                return;

            foreach (var elem in GetAllElements(false))
            {
                if (elem.ElementDetails is SchematicElementDetails details)
                {
                    details.RequestUpdate();
                }
            }
        }

        /// <summary>
        /// Assigns the elements to each layer.
        /// </summary>
        protected override void PopulateLayers()
        {
            // The true argument includes child elements, so a layer can also reference elements
            // that live inside other elements.
            var elements = GetAllElements(true);

            foreach (LayerInfo layer in Layers)
            {
                // see what elements are for this layer, set the reference.
                //passes all elements because in derived classes sometimes collections hold child elements. We need to include these.
                layer.PopulateElementsFromIds(elements);
            }
        }

        public override void RefreshLayers()
        {
            base.RefreshLayers();
        }

        public override ElementDetails CreateElementDetails(Element element)
        {
            return base.CreateElementDetails(element);
        }

        /// <summary>
        /// Sends the hover text and status label of an added element to the vector graphics.
        /// </summary>
        /// <param name="element"></param>
        public override void OnElementAdded(Element element)
        {
            base.OnElementAdded(element);

            //Generate tag using text builder function.
            var mouseTag = CreateMouseHoverText(element);

            var elementFormat = new ElementFormat
            {
                MouseTagText = mouseTag,
                StatusLabelElementFormat = CreateStatusLabelFormat(element),
                FovProviderName = ((SchematicElementDetails)element.ElementDetails).GetFovProviderName()
            };
            VectorGraphicsManager.UpdateElementProperties(Schematic.ID, element.ID, elementFormat);
        }

        string CreateMouseHoverText(Element element, bool addHeadings = true)
        {
            var sb = new System.Text.StringBuilder();

            // An element without SchematicElementDetails, or with no object infos, gets an empty
            // string.
            if (!(element.ElementDetails is SchematicElementDetails details) || !details.ObjectInfos.Any()) return sb.ToString();

            try
            {
                foreach (var info in details.ObjectInfos)
                {
                    // Infos without a typed ID get no heading or name and are skipped entirely.
                    if (info.AssociatedObjectTypedId == null) continue;

                    //Add headers.
                    var type = EntityInfo.Registry.GetTypeInfo(info.AssociatedObjectTypedId.Type);

                    if (type != null && addHeadings)
                    {
                        sb.AppendLine(string.Format(TS.Translate("<b>{0}</b>: "), type.DisplayName));
                    }

                    if (info.AssociatedObject != null)
                    {
                        // The name is read through reflection, because associated objects are of
                        // any type. Objects without a Name property add nothing.
                        var associatedObjectProperty = info.AssociatedObject.GetType().GetProperty("Name");
                        if (associatedObjectProperty != null)
                        {
                            sb.AppendLine(string.Format(TS.Translate("{0}<br>"), associatedObjectProperty.GetValue(info.AssociatedObject, null)));
                        }
                    }
                    else
                    {
                        // A missing associated object is only logged. Its heading has already been
                        // written, so the text can end with a heading that has no name under it.
                        Log.Write(LogLevel.WARNING, TS.TranslateFS("Associated object with id {0} not found.", info.AssociatedObjectTypedId.ID), Array.Empty<object>());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the text built up to that point is still returned.
                IXLAVO.Logging.Log.WriteException(LogLevel.WARNING, ex, TS.Translate("Could not create mouse hover text for elements."));
            }

            return sb.ToString();
        }

        protected override void ApplyElementFormat(ElementFormat elementFormat, Element element)
        {
            base.ApplyElementFormat(elementFormat, element);

            // Every element is made selectable here, whatever the base format set.
            elementFormat.IsSelectable = true;
            elementFormat.IsRenderSelectionEnabled = true;
            elementFormat.IsEditLocked = element.IsEditLocked;
            elementFormat.IsEditHidden = element.IsEditHidden;
            elementFormat.Description = element.Description;

            //Add mouse tag.
            elementFormat.IsMouseTagEnabled = true;
            var mouseTagText = CreateMouseHoverText(element);
            elementFormat.MouseTagText = mouseTagText;
        }

        /// <summary>
        /// Returns the formatting of an element for sending to js.
        /// </summary>
        /// <returns></returns>
        public ElementFormat CreateElementFormat(Element element)
        {
            ElementFormat elementFormat = null;
            switch (element.ElementType)
            {
                case ElementTypes.RectangleShapeElement:
                case ElementTypes.TestBoxElement:
                case ElementTypes.LineShapeElement:
                case ElementTypes.FreeFormShapeElement:
                case ElementTypes.EllipseShapeElement:

                    elementFormat = new ElementFormat();
                    elementFormat.ShapeFormat = CreateShapeFormat((ShapeElement)element);

                    break;
                case ElementTypes.IconElement:
                case ElementTypes.BitmapElement:

                    elementFormat = new ElementFormat();
                    SetBitmapFormat(elementFormat, (BitmapElement)element);
                    elementFormat.ImageFormat = CreateImageFormat((BitmapElement)element, false);

                    break;
                case ElementTypes.LabelElement:
                    elementFormat = new ElementFormat();
                    SetLabelFormat(elementFormat, ((LabelElement)element));
                    elementFormat.LabelFormat = CreateLabelFormat(((LabelElement)element));
                    break;
                default:
                    // Unsupported element types get no format at all, and ApplyElementFormat is
                    // not called for them.
                    return null;
            }

            if (elementFormat == null)
                return null;

            ApplyElementFormat(elementFormat, element);
            return elementFormat;
        }

        /// <summary>
        /// Create a formatted element for sending to js, this is used for the tooltips in the status bar
        /// </summary>
        /// <param name="element">The element to create the formatted text for</param>
        /// <returns>Returns a formatted element to be used for the tooltip</returns>
        public override ElementFormat CreateStatusLabelFormat(Element element)
        {
            var elementFormat = base.CreateStatusLabelFormat(element);
            if(elementFormat != null)
            {
                // The status label uses the same text as the hover tag but leaves out the type
                // headings. No text is set when the base returns null.
                elementFormat.Text = CreateMouseHoverText(element, addHeadings: false);
            }
            return elementFormat;
        }
    }
}
