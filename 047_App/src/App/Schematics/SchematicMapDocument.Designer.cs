namespace App.Schematics
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using IXLAVO.Integriti.Client.UI.Modules.Schematics;
    using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
    using IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Schematics;
    using IXLAVO.Integriti.Design;
    using IXLAVO.Integriti.Design.Details;
    using IXLAVO.Integriti.Design.Elements;
    using IXLAVO.Integriti.Design.Elements.Shapes;
    using IXLAVO.Integriti.Design.Utilities;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.Integriti.VectorGraphics;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using IXLAVO.Util;

    using DbObjectCacheType = System.Collections.Concurrent.ConcurrentDictionary<IXLAVO.ORM.TypedIdentifier, IXLAVO.ORM.DBObject>;
    using PresenterCacheType = System.Collections.Concurrent.ConcurrentDictionary<object, System.Collections.Generic.List<IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements.PresenterRule>>;
    using PresenterRule = IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements.PresenterRule;
    using ShapeFormat = IXLAVO.Integriti.VectorGraphics.ShapeFormat;
    using ImageFormat = IXLAVO.Integriti.VectorGraphics.ImageFormat;
    using LabelFormat = IXLAVO.Integriti.VectorGraphics.LabelFormat;
    using ElementFormat = IXLAVO.Integriti.VectorGraphics.ElementFormat;
    using LayerFormat = IXLAVO.Integriti.VectorGraphics.LayerFormat;
    using AnimationFrame = IXLAVO.Integriti.VectorGraphics.AnimationFrame;

    /// <summary>
    /// Manages a schematic map document: upgrades stored maps, caches associated objects, presenter rules and states, and feeds the vector graphics view.
    /// </summary>
    public class SchematicMapDocument : LayerContainer
    {
        #region Fields

        /// <summary>
        /// Persistence that is attached to the state models of this map.
        /// </summary>
        private global::Singletons.RemotePersistenceContext ThisPersistenceContext;

        /// <summary>
        /// Set when an element position could not be written because its entity has no state.
        /// </summary>
        private bool _invalidElementLocationsWarned;

        /// <summary>
        /// Indicates whether the map state still has to be initialized.
        /// </summary>
        protected bool IsLoadPending = true;

        #endregion

        #region Caching

        /// <summary>
        /// Caches presenter rules by presenter ID.
        /// </summary>
        private PresenterCacheType ConcurrentElementPresenters = new PresenterCacheType();

        /// <summary>
        /// Caches <see cref="DBObject"/> instances.
        /// </summary>
        private DbObjectCacheType ConcurrentDbObjectCache = new DbObjectCacheType();

        /// <summary>
        /// Caches <see cref="SchematicElementDetails"/> instances against the ID of their associated object.
        /// </summary>
        protected Dictionary<object, List<SchematicElementDetails>> ElementDetailsByObjectId = new Dictionary<object, List<SchematicElementDetails>>();

        /// <summary>
        /// Cache for storing the state of the associated object of particular <see cref="SchematicElementDetails"/>. 
        /// Key is the ID of the associated object. 
        /// </summary>
        private readonly ConcurrentDictionary<object, SchematicStateModel> _concurrentStateCache = new ConcurrentDictionary<object, SchematicStateModel>();

        /// <summary>
        /// Gets the cache for storing the state of the associated object of particular <see cref="SchematicElementDetails"/>. 
        /// Key is the ID of the associated object. 
        /// </summary>
        public ConcurrentDictionary<object, SchematicStateModel> StateCache => _concurrentStateCache;

        #endregion

        /// <summary>
        /// Maps location summary IDs to the IDs of the elements created for them.
        /// </summary>
        private Dictionary<object, Guid> LocationGeometries = new Dictionary<object, Guid>();

        /// <summary>
        /// An event triggered when an element was created for a location that became available.
        /// </summary>
        public event EventHandler<Guid> ElementAdded;

        /// <summary>
        /// An event triggered when the element of a location that became unavailable was removed.
        /// </summary>
        public event EventHandler<Guid> ElementRemoved;

        #region Constructor

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="host">The control that hosts the map.</param>
        /// <summary>Whether the maps of the group are turned to their hierarchy's orientation.</summary>
        public bool AutoOrientMapGroupHierarchy { get; set; }

        public SchematicMapDocument(BrowserHostedControl host) : base(host)
        {
        }

        #endregion

        public virtual void AssignMap(SchematicMap schematicMap)
        {
            ThisPersistenceContext = new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext);

            if (UpgradeMapToCurrentVersion(schematicMap) | ConvertUnsupportedMapElements(schematicMap))
            {
                ClientContext.ClientSession.Services.SchematicServices.UpdateSchematicFormat(schematicMap.GetChanges());
                schematicMap.AcceptChanges();
            }

            CurrentSchematic = schematicMap;
        }

        protected override void AddKnownTypes(List<Type> knownTypes)
        {
            base.AddKnownTypes(knownTypes);
            knownTypes.Add(typeof(SchematicElementDetails));
            knownTypes.Add(typeof(CustomAction));
            knownTypes.Add(typeof(SchematicLayerInfo));
        }

        protected override void ResetCaches()
        {
            base.ResetCaches();
            ElementDetailsByObjectId.Clear();
            StateCache.Clear();
            ConcurrentDbObjectCache.Clear();
            ConcurrentElementPresenters.Clear();
            IsLoadPending = true;
        }

        protected override void InitializeMapState()
        {
            base.InitializeMapState();
            if (CurrentSchematic == null)
            {
                return;
            }

            if (CurrentSchematic.AlertSize == 0)
            {
                CurrentSchematic.AlertSize = SchematicMap.DefaultAlertSize;
            }

            LoadElementPresenters();
            CleanStoredGuids();
            BuildVectorGraphicsMap();
            IsLoadPending = false;
        }

        #region DB Object Locations

        /// <summary>
        /// Updates the <see cref="SchematicMap"/> from version 0 to version 1. 
        /// </summary>
        /// <param name="map">The <see cref="SchematicMap"/> to upgrade.</param>
        /// <returns><see langword="true"/> if changes were made; otherwise, <see langword="false"/>;</returns>
        private bool UpgradeMapToCurrentVersion(SchematicMap map)
        {
            if (string.IsNullOrWhiteSpace(map?.MapData?.MapDataXML))
            {
                // No upgrade necessary
                return false;
            }

            var schematicDocumentV0 = SerializeHelper.DeserializeItem<Document>(map.MapData.MapDataXML, KnownTypes);
            ReparseSVGElementsForLibraryInformation(schematicDocumentV0);

            // Move the props across to the base object
            map.BackgroundBorderColor = schematicDocumentV0.BackgroundBorderColor;
            map.BackgroundBorderWidth = schematicDocumentV0.BackgroundBorderWidth;
            map.BackgroundColor = schematicDocumentV0.BackgroundColor;
            map.MapData.BackgroundImageData = schematicDocumentV0.BackgroundImage?.BitmapSerialized;
            map.MapData.BackgroundImageSVGXML = schematicDocumentV0.BackgroundImage?.SvgXML;
            map.BlockHeight = schematicDocumentV0.BlockHeight;
            map.BlockWidth = schematicDocumentV0.BlockWidth;
            map.DefaultTextFont = schematicDocumentV0.DefaultTextFont;
            map.EnableGrid = schematicDocumentV0.EnableGrid;
            map.Height = schematicDocumentV0.Height;
            map.MaxZoom = schematicDocumentV0.MaxZoom;
            map.MinZoom = schematicDocumentV0.MinZoom;
            map.SnapToGrid = schematicDocumentV0.SnapToGrid;
            map.Width = schematicDocumentV0.Width;

            map.MapData.ElementsXML = SerializeHelper.SerializeItem(schematicDocumentV0.Elements, KnownTypes, false);

            // Give layers unique IDs
            HandleNoNameLayers(schematicDocumentV0.Layers);
            map.MapData.LayersXML = SerializeHelper.SerializeItem(schematicDocumentV0.Layers, KnownTypes, false);

            map.MapVersion = 1;
            map.MapData.MapDataXML = null;

            return true;
        }

        /// <summary>
        /// Updates the specified map to the current version from any older version level.
        /// </summary>
        /// <param name="map">The map to upgrade.</param>
        /// <returns><see langword="true"/> if modifications were made to the map; otherwise, <see langword="false"/>;</returns>
        private bool ConvertUnsupportedMapElements(SchematicMap map)
        {
            const int currentMapVersion = 4;
            if (map.IsNew())
            {
                map.MapVersion = currentMapVersion;
                // If the map has not been saved, we dont need to update elements
                return false;
            }
            if (map.MapVersion >= currentMapVersion)
            {
                // Nothing to be done! no changes made
                return false;
            }
            else
            {
                // Perform one level of upgrade at a time
                if (map.MapVersion < 1)
                {
                    SchematicMapVersion0To1(map);
                }

                if (map.MapVersion < 2)
                {
                    SchematicMapVersion1To2(map);
                }

                if (map.MapVersion < 3)
                {
                    SchematicMapVersion2To3(map);
                }

                if (map.MapVersion < 4)
                {
                    SchematicMapVersion3To4(map);
                }
            }

            map.MapVersion = currentMapVersion;

            return true;
        }

        /// <summary>
        /// Performs an Upgrade of the specified map from version 0 to 1.
        /// </summary>
        /// <param name="map">The map that has been deserialized from the service.</param>
        private void SchematicMapVersion0To1(SchematicMap map)
        {
            // Map is V0 and needs to be converted
            var elements = SerializeHelper.DeserializeItem<List<Element>>(map.MapData.ElementsXML, KnownTypes);

            UpgradeElementsZoomProperty(elements, ThisElementsCollectionChangedHandler);

            // Store in DBObject
            map.MapData.ElementsXML = SerializeHelper.SerializeItem(elements, KnownTypes, false);

            Log.Write(LogLevel.DEBUG, "Performed Version Upgrade 1 on Map {0}", map.Name);
        }

        private void ReparseSVGElementsForLibraryInformation(Document document)
        {
            if (document.DocVersion > 0)
            {
                return;
            }

            UpgradeElementsZoomProperty(document.Elements, ThisElementsCollectionChangedHandler);
        }

        private void SchematicMapVersion1To2(SchematicMap map)
        {
            var elements = SerializeHelper.DeserializeItem<List<Element>>(map.MapData.ElementsXML, KnownTypes);

            UpgradeElementsZoomProperty(elements, RemapSchematicMapIds);

            // Store in DBObject
            map.MapData.ElementsXML = SerializeHelper.SerializeItem(elements, KnownTypes, false);
            Log.Write(LogLevel.DEBUG, "Performed Version Upgrade 2 on Map {0}", map.Name);
        }

        /// <summary>
        /// Replaces old map IDs referenced by the element with the new map IDs.
        /// </summary>
        /// <param name="element">The element.</param>
        private static void RemapSchematicMapIds(Element element)
        {
            var details = element.ElementDetails as SchematicElementDetails;
            if (details == null)
                return;

            foreach (var objInfo in details.AssociatedObjects.Where(o => o.AssociatedObjectTypedId?.Type == typeof(SchematicMap) && o.AssociatedObjectTypedId.ID is long))
            {
                objInfo.AssociatedObjectTypedId.ID = ClientContext.ClientSession.Services.SchematicServices.GetNewMapIDFromOldMapID((long)objInfo.AssociatedObjectTypedId.ID);
            }

            if (details.AssociatedObjectTypedId != null && details.AssociatedObjectTypedId.Type == typeof(SchematicMap) && details.AssociatedObjectTypedId.ID is long)
            {
                details.AssociatedObjectTypedId.ID = ClientContext.ClientSession.Services.SchematicServices.GetNewMapIDFromOldMapID((long)details.AssociatedObjectTypedId.ID);
            }
        }

        private void SchematicMapVersion2To3(SchematicMap map)
        {
            var elements = SerializeHelper.DeserializeItem<List<Element>>(map.MapData.ElementsXML, KnownTypes);

            UpgradeElementsZoomProperty(elements, ResolveSingleClickAction);

            // Store in DBObject
            map.MapData.ElementsXML = SerializeHelper.SerializeItem(elements, KnownTypes, false);

            Log.Write(LogLevel.DEBUG, "Performed Version Upgrade 3 on Map {0}", map.Name);
        }

        /// <summary>
        /// Resolves the ID of the command named by the single click action of the element.
        /// </summary>
        /// <param name="element">The element.</param>
        private static void ResolveSingleClickAction(Element element)
        {
            var details = element.ElementDetails as SchematicElementDetails;
            if (details == null || string.IsNullOrWhiteSpace(details.SingleClickActionName))
            {
                return;
            }

            var id = Guid.Empty;

            if (details.SingleClickActionName.EndsWith(SchematicElementDetails.JumpToMapCommandData.Caption))
            {
                id = SchematicElementDetails.JumpToMapCommandData.ID;
            }
            else if (details.SingleClickActionName.EndsWith(SchematicElementDetails.ShowVideoInSidePanelCommandData.Caption))
            {
                id = SchematicElementDetails.ShowVideoInSidePanelCommandData.ID;
            }
            else
            {
                var customAction = details.CommandList.FirstOrDefault(cmd => cmd.Name == details.SingleClickActionName);

                if (customAction != null)
                {
                    id = customAction.ID;
                }
                else
                {
                    foreach (var objInfo in details.ObjectInfos.Where(o => o.AssociatedObjectTypedId != null))
                    {
                        var cmd = EntityInfo.Registry.GetInstanceCommands(objInfo.AssociatedObject)
                            .FirstOrDefault(c => details.SingleClickActionName.EndsWith(c.Caption));

                        if (cmd != null)
                        {
                            id = cmd.ID;
                        }
                    }
                }
            }

            if (id == Guid.Empty)
            {
                return;
            }

            details.SingleClickActionId = id;
        }

        /// <summary>
        /// Upgrades the element coordinates to the new GPS Coordinate System.
        /// </summary>
        /// <param name="map">The map.</param>
        private void SchematicMapVersion3To4(SchematicMap map)
        {
            if (!map.GeoReferencedCoordinatesFinalized)
            {
                // Sets approximated corner coordinates.
                AddDefaultMapGps(map);
                Log.Write(LogLevel.DEBUG, "Map {0} coordinates not finalized: Corner coordinates updated.", map.Name);
                var locationConverter = new LocationConverter(map);

                var elements = SerializeHelper.DeserializeItem<List<Element>>(map.MapData.ElementsXML, KnownTypes);
                UpgradeElementsZoomProperty(elements, e => SetElementPositions(e, locationConverter));

                CalculateElementCoordinateDataFromLocation(elements, map);

                map.MapData.ElementsXML = SerializeHelper.SerializeItem(elements, KnownTypes, false);
            }

            Log.Write(LogLevel.DEBUG, "Performed Version Upgrade 4 on Map {0}", map.Name);
        }

        private void UpgradeElementsZoomProperty(IEnumerable<Element> elementCollection, Action<Element> processElement)
        {
            if (elementCollection == null)
                return;

            foreach (var element in elementCollection)
            {
                processElement?.Invoke(element);

                if (element is GroupElement groupElement)
                    UpgradeElementsZoomProperty(groupElement.Elements, processElement);

            }
        }

        private void SetElementPositions(Element element, LocationConverter locationConverter)
        {
            if (element is GroupElement)
                return;

            if (element is FreeFormShapeElement || element is MultiSegmentLineShapeElement || element is IXLAVO.Integriti.Design.Elements.Shapes.LineShapeElement)
            {
                // "Anchor" of these shapes is the centroid - so vecposition aswell should represent the centroid
                RectangleF b = element.VGBounds;
                var c = new Vec2D(b.Left + (b.Width / 2.0), b.Top + (b.Height / 2.0));

                element.VecGPSPosition = locationConverter.ConvertPositionToLocation(c);
            }
            else
            {
                element.VecGPSPosition = locationConverter.ConvertPositionToLocation(Vec2DHelpers.Add(element.VecPosition, element.VecAnchorPosition));
            }
        }

        /// <summary>
        /// For old maps, this sets the size, position and anchor of an element from its bounds and zoom position.
        /// </summary>
        /// <param name="element"></param>
        private void ThisElementsCollectionChangedHandler(Element element)
        {

            if (element.VecSize.X == 1 && element.VecSize.Y == 1)
            {
                Vec2DHelpers.Set(element.VecSize, element.Bounds.Width, element.Bounds.Height);
            }

            Vec2D position = new Vec2D(0, 0);
            Vec2D anchor = new Vec2D(0, 0);

            switch (element.ZoomHVPosition)
            {
                case ZoomHVPositions.TopLeft:
                    Vec2DHelpers.Set(position, element.Bounds.X, element.Bounds.Y);
                    Vec2DHelpers.Set(anchor, element.VecSize.X / 2.0, element.VecSize.Y / 2.0);
                    break;
                case ZoomHVPositions.TopCenter:
                    Vec2DHelpers.Set(position, element.Bounds.X + element.Bounds.Width / 2.0, element.Bounds.Y);
                    Vec2DHelpers.Set(anchor, 0, element.VecSize.Y / 2.0);
                    break;
                case ZoomHVPositions.TopRight:
                    Vec2DHelpers.Set(position, element.Bounds.X + element.Bounds.Width, element.Bounds.Y);
                    Vec2DHelpers.Set(anchor, -element.VecSize.X / 2.0, element.VecSize.Y / 2.0);
                    break;
                case ZoomHVPositions.CenterLeft:
                    Vec2DHelpers.Set(position, element.Bounds.X, element.Bounds.Y + element.Bounds.Height / 2.0);
                    Vec2DHelpers.Set(anchor, element.VecSize.X / 2.0, 0);
                    break;
                case ZoomHVPositions.CenterCenter:
                    Vec2DHelpers.Set(position, element.Bounds.X + element.Bounds.Width / 2.0, element.Bounds.Y + element.Bounds.Height / 2.0);
                    Vec2DHelpers.Set(anchor, 0, 0);
                    break;
                case ZoomHVPositions.CenterRight:
                    Vec2DHelpers.Set(position, element.Bounds.X + element.Bounds.Width, element.Bounds.Y + element.Bounds.Height / 2.0);
                    Vec2DHelpers.Set(anchor, -element.VecSize.X / 2.0, 0);
                    break;
                case ZoomHVPositions.BottomLeft:
                    Vec2DHelpers.Set(position, element.Bounds.X, element.Bounds.Y + element.Bounds.Height);
                    Vec2DHelpers.Set(anchor, element.VecSize.X / 2.0, -element.VecSize.Y / 2.0);
                    break;
                case ZoomHVPositions.BottomCenter:
                    Vec2DHelpers.Set(position, element.Bounds.X + element.Bounds.Width / 2.0, element.Bounds.Y + element.Bounds.Height);
                    Vec2DHelpers.Set(anchor, 0, -element.VecSize.Y / 2.0);
                    break;
                case ZoomHVPositions.BottomRight:
                    Vec2DHelpers.Set(position, element.Bounds.X + element.Bounds.Width, element.Bounds.Y + element.Bounds.Height);
                    Vec2DHelpers.Set(anchor, -element.VecSize.X / 2.0, -element.VecSize.Y / 2.0);
                    break;
                case ZoomHVPositions.AbsolutePosition:
                    Vec2DHelpers.Set(position, element.ZoomPosition.X, element.ZoomPosition.Y);
                    Vec2DHelpers.Set(anchor, element.Bounds.X + (element.VecSize.X / 2.0) - element.ZoomPosition.X, element.Bounds.Y + (element.VecSize.Y / 2.0) - element.ZoomPosition.Y);
                    break;
            }

            // Fix polypoint elements
            if (element is IXLAVO.Integriti.Design.Elements.Shapes.LineShapeElement ||
                element is IXLAVO.Integriti.Design.Elements.Shapes.MultiPointShapeElement ||
                element is MultiSegmentLineShapeElement)
            {
                Vec2DHelpers.Set(anchor, -position.X, -position.Y);
            }

            if (element.VecPosition.X == 0 && element.VecPosition.Y == 0)
            {
                Vec2DHelpers.Set(element.VecPosition, position);
            }

            if (element.VecAnchorPosition.X == 0 && element.VecAnchorPosition.Y == 0)
            {
                Vec2DHelpers.Set(element.VecAnchorPosition, anchor);
            }
        }

        /// <summary>
        /// If any layers share an ID, give the later one a new unique ID.
        /// </summary>
        /// <param name="foundLayers">List of layers in the map.</param>
        private void HandleNoNameLayers(List<LayerInfo> foundLayers)
        {
            HashSet<long> layerNoMap = new HashSet<long>();
            
            foreach (LayerInfo layer in foundLayers)
            {
                if (layerNoMap.Contains(layer.ID))
                {
                    layer.ID = foundLayers.Select(c => c.ID).Max() + 1;
                }
                layerNoMap.Add(layer.ID);
            }
        }

        private void AddDefaultMapGps(SchematicMap map)
        {
            var corners = App.Mqtt.GeoHelpers.GetPointsAroundCentre(App.Mqtt.GeoHelpers.FindFreeCellPosition(ClientContext.ClientSession.DataServices.Query<SchematicMap>().Where(m => !m.GeoReferencedCoordinatesFinalized).ToList().Cast<ILocationContainer>().ToList()), new Vec2D(map.Width, map.Height), 0d, 500);

            if (corners.Count == 4)
            {
                map.TopLeftX = corners[0].X;
                map.TopLeftY = corners[0].Y;
                map.TopRightX = corners[1].X;
                map.TopRightY = corners[1].Y;
                map.BottomRightX = corners[2].X;
                map.BottomRightY = corners[2].Y;
                map.BottomLeftX = corners[3].X;
                map.BottomLeftY = corners[3].Y;
            }
        }

        #endregion

        #region VectorGraphics

        /// <summary>
        /// Re-create the vector graphics map and all elements and layers
        /// </summary>
        protected void BuildVectorGraphicsMap()
        {
            VGSchematicMap vgSchematicMap = new VGSchematicMap(CurrentSchematic.ID.ToString(), CurrentSchematic.Name);
            vgSchematicMap.MapFormat.IsEditEnabled = VGDocumentView is SchematicContextMenuTool;
            vgSchematicMap.MapFormat.Size = new VGVec2D(CurrentSchematic.Width, CurrentSchematic.Height);
            vgSchematicMap.MapFormat.ZoomExtent = new VGVec2D(CurrentSchematic.MinZoom, CurrentSchematic.MaxZoom);
            vgSchematicMap.MapFormat.HTMLBackgroundFillColor = ConvertColor.ToRGBA(CurrentSchematic.BackgroundColor);
            vgSchematicMap.MapFormat.HTMLBackgroundStrokeColor = ConvertColor.ToRGBA(CurrentSchematic.BackgroundBorderColor);
            vgSchematicMap.MapFormat.BackgroundStrokeWidth = CurrentSchematic.BackgroundBorderWidth;
            vgSchematicMap.MapFormat.IsGeoReferencedCoordinatesFinalized = CurrentSchematic.GeoReferencedCoordinatesFinalized;
            vgSchematicMap.MapFormat.MinZ = CurrentSchematic.MinZ;
            vgSchematicMap.MapFormat.SearchRank = CurrentSchematic.SearchRank;
            vgSchematicMap.MapFormat.BackgroundImageFormat = SetBackgroundImageFormat();
            vgSchematicMap.MapFormat.GridFormat = new GridFormat
            {
                IsEnabled = this is SchematicElementMapper ? CurrentSchematic.EnableGrid : false,
                GridSize = new VGVec2D(CurrentSchematic.BlockWidth, CurrentSchematic.BlockHeight),
                IsSnappingEnabled = CurrentSchematic.SnapToGrid,
                HTMLMajorGridLineColor = ConvertColor.ToRGBA(CurrentSchematic.MajorGridLineColor),
                HTMLMinorGridLineColor = ConvertColor.ToRGBA(CurrentSchematic.MinorGridLineColor),
                HTMLSelectedGridLineColor = ConvertColor.ToRGBA(CurrentSchematic.SelectedGridLineColor)
            };

            vgSchematicMap.MapFormat.FovShapeFormat = new ShapeFormat
            {
                IsStrokeEnabled = CurrentSchematic.FovDrawOutline,
                Opacity = CurrentSchematic.FovOpacity / 255f,
                StrokeWidth = (int)CurrentSchematic.FovOutlineThickness,
                HTMLFillColor = ConvertColor.ToRGBA(CurrentSchematic.FovInteriorColor),
                HTMLStrokeColor = ConvertColor.ToRGBA(CurrentSchematic.FovOutlineColor)
            };

            if (!App.Mqtt.GeoHelpers.IsZero(CurrentSchematic))
            {
                AddDefaultMapGps(CurrentSchematic);
                Log.Write(LogLevel.DEBUG, "Map: {0} Did not have corner coordinates. Added new corner coordinates.", CurrentSchematic.Name);
            }
            if (App.Mqtt.GeoHelpers.IsZero(CurrentSchematic))
            {
                var list = vgSchematicMap.MapFormat.CornerControlPoints = new List<ControlPoint>();
                list.Add(new ControlPoint(new VGVec2D(0, 0), new VGVec2D(CurrentSchematic.TopLeftX, CurrentSchematic.TopLeftY)));
                list.Add(new ControlPoint(new VGVec2D(CurrentSchematic.Width, 0), new VGVec2D(CurrentSchematic.TopRightX, CurrentSchematic.TopRightY)));
                list.Add(new ControlPoint(new VGVec2D(CurrentSchematic.Width, CurrentSchematic.Height), new VGVec2D(CurrentSchematic.BottomRightX, CurrentSchematic.BottomRightY)));
                list.Add(new ControlPoint(new VGVec2D(0, CurrentSchematic.Height), new VGVec2D(CurrentSchematic.BottomLeftX, CurrentSchematic.BottomLeftY)));
            }

            VectorGraphicsManager.Add(vgSchematicMap);
            VectorGraphicsManager.ResetZoom(false);

            RefreshLayers();
            InitializeElementLocationData();
        }

        /// <summary>
        /// Loads the objects associated with the elements and adds all elements to the vector graphics view.
        /// </summary>
        private void InitializeElementLocationData()
        {
            LoadDbObjects(GetAllElements(false).Select(e => e.ElementDetails).OfType<SchematicElementDetails>().SelectMany(e => e.ObjectInfos)
                .Select(v => v.AssociatedObjectTypedId));

            foreach (var elem in Elements.Values.OrderBy(e => e.ZIndex).ToList())
            {
                AddElement(elem);
            }
        }

        /// <summary>
        /// Converts a Collection of <see cref="GeoReferencedCoordinate" /> items to be used by Vector Graphics Component
        /// </summary>
        /// <param name="items">Element Collection items</param>
        /// <returns>List of geo-reference point set lists</returns>
        public static List<List<VGVec2D>> ToVectorGraphicsCoordinates(List<GeoReferencedCoordinate> items)
        {
            if (items == null)
                return null;

            var retList = new List<List<VGVec2D>>();
            foreach (GeoReferencedCoordinate coord in items)
            {
                var pointSet = new List<VGVec2D>();
                pointSet.Add(new VGVec2D(coord.VecPosition));
                pointSet.Add(new VGVec2D(coord.VecGeoPosition));
                retList.Add(pointSet);

            }

            return retList;
        }

        public override void RefreshLayers()
        {
            HandleNoNameLayers(Layers);
            VectorGraphicsManager.ClearLayer(CurrentSchematic.ID.ToString());

            var hiddenElementGuids = new HashSet<Guid>();
            // Go through all the layers and create a layer in the vector Graphics manager so they can 
            // be referenced with a layer format.
            foreach (var layer in Layers)
            {
                layer.VGDocument = this;

                // Make sure a layer that cannot have the guids in it (because the layer itself is not viewable) 
                // like smart layers are stored as hidden
                if (this is SchematicMapView)
                {
                    if (!layer.IsViewable)
                    {
                        // Keep track of guid of elements in layer so they can be removed from HiddenElementIds if the smart layer is set as visible on restart
                        foreach (var id in layer.StoredElementGuids.Where(c => !hiddenElementGuids.Contains(c)))
                        {
                            HiddenElementIds.Add(id);
                        }
                        layer.Visible = false;
                    }
                    else if (layer is SchematicLayerInfo)
                    {
                        foreach (var id in layer.StoredElementGuids)
                        {
                            HiddenElementIds.Remove(id);
                            hiddenElementGuids.Add(id);
                        }
                    }
                }

                AddLayer(layer);
            }
        }
        
        protected override void AddLayer(LayerInfo layerInfo)
        {
            layerInfo.PreviewVisibility = layerInfo.Visible;
            var layer = new IXLAVO.Integriti.VectorGraphics.Layer(layerInfo.ID);
            layer.LayerFormat.Name = layerInfo.Name;
            layer.LayerFormat.IsMenuViewable = this is SchematicMapView ? layerInfo.IsViewable : true;
            layer.LayerFormat.IsVisible = layerInfo.Visible;
            layer.LayerFormat.ElementIds = layerInfo.StoredElementGuids.ToList();

            VectorGraphicsManager.AddLayer(CurrentSchematic.ID.ToString(), layer);
        }

        public override void AddElement(Element element, Guid? elementGroupId = null)
        {
            if (VectorGraphicsManager == null || !CanSelectElement(element))
                return;

            switch (element.ElementType)
            {
                case ElementTypes.RectangleShapeElement:
                case ElementTypes.EllipseShapeElement:
                    UpdateVectorGraphicsShapeElementData((ShapeElement)element, elementGroupId);
                    break;
                case ElementTypes.LineShapeElement:
                case ElementTypes.MultiSegmentLineShapeElement:
                case ElementTypes.FreeFormShapeElement:
                    UpdateVectorGraphicsPathElementData((ShapeElement)element, elementGroupId);
                    break;
                case ElementTypes.BitmapElement:
                case ElementTypes.IconElement:
                    UpdateVectorGraphicsBitmapElementData((BitmapElement)element, elementGroupId);
                    break;
                case ElementTypes.LabelElement:
                    UpdateVectorGraphicsLabelElementData((LabelElement)element, elementGroupId);
                    break;
                case ElementTypes.GroupElement:
                    var flatElements = ((GroupElement)element).GetFlattenedElements(false);
                    var vgGroupElement = new VGGroupElement(element.ID);
                    vgGroupElement.ElementFormat.IsEditHidden = element.IsEditHidden;
                    vgGroupElement.ElementFormat.IsEditLocked = element.IsEditLocked;
                    VectorGraphicsManager.Add(CurrentSchematic.ID, vgGroupElement);

                    foreach (var childElement in flatElements)
                    {
                        AddElement(childElement, element.ID);
                    }

                    break;
                default:
                    Console.WriteLine("Not processed: " + element.ElementTypeDescription);
                    break;
            }
        }

        #region RPC Handlers for ShapeFormat, ImageFormat and LabelFormat

        private ShapeFormat CreateShapeFormat(PresenterRule presenterRule)
        {
            if (presenterRule.ShapeFormatData == null)
                return null;

            var rspRuleShapeFormat = new ShapeFormat();
            var geoShapeElement = presenterRule.ShapeFormatData;

            // set shapeformat options
            rspRuleShapeFormat.IsStrokeEnabled = geoShapeElement.DrawOutline;
            rspRuleShapeFormat.StrokeWidth = geoShapeElement.OutlineThickness;
            rspRuleShapeFormat.Opacity = geoShapeElement.Opacity / 255f;

            if (geoShapeElement.OutlineColor != null && !geoShapeElement.OutlineColor.Value.IsEmpty)
            {
                rspRuleShapeFormat.HTMLStrokeColor = ConvertColor.ToRGBA(geoShapeElement.OutlineColor.Value);
            }

            if (geoShapeElement.InteriorColor != null && !geoShapeElement.InteriorColor.Value.IsEmpty)
            {
                rspRuleShapeFormat.HTMLFillColor = ConvertColor.ToRGBA(geoShapeElement.InteriorColor.Value);
            }

            // set animationformat options
            if (geoShapeElement.AnimationMode == AnimationModes.Disabled)
                return rspRuleShapeFormat;

            rspRuleShapeFormat.AnimationFormatData = new AnimationFormat();
            rspRuleShapeFormat.AnimationFormatData.AnimationMode =
                Enum.GetName(typeof(AnimationModes), geoShapeElement.AnimationMode).ToString();
            rspRuleShapeFormat.AnimationFormatData.AnimationTransitionMode =
                Enum.GetName(typeof(AnimationTransitionModes), geoShapeElement.AnimationTransitionMode).ToString();

            foreach (ShapeAnimationFrame frame in geoShapeElement.AnimationFrames)
            {
                var animationFrame = new AnimationFrame();
                animationFrame.Duration = frame.Duration;
                animationFrame.Opacity = frame.Opacity / 255f;
                animationFrame.StrokeWidth = frame.StrokeWidth;

                if (frame.FillColor != null && !frame.FillColor.Value.IsEmpty)
                {
                    animationFrame.FillColor = ConvertColor.ToRGBA(frame.FillColor.Value);
                }

                if (frame.StrokeColor != null && !frame.StrokeColor.Value.IsEmpty)
                {
                    animationFrame.StrokeColor = ConvertColor.ToRGBA(frame.StrokeColor.Value);
                }

                rspRuleShapeFormat.AnimationFormatData.AnimationFrameList.Add(animationFrame);
            }
            
            return rspRuleShapeFormat;
        }

        private ImageFormat CreateImageFormat(PresenterRule presenterRule)
        {
            if (presenterRule.ImageFormatData == null)
                return null;

            // set imageformat options
            var rspRuleImageFormat = new ImageFormat();
            var geoHmiOverlayElement = presenterRule.ImageFormatData;

            rspRuleImageFormat.IsOverlayEnabled = geoHmiOverlayElement.Overlay;
            rspRuleImageFormat.ImageOpacity = geoHmiOverlayElement.ImageOpacity / 255f;

            if (!string.IsNullOrEmpty(geoHmiOverlayElement.SvgXML))
            {
                rspRuleImageFormat.ImageData = new ImageData(ImageData.ImageTypes.SVG, geoHmiOverlayElement.SvgXML);
            }
            else if (geoHmiOverlayElement.DisplayImage != null)
            {
                rspRuleImageFormat.ImageData = new ImageData(ImageData.ImageTypes.BITMAP, Convert.ToBase64String(geoHmiOverlayElement.DisplayImageSerialized));
            }


            // set animationformat options
            if (geoHmiOverlayElement.AnimationMode == AnimationModes.Disabled)
                return rspRuleImageFormat;

            rspRuleImageFormat.AnimationFormatData = new AnimationFormat();
            rspRuleImageFormat.AnimationFormatData.AnimationMode =
                Enum.GetName(typeof(AnimationModes), geoHmiOverlayElement.AnimationMode).ToString();
            rspRuleImageFormat.AnimationFormatData.AnimationTransitionMode =
                Enum.GetName(typeof(AnimationTransitionModes), geoHmiOverlayElement.AnimationTransitionMode).ToString();
            rspRuleImageFormat.AnimationFormatData.Shape =
                Enum.GetName(typeof(BackgroundAnimationShapes), geoHmiOverlayElement.BackgroundAnimationShape).ToString();

            foreach (ImageAnimationFrame frame in presenterRule.ImageFormatData.AnimationFrames)
            {
                var animationFrame = new AnimationFrame();
                if (frame.BackgroundShapeFillColor != null && !frame.BackgroundShapeFillColor.Value.IsEmpty)
                {
                    animationFrame.FillColor = ConvertColor.ToRGBA(frame.BackgroundShapeFillColor.Value);
                }

                animationFrame.Opacity = frame.BackgroundShapeOpacity / 255f;
                animationFrame.Duration = frame.Duration;
                animationFrame.Size = new VGVec2D(frame.BackgroundShapeSize / 100f, frame.BackgroundShapeSize / 100f);

                rspRuleImageFormat.AnimationFormatData.AnimationFrameList.Add(animationFrame);
            }

            return rspRuleImageFormat;
        }

        private LabelFormat CreateLabelFormat(PresenterRule presenterRule)
        {
            if (presenterRule.LabelFormatData == null)
                return null;

            // set labelformat options
            var rspRuleLabelFormat = new LabelFormat();
            var geoLabelElement = presenterRule.LabelFormatData;

            rspRuleLabelFormat.TextOpacity = geoLabelElement.TextOpacity / 255f;
            rspRuleLabelFormat.StatusPositionType = (int?)geoLabelElement.TagPositionType;

            if (geoLabelElement.TextColour != null && !geoLabelElement.TextColour.Value.IsEmpty)
            {
                rspRuleLabelFormat.HTMLTextColor = ConvertColor.ToRGBA(geoLabelElement.TextColour.Value);
            }

            // set animationformat options
            if (geoLabelElement.AnimationMode == AnimationModes.Disabled)
                return rspRuleLabelFormat;

            rspRuleLabelFormat.AnimationFormatData = new AnimationFormat();
            rspRuleLabelFormat.AnimationFormatData.AnimationMode =
                Enum.GetName(typeof(AnimationModes), geoLabelElement.AnimationMode).ToString();
            rspRuleLabelFormat.AnimationFormatData.AnimationTransitionMode =
                Enum.GetName(typeof(AnimationTransitionModes), geoLabelElement.AnimationTransitionMode).ToString();


            foreach (LabelAnimationFrame frame in geoLabelElement.AnimationFrames)
            {
                var animationFrame = new AnimationFrame();
                animationFrame.Duration = frame.Duration;
                animationFrame.TextOpacity = frame.TextOpacity / 255f;
                animationFrame.Size = new VGVec2D(frame.Size / 100f, frame.Size / 100f);

                if (frame.TextColor != null && !frame.TextColor.Value.IsEmpty)
                {
                    animationFrame.TextColor = ConvertColor.ToRGBA(frame.TextColor.Value);
                }

                rspRuleLabelFormat.AnimationFormatData.AnimationFrameList.Add(animationFrame);
            }

            return rspRuleLabelFormat;
        }
        #endregion


        #region Helpers

        private void UpdateVectorGraphicsShapeElementData(ShapeElement element, Guid? elementGroupId)
        {
            if (element == null || VectorGraphicsManager == null) return;

            VGShapeElement vgElement = null;

            if (element.ElementType == ElementTypes.EllipseShapeElement)
                vgElement = new VGEllipseElement(element.ID);
            else
                vgElement = new VGRectangleElement(element.ID);

            if (elementGroupId.HasValue && elementGroupId != Guid.Empty)
                vgElement.ElementFormat.GroupId = elementGroupId.ToString();

            UpdateVectorGraphicsElementFormat(vgElement.ElementFormat, element);
            ApplyElementFormat(vgElement.ElementFormat, element);
            vgElement.ElementFormat.ShapeFormat = CreateShapeFormat(element);

            VectorGraphicsManager.Add(CurrentSchematic.ID, vgElement);
        }

        private void UpdateVectorGraphicsPathElementData(ShapeElement element, Guid? elementGroupId)
        {
            if (element == null || VectorGraphicsManager == null) return;

            var vgElement = new VGPathElement(element.ID);

            if (elementGroupId.HasValue && elementGroupId != Guid.Empty)
                vgElement.ElementFormat.GroupId = elementGroupId.ToString();

            vgElement.ElementFormat.PathPoints = element.Points.Select(c => new float[] { c.X, c.Y }).ToList();
            vgElement.ElementFormat.IsClosedPath = element.ElementType == ElementTypes.FreeFormShapeElement;
            vgElement.ElementFormat.IsOfTypeLine = element.ElementType == ElementTypes.LineShapeElement;
            UpdateVectorGraphicsElementFormat(vgElement.ElementFormat, element);
            ApplyElementFormat(vgElement.ElementFormat, element);
            vgElement.ElementFormat.ShapeFormat = CreateShapeFormat(element);
            VectorGraphicsManager.Add(CurrentSchematic.ID, vgElement);
        }

        private void UpdateVectorGraphicsBitmapElementData(BitmapElement element, Guid? elementGroupId)
        {
            if (element == null || VectorGraphicsManager == null) return;

            var vgElement = new VGImageElement(element.ID);

            if (elementGroupId.HasValue && elementGroupId != Guid.Empty)
                vgElement.ElementFormat.GroupId = elementGroupId.ToString();

            UpdateVectorGraphicsElementFormat(vgElement.ElementFormat, element);
            SetBitmapFormat(vgElement.ElementFormat, element);
            ApplyElementFormat(vgElement.ElementFormat, element);
            vgElement.ElementFormat.ImageFormat = CreateImageFormat(element, true);

            VectorGraphicsManager.Add(CurrentSchematic.ID, vgElement);
        }

        private void UpdateVectorGraphicsLabelElementData(LabelElement element, Guid? elementGroupId)
        {
            if (element == null || VectorGraphicsManager == null) return;

            var vgElement = new VGLabelElement(element.ID);

            if (elementGroupId.HasValue && elementGroupId != Guid.Empty)
                vgElement.ElementFormat.GroupId = elementGroupId.ToString();

            UpdateVectorGraphicsElementFormat(vgElement.ElementFormat, element);
            SetLabelFormat(vgElement.ElementFormat, element);
            ApplyElementFormat(vgElement.ElementFormat, element);
            vgElement.ElementFormat.LabelFormat = CreateLabelFormat(element);

            VectorGraphicsManager.Add(CurrentSchematic.ID, vgElement);
        }

        /// <summary>
        /// Updates the vector graphics element format.
        /// </summary>
        /// <param name="elementFormat">The element format.</param>
        /// <param name="element">The element.</param>
        private void UpdateVectorGraphicsElementFormat(ElementFormat elementFormat, Element element)
        {
            if (!(element.ElementDetails is SchematicElementDetails details))
                return;

            if (details.ElementPresenterId != null && GetDbObject(new TypedIdentifier(typeof(SchematicBaseElementPresenter), details.ElementPresenterId)) is SchematicBaseElementPresenter)
                elementFormat.ElementPresenterId = details.ElementPresenterId.ToString();

            elementFormat.FovProviderName = details.GetFovProviderName();
        }

        protected ShapeFormat CreateShapeFormat(ShapeElement shapeElement)
        {
            // set shapeformat options

            return new ShapeFormat
            {
                // Make sure Opacity is on the zero-one scale
                Opacity = shapeElement.Opacity / 255f,
                HTMLFillColor = ConvertColor.ToRGBA(shapeElement.InteriorColor),
                FillColor = shapeElement.InteriorColor,
                IsStrokeEnabled = shapeElement.DrawOutline,
                HTMLStrokeColor = ConvertColor.ToRGBA(shapeElement.OutlineColor),
                StrokeColor = shapeElement.OutlineColor,
                StrokeWidth = shapeElement.OutlineThickness,
            };
        }

        public ImageFormat CreateImageFormat(BitmapElement element, bool imageData = true)
        {
            var imageFormat = new ImageFormat
            {
                ImageOpacity = element.Opacity / 255f,
            };

            if (element is IconElement || !imageData)
                return imageFormat;

            if (!string.IsNullOrEmpty(element.SvgXML))
            {
                imageFormat.ImageData = new ImageData(ImageData.ImageTypes.SVG, element.SvgXML);

                // if svg being used - bitmap is not required so that we don't end up sending too much data
                if (element.Bitmap != null)
                {
                    element.Bitmap.Dispose();
                    element.Bitmap = null;
                }
            }
            else if (element.Bitmap != null)
                imageFormat.ImageData = new ImageData(ImageData.ImageTypes.BITMAP, Convert.ToBase64String(element.BitmapSerialized));

            return imageFormat;
        }

        protected LabelFormat CreateLabelFormat(LabelElement labelElement)
        {
            // set labelformat options
            return new LabelFormat
            {
                HTMLTextColor = ConvertColor.ToRGBA(labelElement.TextColor),
                TextColor = labelElement.TextColor,

                // Make sure Opacity is on the zero-one scale
                TextOpacity = labelElement.Opacity / 255f,
            };
        }

        #endregion

        public override void UpdateElementDetailsFromFormat(Element element, ElementFormat elementFormat)
        {
            if (element.ElementDetails is SchematicElementDetails dbObjectElementDetails && elementFormat is LinkedItemFormat)
            {
                dbObjectElementDetails.UpdateDetailsFromElementFormat(elementFormat as LinkedItemFormat);
            }

            base.UpdateElementDetailsFromFormat(element, elementFormat);

        }
        #endregion

        public void UpdateEntityPositions()
        {
            _invalidElementLocationsWarned = false;
            CalculateElementCoordinateDataFromLocation(Elements.Values.ToList(), CurrentSchematic);
            if (_invalidElementLocationsWarned)
            {
                Log.Write(LogLevel.INFO, "Unable to update positions for Entity/ies without state. Reconnect to the appropriate Controller and try again.");
            }
        }

        private void CalculateElementCoordinateDataFromLocation(IEnumerable<Element> elements, SchematicMap map)
        {
            try
            {
                var eds = FlattenElements(elements, false).Where(IsGeoPositionedElement);

                // The cache is used so that GPSCoordinates are reverse engineered to the position in the Map view. However because some elements
                // like a bitmap and an Entity icon share the same ID, there will be cyclical reverse engineering going on which will result in the element
                // flying off the map..
                var locationCache = new HashSet<object>();

                double minZ = map.MinZ;
                double maxZ = map.MaxZ;
                double avgZ = maxZ > minZ ? (minZ + maxZ) / 2 : minZ;
                var locationConverter = new LocationConverter(map);

                foreach (var item in eds)
                {
                    foreach (var element in ((SchematicElementDetails)item.ElementDetails).ObjectInfos.Where(c => c?.AssociatedObjectTypedId != null && !locationCache.Contains(c.AssociatedObjectTypedId.ID)))
                    {
                        if (element.AssociatedObject != null && !element.AssociatedObject.IsNew())
                        {
                            UpdateLocationProviderPosition(element, item, minZ, maxZ, avgZ);
                            UpdateLocationBoundsPosition(element.AssociatedObject as ILocationBoundsProvider, item, locationConverter);
                            UpdateFieldOfViewPosition(element.AssociatedObject as IFieldOfViewProvider, item, locationConverter, avgZ);
                            locationCache.Add(element.AssociatedObjectTypedId.ID);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.INFO, e, "Error occured while trying to update Dbobject locations for elements.");
            }
        }

        /// <summary>
        /// Determines whether the element has a GPS position and at least one associated object.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns><see langword="true"/> if the element is geo positioned; otherwise, <see langword="false"/>.</returns>
        private static bool IsGeoPositionedElement(Element element)
        {
            return element.VecGPSPosition != null
                && element.ElementDetails is SchematicElementDetails details
                && details.ObjectInfos.Any(ca => ca?.AssociatedObjectTypedId != null);
        }

        private void UpdateLocationProviderPosition(SchematicObjectInfo element, Element ed, double minZ, double maxZ, double avgZ)
        {
            ILocationProvider loc = GetLocationProvider(element);

            if (loc != null)
            {
                if (loc.XPosition != ed.VecGPSPosition.X || loc.YPosition != ed.VecGPSPosition.Y ||
                    loc.ZPosition > maxZ || loc.ZPosition < minZ)
                {
                    loc.XPosition = ed.VecGPSPosition.X;
                    loc.YPosition = ed.VecGPSPosition.Y;
                    loc.ZPosition = avgZ;

                    ClientContext.ClientSession.DataServices.SaveEntity(loc);
                }
            }
        }

        /// <summary>
        /// Writes the bounds of the element to the associated object.
        /// </summary>
        /// <param name="loc">The associated object.</param>
        /// <param name="ed">The element.</param>
        /// <param name="locationConverter">The converter from map positions to locations.</param>
        private void UpdateLocationBoundsPosition(ILocationBoundsProvider loc, Element ed, LocationConverter locationConverter)
        {
            if (!(loc is DBObject))
                return;

            var coords = GetVQMMapCoordinatesFromElementLocation(ed, locationConverter);
            if (!coords.Any())
                return;

            loc.Bounds = coords;
            ClientContext.ClientSession.DataServices.SaveEntity(loc);
        }

        private void UpdateFieldOfViewPosition(IFieldOfViewProvider loc, Element ed, LocationConverter locationConverter, double avgZ)
        {
            if (!(loc is DBObject))
                return;

            if (!ed.FovElements.Any())
                return;

            List<FieldOfViewBounds> fovCoords = new List<FieldOfViewBounds>();

            foreach (Element fovElement in ed.FovElements)
            {
                FieldOfViewBounds fouBounds = new FieldOfViewBounds();
                fouBounds.Bounds = GetVQMMapCoordinatesFromElementLocation(fovElement, locationConverter);

                ILocationContainer container = App.Mqtt.GeoHelpers.ComputeBounds(fouBounds.Bounds);

                if (container != null)
                {
                    var coords = App.Mqtt.GeoHelpers.CenterPoint(container);
                    fouBounds.XPosition = coords.X;
                    fouBounds.YPosition = coords.Y;
                }
                fouBounds.ZPosition = avgZ;
                fouBounds.PtzId = ((IFovElement)fovElement).PresetId;
                fovCoords.Add(fouBounds);
            }

            if (!fovCoords.Any())
                return;

            loc.FieldsOfView = fovCoords;
            ClientContext.ClientSession.DataServices.SaveEntity(loc);
        }
        
        private ILocationProvider GetLocationProvider(SchematicObjectInfo element)
        {
            if (typeof(ILocationProvider).IsAssignableFrom(element.AssociatedObjectTypedId.Type))
            {
                return element.AssociatedObject as ILocationProvider;
            }
            else if(typeof(ILocationProvider).IsAssignableFrom(EntityManager.ConvertToEntityStateType(element.AssociatedObjectTypedId.Type)))
            {
                return GetEntityState(element.AssociatedObjectTypedId);
            }
            else if (typeof(IntegratedDevice).IsAssignableFrom(element.AssociatedObjectTypedId.Type))
            {
                return GetIntegratedDeviceStatus(element.AssociatedObjectTypedId);
            }

            return null;
        }

        private EntityState GetEntityState(TypedIdentifier assocTypeId)
        {
            Entity entity = GetDbObject(assocTypeId) as Entity;

            if (entity == null)
            {
                return null;
            }

            if (entity.State == null)
            {
                if (!assocTypeId.Type.Equals(typeof(Location)) && !assocTypeId.Type.Equals(typeof(User)))
                {
                    // Elements are Not Synced.
                    _invalidElementLocationsWarned = true;
                    return null;
                }

                // Locations and users get a new state when none is present
                entity.State = Activator.CreateInstance(EntityManager.ConvertToEntityStateType(assocTypeId.Type)) as EntityState;
                entity.State.ID = (long)assocTypeId.ID;
            }

            return entity.State;
        }

        private IntegratedDeviceState GetIntegratedDeviceStatus(TypedIdentifier assocTypeId)
        {
            IntegratedDevice id = GetDbObject(assocTypeId) as IntegratedDevice;

            if (id == null)
                return null;

            if (id?.Status != null)
                return id.Status;

            id.Status = new IntegratedDeviceState(id);

            return id.Status;
        }

        public void UpdateIntegratedDeviceAssociations(bool editAssociations)
        {
            List<PtzAssociationBuilder.DeviceAssociationSet> associations = PtzAssociationBuilder.BuildAssociations(FlattenElements(Elements.Values.ToList(), false)
                .Where(IsGeoPositionedElement)
                .SelectMany(e => ((SchematicElementDetails)e.ElementDetails).ObjectInfos)
                .Select(c => c.AssociatedObject)
                .ToList());

            if (editAssociations)
            {
                associations = IntegratedDeviceAssociationsForm.EditAssociations(associations);
            }

            if (associations == null)
                return;

            PtzAssociationBuilder.ApplyAssociations(associations);
        }

        public override void RunAutomaticUpdates()
        {
            base.RunAutomaticUpdates();
            try
            {
                // Update LocationProvider Positions
                if (CurrentSchematic.AutoUpdateEntityPositions)
                {
                    UpdateEntityPositions();
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.INFO, e, "Error occured while trying to update Entity Positions.");
            }

            try
            {
                // Update Integrated device associations
                if (CurrentSchematic.AutoUpdateIntegratedDeviceAssociations)
                {
                    UpdateIntegratedDeviceAssociations(false);
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.INFO, e, "Error occured while trying to update Integrated Device Associations.");
            }
        }

        public override void ApplyLayerFormat(LayerInfo layerInfo, LayerFormat layerFormat)
        {
            if (layerFormat is LayerLinkEdit && (layerFormat as LayerLinkEdit).AssociatedLayerItem != null)
            {
                if (layerInfo is SchematicLayerInfo)
                    ((SchematicLayerInfo)layerInfo).AssociatedLayerTypedId = (layerFormat as LayerLinkEdit).AssociatedLayerItem.AssociatedLayerTypedId;
            }

            base.ApplyLayerFormat(layerInfo, layerFormat);
        }

        private bool CurrentMapPresenterPredicate(SchematicBaseElementPresenter presenter)
        {
            return (presenter.ID == ((SchematicBaseElementPresenter)CurrentSchematic.ElementPresenter).ID);
        }

        #region BaseElementPresenter caching

        internal void LoadElementPresenters()
        {
            if (CurrentSchematic == null)
            {
                return;
            }

            var presenterIds = GetAllElements(false)
                .Select(e => e.ElementDetails)
                .OfType<SchematicElementDetails>()
                .Where(d => d.ElementPresenterId != null)
                .Select(d => d.ElementPresenterId)
                .Distinct();

            List<SchematicBaseElementPresenter> presenters = ClientContext.ClientSession.DataServices.CreateQuery<SchematicBaseElementPresenter>().Where(Filter.AnyOf("ID", presenterIds)).List();

            if (CurrentSchematic.ElementPresenter != null && !presenters.Any(CurrentMapPresenterPredicate))
            {
                presenters.Add((SchematicBaseElementPresenter)CurrentSchematic.ElementPresenter);
            }

            SavePresenters(presenters);
        }

        internal DBObject GetDbObject(TypedIdentifier typedId)
		{
            if (typedId == null || typedId.Type == null)
                return null;

            DBObject ret = null;

            if (ConcurrentDbObjectCache.TryGetValue(typedId, out ret))
                return ret;

            if (typedId.Type == typeof(SchematicBaseElementPresenter))
            {
                ret = ClientContext.ClientSession.DataServices.GetObject(typedId.Type, typedId.ID) as DBObject;

                // Attempt to fix up uses of basic presenters
                if (ret != null)
                {
                    CachePresenter((SchematicBaseElementPresenter)ret);
                }
            }
            else
            {
                GetObjectResult result = ClientContext.ClientSession.DataServices.FetchObjectResult(typedId.Type, typedId.ID);
                if ((this is SchematicElementMapper))
                {
                    ret = (DBObject)result.Object;
                }
                else
                {
                    ret = result.Result == GetObjectResult.ResultTypes.Success ? (DBObject)result.Object : null;
                }
            }

            ConcurrentDbObjectCache.TryAdd(typedId, ret);

            return ret;
        }

        internal void CacheDbObject(DBObject dbObject, TypedIdentifier typedId)
        {
            if (typedId == null || typedId.Type == null)
                return;

            ConcurrentDbObjectCache.TryAdd(typedId, dbObject);
        }

        internal IEnumerable<DBObject> LoadDbObjects(IEnumerable<TypedIdentifier> typedIds)
		{
            List<DBObject> ret = new List<DBObject>();
            if (typedIds == null || !typedIds.Any())
                return ret;

            // Collect the typed identifiers that are not cached yet
            List<TypedIdentifier> dbObjectsToFind = new List<TypedIdentifier>();
            foreach (var typedId in typedIds)
            {
                if (typedId == null)
                    continue;

                DBObject cachedObj = null;
                if (ConcurrentDbObjectCache.TryGetValue(typedId, out cachedObj))
                {
                    ret.Add(cachedObj);
                }
                else
                {
                    dbObjectsToFind.Add(typedId);
                }
            }

            // Fetch the missing objects of each type in one query
            foreach (var group in dbObjectsToFind.GroupBy(c => c.Type))
            {
                List<DBObject> dbObjects = ClientContext.ClientSession.DataServices.CreateQuery(group.Key).Where(Filter.AnyOf("ID", group.Select(c => c.ID).Distinct())).List().OfType<DBObject>().ToList();
                foreach (var dbObj in dbObjects)
                {
                    ConcurrentDbObjectCache.TryAdd(new TypedIdentifier(dbObj), dbObj);
                    ret.Add(dbObj);
                }
            }

            return ret;
        }

        private void CachePresenter(SchematicBaseElementPresenter elementPresenter)
        {
            if (elementPresenter == null)
            {
                return;
            }

            // Presenters saved in an older format are upgraded and stored
            if (ActionHelpers.UpgradeSchematicVersion(elementPresenter))
            {
                ClientContext.ClientSession.Services.SchematicServices.UpdatePresenterFormat(elementPresenter.GetChanges());
                elementPresenter.AcceptChanges();
            }
        }

        #endregion

        public void SavePresenters(List<SchematicBaseElementPresenter> list)
        {
            CacheDbObjects((from x in list select (DBObject)x).ToDictionary(x => new TypedIdentifier(typeof(SchematicBaseElementPresenter), x.GetIdentity())));
            foreach (var ep in list)
            {
                CachePresenter(ep);
                GetPresenterRules(ep.ID);
            }
        }


        internal void CacheDbObjects(Dictionary<TypedIdentifier, DBObject> updates)
        {
            foreach (var v in updates)
            {
                global::Singletons.RemotePersistenceContext.ResolveReferences(new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext), v.Value, false);
                ConcurrentDbObjectCache.TryAdd(v.Key, v.Value);
            }
        }

        internal List<object> ApplyEntityStateChanges(List<SchematicsEntityStateChange> schematicsEntityStateChanges)
        {
            var stateChange = new List<object>();
            foreach (var stateObj in schematicsEntityStateChanges)
            {
                stateChange.Add(stateObj.ID);

                SchematicStateModel model = StateCache.GetOrAdd(stateObj.ID, m => new SchematicStateModel());
                model.ApplyChanges(stateObj);
                model.AttachPersistenceContexts(ThisPersistenceContext);

                if (ElementDetailsByObjectId.ContainsKey(stateObj.ID))
                {
                    foreach (SchematicElementDetails details in ElementDetailsByObjectId[stateObj.ID])
                    {
                        // A state without an object gets the object of the matching object info
                        if (StateCache[stateObj.ID].Object == null)
                        {
                            var oi = details.ObjectInfos.FirstOrDefault(c => c.AssociatedObjectTypedId.ID.Equals(stateObj.ID));

                            if (oi == null)
                                continue;

                            StateCache[stateObj.ID].ObjectType = oi.AssociatedObjectTypedId.Type;
                            StateCache[stateObj.ID].Object = oi.AssociatedObject;
                        }

                        details.RequestUpdate();
                    }
                }
            }

            return stateChange;
        }

        internal List<object> ApplyGeoLocationSummaries(List<IXLAVO.Integriti.SharedTypes.RPCInterfaces.GeoLocationSummary> locationSummaries)
        {
            // Creates or removes elements for locations that become available or unavailable and applies the location states.
            var returnList = new List<object>();

            if (locationSummaries == null)
                return returnList;

            foreach (GeoLocationSummary locationSummary in locationSummaries)
            {
                if (locationSummary.LocationStatus == GeoLocationSummary.GeoLocationStatus.InMapArea)
                {
                    if (!LocationGeometries.ContainsKey(locationSummary.ID))
                    {
                        // Elements are tracked by the location ID rather than by comparing positions, because positions reverse engineered
                        // from lat and lng may differ slightly from the existing pixel position.

                        var dbObject = new TypedIdentifier(locationSummary.TypeName, locationSummary.ID);

                        // Create Element from the given Identifier
                        var id = CreateGeoElement(locationSummary.Subject);
                        if (id == Guid.Empty)
                            continue;
                        LocationGeometries.Add(locationSummary.ID, id);
                        ElementAdded?.Invoke(this, id);
                    }
                }
                else if (locationSummary.LocationStatus == GeoLocationSummary.GeoLocationStatus.RemoveFromMap)
                {
                    LocationGeometries.TryGetValue(locationSummary.ID, out Guid id);

                    if (id == Guid.Empty || !Elements.TryGetValue(id, out Element element))
                        continue;

                    LocationGeometries.Remove(locationSummary.ID);

                    // Remove from underlying detail dictionary
                    UnregisterObjectInfos(element.ElementDetails as SchematicElementDetails);
                    StateCache.TryRemove(locationSummary.ID, out _);

                    if (RemoveElementFromMap(element))
                    {
                        VectorGraphicsManager.RemoveElement(CurrentSchematic.ID, id);
                        ElementRemoved?.Invoke(this, id);
                    }

                    continue;
                }

                returnList.Add(locationSummary.ID);

                var res = StateCache.GetOrAdd(locationSummary.ID, m => new SchematicStateModel());
                res.ApplyChanges(locationSummary);
                res.AttachPersistenceContexts(ThisPersistenceContext);

                if (ElementDetailsByObjectId.ContainsKey(locationSummary.ID))
                {
                    foreach (SchematicElementDetails details in ElementDetailsByObjectId[locationSummary.ID])
                    {
                        details.RequestUpdate();
                    }
                }
            }

            return returnList;
        }

        internal Guid CreateGeoElement(DBObject dbObject)
        {
            if (CurrentSchematic.ElementPresenter is null)
                return Guid.Empty;

            var ie = new IconElement(); // We are creating an icon element on the map for each location summary

            double iconSize = Math.Max(CurrentSchematic.Width, CurrentSchematic.Height);
            iconSize = (iconSize / 100) * CurrentSchematic.AlertSize;
            Vec2DHelpers.Set(ie.VecSize, iconSize, iconSize);
            ie.DynamicSize = DynamicSizes.MaintainHeight;

            if (!(CreateElementDetails(ie) is SchematicElementDetails details))
                return Guid.Empty;

            details.ElementPresenter = CurrentSchematic.ElementPresenter;
            details.AssociatedObject = dbObject;

            RegisterObjectInfos(details);
            ie.ElementDetails = details;

            AddElement(ie);

            if (dbObject is ILocationProvider loc && App.Mqtt.GeoHelpers.IsZero(loc))
            {
                VectorGraphicsManager.UpdateElementProperties(CurrentSchematic.ID, ie.ID, new ElementFormat() { Location = new VGVec2D(loc.XPosition, loc.YPosition) });
            }

            if (!AddElementToMap(ie))
            {
                VectorGraphicsManager.RemoveElement(CurrentSchematic.ID, ie.ID);
                return Guid.Empty;
            }

            return ie.ID;
        }

        /// <summary>
        /// Registers the specified element details against the IDs of their associated objects,
        /// so that state updates can find the details of an object.
        /// </summary>
        /// <param name="details">The element containing the <see cref="SchematicObjectInfo" />.</param>
        internal void RegisterObjectInfos(SchematicElementDetails details)
        {
            // Create details for each entity
            foreach (var objInfo in details.ObjectInfos)
            {
                if (objInfo == null)
                    continue;

                if (objInfo.AssociatedObjectTypedId is null)
                    continue;

                var eid = objInfo.AssociatedObjectTypedId.ID;

                if (!ElementDetailsByObjectId.ContainsKey(eid))
                {
                    ElementDetailsByObjectId[eid] = new List<SchematicElementDetails>();
                }

                ElementDetailsByObjectId[eid].Add(details);
            }
        }

        /// <summary>
        /// Occurs when an element is added to the map, performs additional association if required.
        /// </summary>
        /// <param name="element">The element being added to the map </param>
        public virtual void OnElementAdded(Element element)
        {
        }

        /// <summary>
        /// Removes the association of the specified element details with the IDs of their associated objects.
        /// </summary>
        /// <param name="details">The element containing the <see cref="SchematicObjectInfo" />.</param>
        internal void UnregisterObjectInfos(SchematicElementDetails details)
        {
            foreach (var objInfo in details.ObjectInfos)
            {
                if (objInfo == null)
                    continue;

                if (objInfo.AssociatedObjectTypedId is null)
                    continue;

                var eid = objInfo.AssociatedObjectTypedId.ID;

                if (ElementDetailsByObjectId.TryGetValue(eid, out var detailsList))
                {
                    detailsList.Remove(details);
                    if (detailsList.Count == 0)
                        ElementDetailsByObjectId.Remove(eid);
                }
            }
        }

        public override ElementDetails CreateElementDetails(Element element)
        {
            return SchematicElementDetails.Create(element, this);
        }

        internal List<PresenterRule> GetPresenterRules(object key)
        {
            // if there is no key return
            if (key == null)
                return null;

            List<PresenterRule> presenterRules = null;

            // Rules that were already loaded are returned from the cache
            if (ConcurrentElementPresenters.TryGetValue(key, out presenterRules))
            {
                return presenterRules;
            }

            // fetch presenter
            var presenter = GetDbObject(new TypedIdentifier(typeof(SchematicBaseElementPresenter), key)) as SchematicBaseElementPresenter;

            if (presenter != null)
            {
                // Multi item presenters register the states of their entity types
                if (presenter is SchematicMapMultiItemElementPresenter)
                {
                    var entityDescriptors = SerializeHelper.DeserializeItem<List<SchematicMapMultiItemEntity>>(((presenter as SchematicMapMultiItemElementPresenter).EntityTypes));
                    var entityTypeNames = new List<string>();
                    foreach (SchematicMapMultiItemEntity entityDescriptor in entityDescriptors)
                    {
                        entityTypeNames.Add(entityDescriptor.KeyName);
                    }
                    StateModelTypeRegistry.Instance.RegisterStates(entityTypeNames);
                }
                try
                {
                    if (string.IsNullOrWhiteSpace(presenter.PresenterRules))
                        return presenterRules;

                    presenterRules = SerializeHelper.DeserializeItem<List<PresenterRule>>(presenter.PresenterRules);

                    // Add Vector graphics presenter
                    var vgElementPresenter = new IXLAVO.Integriti.VectorGraphics.ElementPresenter(presenter.ID.ToString(), presenter.Name);

                    foreach (var presenterRule in presenterRules)
                    {
                        var rspRule = new IXLAVO.Integriti.VectorGraphics.PresenterRule();
                        rspRule.ShapeFormatData = CreateShapeFormat(presenterRule);
                        rspRule.ImageFormatData = CreateImageFormat(presenterRule);
                        rspRule.LabelFormatData = CreateLabelFormat(presenterRule);
                        vgElementPresenter.PresenterRuleList.Add(rspRule);
                    }

                    VGDocumentView.VectorGraphicsManager.Add(vgElementPresenter);
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.ERROR, e, "Unable to deserialize rules for Presenter name: {0} ID: {1}", presenter.Name, presenter.ID);
                }
            }

            ConcurrentElementPresenters.TryAdd(key, presenterRules);

            return presenterRules;
        }
    }
}
