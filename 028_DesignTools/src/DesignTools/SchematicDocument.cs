/*
 * Keeps the in-memory elements and layers of a SchematicMap, and keeps them in step with a
 * JavaScript vector-graphics view. Assigning Schematic discards the current state and rebuilds
 * elements and layers from the map's serialized XML. SerializeToMapData writes them back in
 * z-order, so a reload reproduces the stacking. Selection, zoom, layer and property requests go
 * out through the view's VectorGraphicsManager, keyed by the schematic ID. Format objects coming
 * back from the view are applied to elements, layers or the map, followed by the matching event.
 * AddElement, RemoveElement and SetElementZIndex keep top-level z indices as a gap-free run from 0
 * to Count-1.
 */
namespace DesignTools;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Logging;
using IXLAVO.Util;
using Newtonsoft.Json;
using Design = IXLAVO.Integriti.Design;

public class SchematicDocument : IDisposable
{
    /// <summary>
    /// Backing field for Schematic. Once the setter has run it is never null, because a null value
    /// is replaced with a new SchematicMap.
    /// </summary>
    private SchematicMap schematic;
    /// <summary>
    /// Most view-facing methods dereference this and its VectorGraphicsManager without a null
    /// check; only GraphicsManager tolerates a missing view.
    /// </summary>
    private VectorDocumentViewBase vgDocumentView;
    /// <summary>
    /// Created in the constructor and given a back-reference to this document.
    /// </summary>
    private ElementSelection selection;
    /// <summary>
    /// Set by Dispose after Dispose2 returns; nothing in this class reads it to skip work.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// Plain storage; nothing in this class reads or writes it apart from the property.
    /// </summary>
    private string statusText;

    //Elements contains every element in the map
    private ConcurrentDictionary<Guid, Design.Elements.Element> elements;
    /// <summary>
    /// Order is significant: UpdateLayer moves entries by list index. Stays null until Schematic is
    /// first assigned.
    /// </summary>
    private List<LayerInfo> layers;
    /// <summary>
    /// Filled once by RegisterKnownTypes during construction and passed to every serialize and
    /// deserialize call.
    /// </summary>
    private List<Type> knownTypes = new List<Type>();
    /// <summary>
    /// Element IDs that the default IsElementVisible treats as hidden; only top-level IDs are
    /// checked against it.
    /// </summary>
    private HashSet<Guid> hiddenElementIds = new HashSet<Guid>();

    /// <summary>
    /// RegisterKnownTypes is virtual and runs here, so an override executes before a derived
    /// class's constructor body. Elements and Layers stay null until the Schematic setter runs, so
    /// that must happen before any element or layer method.
    /// </summary>
    public SchematicDocument(VectorDocumentViewBase view)
    {
        this.VGDocumentView = view;
        this.RegisterKnownTypes(this.knownTypes);
        this.Selection = new ElementSelection();
        this.Selection.VGDocument = this;
    }

    /// <summary>
    /// Returns a fresh array on each call, so callers cannot change the registered list through it.
    /// </summary>
    public Type[] KnownTypes => this.knownTypes.ToArray();

    public VectorDocumentViewBase VGDocumentView
    {
        get => this.vgDocumentView;
        set => this.vgDocumentView = value;
    }

    public ElementSelection Selection
    {
        get => this.selection;
        protected set => this.selection = value;
    }

    public bool Disposed
    {
        get => this.disposed;
        protected set => this.disposed = value;
    }

    public string StatusText
    {
        get => this.statusText;
        set => this.statusText = value;
    }

    /// <summary>
    /// Returns null rather than throwing when there is no view. The setter is empty, so assignments
    /// are silently ignored.
    /// </summary>
    public VectorGraphicsManager GraphicsManager
    {
        get
        {
            if (this.VGDocumentView == null)
            {
                return null;
            }

            return this.VGDocumentView.VectorGraphicsManager;
        }

        private set
        {
        }
    }

    /// <summary>
    /// The order is changing hook, then assign, then changed hook. OnChanging therefore still sees
    /// the previous map, and OnChanged rebuilds Elements and Layers from the new one.
    /// </summary>
    [DefaultValue(null)]
    public SchematicMap Schematic
    {
        get => this.schematic;
        set
        {
            this.OnSchematicChanging();
            this.schematic = value ?? new SchematicMap();
            this.OnSchematicChanged();
        }
    }

    /// <summary>
    /// Builds a new list on each read. Only top-level entries of Elements are filtered, so members
    /// inside a group are neither returned nor tested.
    /// </summary>
    public List<Design.Elements.Element> VisibleElements
    {
        get
        {
            return this.Elements.Values.Where(e => this.IsElementVisible(e)).ToList();
        }
    }

    public HashSet<Guid> HiddenElementIds
    {
        get => this.hiddenElementIds;
        set => this.hiddenElementIds = value;
    }

    public ConcurrentDictionary<Guid, Design.Elements.Element> Elements
    {
        get => this.elements;
        set => this.elements = value;
    }

    /// <summary>
    /// Raised only through RaiseChanged; no method in this class calls that.
    /// </summary>
    public event EventHandler Changed;

    public virtual void OnInitialized()
    {
    }

    /// <summary>
    /// By default an element is visible unless its ID is in HiddenElementIds; overrides can add
    /// further rules on top of that.
    /// </summary>
    protected virtual bool IsElementVisible(Design.Elements.Element element)
    {
        return !this.HiddenElementIds.Contains(element.ID);
    }

    /// <summary>
    /// Takes a snapshot of the dictionary's values before flattening, so concurrent adds or removes
    /// during the walk do not affect the result.
    /// </summary>
    public List<Design.Elements.Element> GetAllElements(bool grabFoVs = false)
    {
        return FlattenElements(Elements.Values.ToList(), grabFoVs);
    }

    /// <summary>
    /// Preserves input order and replaces each group with the members returned by
    /// GetFlattenedElements. The group itself is kept only when grabFoVs is true. Example: with
    /// input [G(A,B), C], false gives [A,B,C] and true gives [G, members of G, C]. A null input
    /// gives an empty list.
    /// </summary>
    public List<Design.Elements.Element> FlattenElements(IEnumerable<Design.Elements.Element> elementsToFlatten, bool grabFoVs = false)
    {
        var result = new List<Design.Elements.Element>();

        if (elementsToFlatten == null)
        {
            return result;
        }

        foreach (var e in elementsToFlatten)
        {
            if (e.ElementType == Design.Elements.ElementTypes.GroupElement)
            {
                if (grabFoVs)
                {
                    result.Add(e);
                }

                result.AddRange(((Design.Elements.GroupElement)e).GetFlattenedElements(grabFoVs));
            }
            else
            {
                result.Add(e);
            }
        }

        return result;
    }

    public void RaiseChanged()
    {
        this.Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Moves one element in the stacking order and shifts the elements in between by one step,
    /// keeping indices gap-free. A target equal to the current index, or outside 0..Count-1, is
    /// ignored.
    /// </summary>
    public void SetElementZIndex(Design.Elements.Element elementToChange, int newValue)
    {
        var oldValue = elementToChange.ZIndex;
        if (oldValue == newValue || (newValue > (this.Elements.Count - 1)) || (newValue < 0))
        {
            return;
        }

        foreach (var element in this.Elements)
        {
            // Moving down, for example from 3 to 1: elements at 1 and 2 step up to 2 and 3. The
            // moving element sits at oldValue, outside the range oldValue-1 and below, so it is
            // not shifted.
            if (newValue < oldValue && element.Value.ZIndex >= newValue && element.Value.ZIndex <= oldValue - 1)
            {
                element.Value.ZIndex++;
            }

            if (newValue > oldValue && element.Value.ZIndex <= newValue && element.Value.ZIndex >= oldValue + 1)
            {
                element.Value.ZIndex--;
            }
        }

        elementToChange.ZIndex = newValue;
    }

    /// <summary>
    /// AddElement puts the element on top first, then it is moved to the requested index. An
    /// out-of-range index leaves it on top. A null element or a duplicate ID returns false without
    /// any z change.
    /// </summary>
    public bool AddElementAt(Design.Elements.Element element, int layer)
    {
        if (this.AddElement(element))
        {
            this.SetElementZIndex(element, layer);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false for null or for an ID already present; in that case the element is not
    /// modified at all.
    /// </summary>
    public bool AddElement(Design.Elements.Element element)
    {
        if (element == null)
        {
            return false;
        }

        if (this.Elements.TryAdd(element.ID, element))
        {
            // Count already includes the new element, so it lands on top. This overwrites any
            // ZIndex the element carried, for example from deserialization.
            element.ZIndex = this.Elements.Count - 1;
            // Lets the element's details, and those of every flattened group member, bind to this
            // document.
            element.ElementDetails?.UpdateElement(element, this);

            if (element is Design.Elements.GroupElement group)
            {
                foreach (Design.Elements.Element fov in group.GetFlattenedElements())
                {
                    fov.ElementDetails?.UpdateElement(fov, this);
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// The removed entry's stored ZIndex is used to close the gap: every element above it drops by
    /// one, so indices stay 0..Count-1.
    /// </summary>
    public bool RemoveElement(Design.Elements.Element element)
    {
        if (this.Elements.TryRemove(element.ID, out Design.Elements.Element item))
        {
            foreach (var e in this.Elements)
            {
                if (e.Value.ZIndex > item.ZIndex)
                {
                    e.Value.ZIndex--;
                }
            }

            return true;
        }

        return false;
    }

    #region Serialization

    /// <summary>
    /// Requires Schematic to have been assigned. Elements are written sorted by ZIndex because
    /// OnSchematicChanged re-adds them in list order, and AddElement gives each the next top index.
    /// </summary>
    public void SerializeToMapData()
    {
        List<Design.Elements.Element> orderedElements = this.Elements.Values.OrderBy(e => e.ZIndex).ToList();
        this.schematic.MapData.ElementsXML = SerializeHelper.SerializeItem<List<Design.Elements.Element>>(orderedElements, this.KnownTypes, false);
        this.schematic.MapData.LayersXML = SerializeHelper.SerializeItem<List<LayerInfo>>(this.Layers, this.KnownTypes, false);
        this.schematic.GeoReferencedCoordinates = this.schematic.GeoReferencedCoordinates;
    }

    /// <summary>
    /// Empty hook that runs before the schematic field is replaced.
    /// </summary>
    protected virtual void OnSchematicChanging()
    {
    }

    /// <summary>
    /// Replaces the dictionary rather than clearing it, so no element of the previous map survives.
    /// Elements are rebuilt before Layers is assigned, so LayersChanged handlers already see the
    /// new elements.
    /// </summary>
    protected virtual void OnSchematicChanged()
    {
        this.Elements = new ConcurrentDictionary<Guid, Design.Elements.Element>();
        // Null or missing XML, or a null deserialization result, yields an empty list instead of
        // an error.
        var elements = SerializeHelper.DeserializeItem<List<Design.Elements.Element>>(this.Schematic?.MapData?.ElementsXML, this.KnownTypes)
                       ?? new List<Design.Elements.Element>();
        foreach (var e in elements)
        {
            this.AddElement(e);
        }

        // Assigning through the property raises LayersChanged; missing layer XML gives an empty
        // list.
        this.Layers = SerializeHelper.DeserializeItem<List<LayerInfo>>(this.Schematic?.MapData?.LayersXML, this.KnownTypes)
                      ?? new List<LayerInfo>();
    }
    #endregion Serialization

    #region VGInterface

    /// <summary>
    /// Handles a drag started on an element via JavaScript.
    /// </summary>
    /// <param name="e">The <see cref="OnDoDragFromJsEventArgs"/> instance containing the event data.</param>
    public virtual void OnDoDragFromJs(OnDoDragFromJsEventArgs e)
    {
    }

    /// <summary>
    /// Handles the selection of elements made via JavaScript.
    /// </summary>
    /// <param name="updateArgsFromJs">The <see cref="ElementsSelectedFromJSArgs"/> instance containing the event data.</param>
    public void OnElementsSelectedFromJs(ElementsSelectedFromJSArgs updateArgsFromJs)
    {
        // The selection is replaced, not merged: it is cleared and rebuilt from the incoming list
        // between SuspendUpdates and ResumeUpdates.
        this.Selection.SuspendUpdates();
        this.Selection.Clear();

        // get a list of selected elements
        foreach (ElementsSelectedFromJSArgs.Selection selection in updateArgsFromJs.SelectionList)
        {
            // Only top-level elements are looked up, so IDs of group members or unknown IDs are
            // skipped silently.
            if (!this.Elements.TryGetValue(selection.ElementId, out Design.Elements.Element element))
            {
                continue;
            }

            ElementSelection.SelectionItem selectionType = new ElementSelection.SelectionItem() { Element = element };
            // FOV state is recorded only when a non-empty FOV ID matches one of this element's
            // FovElements; otherwise the plain element is selected.
            if (selection.FovSelection != null && selection.FovSelection.ElementId != Guid.Empty)
            {
                var fov = element.FovElements.FirstOrDefault(e => e.ID.Equals(selection.FovSelection.ElementId));
                if (fov != null)
                {
                    selectionType.SetState(fov, selection.FovSelection.IsHidden);
                }
            }

            this.Selection.AddItem(selectionType);
        }

        this.Selection.ResumeUpdates();
    }

    /// <summary>
    /// Selects the given elements.
    /// </summary>
    /// <param name="elements">Elements to select.</param>
    public void SelectElements(List<Design.Elements.Element> elements)
    {
        // Updates the local selection first, then sends the IDs as strings to the view. Needs both
        // VGDocumentView and Schematic to be set.
        this.Selection.SelectElements(elements);
        List<string> ids = new List<string>();
        foreach (var e in elements)
        {
            ids.Add(e.ID.ToString());
        }

        this.VGDocumentView.VectorGraphicsManager.SelectElements(this.Schematic.ID.ToString(), ids);
    }

    /// <summary>
    /// Selects the element.
    /// </summary>
    /// <param name="element">Element to select.</param>
    public void SelectElement(Design.Elements.Element element)
    {
        // Local selection and the view are updated with the same element.
        this.Selection.SelectElement(element);
        this.VGDocumentView.VectorGraphicsManager.SelectElement(this.Schematic.ID.ToString(), element.ID.ToString());
    }

    /// <summary>
    /// Selects the FOV elements.
    /// </summary>
    /// <param name="element">Element containing the fov.</param>
    /// <param name="fov">The fov.</param>
    public void SelectFovElement(Design.Elements.Element element, Design.Elements.Element fov)
    {
        // Locally only the FOV is selected, while the view receives the parent and FOV IDs
        // together so it can locate the FOV under its parent.
        this.Selection.SelectElement(fov);
        this.VGDocumentView.VectorGraphicsManager.SelectFovElement(this.Schematic.ID.ToString(), element.ID.ToString(), fov.ID.ToString());
    }

    /// <summary>
    /// Clears the selection.
    /// </summary>
    public void ClearSelection()
    {
        // Clears both sides: local selection first, then the view.
        this.Selection.Clear();
        this.VGDocumentView.VectorGraphicsManager.ClearSelection();
    }

    /// <summary>
    /// Zooms to element.
    /// </summary>
    /// <param name="element">element to zoom to.</param>
    /// <param name="percentageElementIsOfView">Percentage of the element to be shown.</param>
    public void ZoomToElement(Design.Elements.Element element, uint percentageElementIsOfView)
    {
        // Selects locally through Selection; the manager receives only a zoom request for the
        // element.
        this.Selection.SelectElement(element);
        this.VGDocumentView.VectorGraphicsManager.ZoomToElement(this.Schematic.ID.ToString(), element.ID.ToString(), percentageElementIsOfView);
    }
    #endregion VGInterface

    /// <summary>
    /// Returns null by default; overrides supply details.
    /// </summary>
    public virtual ElementDetails GetElementDetails(Design.Elements.Element element)
    {
        return null;
    }

    public virtual void RefreshElementDetails(Design.Elements.Element element, Guid? elementFormatId = null)
    {
    }

    /// <summary>
    /// Mirrors the storage used by ApplyMapFormat: an SVG is kept as a string and a raster image as
    /// raw bytes. Bytes are Base64-encoded here for the view. An empty string or any other value
    /// gives an empty ImageData.
    /// </summary>
    public ImageFormat CreateImageFormat()
    {
        ImageFormat imageFormat = new ImageFormat();

        if (!string.IsNullOrEmpty(this.Schematic.BackgroundImage as string))
        {
            imageFormat.ImageData = new ImageData(ImageData.ImageTypes.SVG, (string)this.Schematic.BackgroundImage);
        }
        else if (this.Schematic.BackgroundImage is byte[] imageAsBytes)
        {
            imageFormat.ImageData = new ImageData(ImageData.ImageTypes.Raster, Convert.ToBase64String(imageAsBytes));
        }
        else
        {
            imageFormat.ImageData = new ImageData();
        }

        return imageFormat;
    }

    #region Layers
    /// <summary>
    /// Gets or sets the layers in the map..
    /// </summary>
    /// <value>The layers.</value>
    public List<LayerInfo> Layers
    {
        // The setter raises LayersChanged even when the same list is assigned again.
        get => this.layers;
        set
        {
            this.layers = value;
            this.RaiseLayersChanged();
        }
    }

    public event EventHandler<EventArgs> LayersChanged;

    public void RaiseLayersChanged()
    {
        this.LayersChanged?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnLayersModified()
    {
    }

    public virtual void OnRefreshed()
    {
    }

    /// <summary>
    /// Sets the back-reference before the layer joins the list. The layer is appended at the end,
    /// then the hook and the event follow.
    /// </summary>
    public void AddLayer(LayerInfo layerInfo)
    {
        layerInfo.VGDocument = this;
        this.Layers.Add(layerInfo);
        this.OnLayerAdded(layerInfo);
        this.RaiseLayersChanged();
    }

    public void RemoveLayer(LayerInfo layerInfo)
    {
        // The return value of Remove is ignored. The hook and event run even when the layer was
        // not in the list, and its ID is still sent to the view.
        this.Layers.Remove(layerInfo);
        this.OnLayerRemoved(layerInfo.ID);
        this.RaiseLayersChanged();
    }

    protected virtual void OnLayerAdded(LayerInfo layerInfo)
    {
    }

    /// <summary>
    /// The default tells the view to drop the layer; an override that skips base leaves the view's
    /// layer in place.
    /// </summary>
    protected virtual void OnLayerRemoved(int id)
    {
        this.VGDocumentView.VectorGraphicsManager.RemoveLayer(this.Schematic.ID.ToString(), id);
    }

    /// <summary>
    /// Each format field is applied only when present. DefaultVisibility sets Visible, while
    /// IsVisible sets PreviewVisibility. Nothing is sent to the view here; SendLayerPropertiesToJs
    /// does that separately.
    /// </summary>
    public virtual void UpdateLayer(LayerInfo layerInfo, LayerFormat layerFormat)
    {
        if (layerFormat.Name != null)
        {
            layerInfo.Name = layerFormat.Name;
        }

        if (layerFormat.DefaultVisibility.HasValue)
        {
            layerInfo.Visible = layerFormat.DefaultVisibility.Value;
        }

        if (layerFormat.IsVisible.HasValue)
        {
            layerInfo.PreviewVisibility = layerFormat.IsVisible.Value;
        }

        if (layerFormat.Index.HasValue)
        {
            // Index counts positions after removal. Example: for [A,B,C] with A moved to Index 2,
            // removal gives [B,C] and insert gives [B,C,A]. An Index above the shortened Count
            // makes List.Insert throw. If the layer was not in the list, it is simply inserted.
            this.Layers.Remove(layerInfo);
            this.Layers.Insert(layerFormat.Index.Value, layerInfo);
        }

        // Only the update subtype carries membership changes. Additions are applied before
        // removals.
        if (layerFormat is LayerUpdateFormat dynamicLayerFormat)
        {
            if (dynamicLayerFormat.ToAddElements != null)
            {
                layerInfo.AddElements(dynamicLayerFormat.ToAddElements);
            }

            if (dynamicLayerFormat.ToRemoveElements != null)
            {
                layerInfo.RemoveElements(dynamicLayerFormat.ToRemoveElements);
            }
        }

        // Raised for every call, whether or not any field changed.
        this.RaiseLayerPropertiesChanged(new LayerPropertiesChangedEventArgs(layerInfo, layerFormat));
    }

    public void SendLayerPropertiesToJs(LayerInfo layerInfo, LayerFormat layerFormat)
    {
        this.VGDocumentView.VectorGraphicsManager.UpdateLayerProperties(this.Schematic.ID.ToString(), layerInfo.ID, layerFormat);
    }

    public void OnLayerPropertiesUpdatedFromJs(LayerPropertyUpdatesFromJSArgs updateArgsFromJs)
    {
        // An update for an unknown layer ID is dropped. Known ones go through the virtual
        // UpdateLayer, so overrides also see changes that come from the view.
        var layerInfo = this.Layers.FirstOrDefault(l => l.ID == updateArgsFromJs.Layer.Id);
        if (layerInfo == null)
        {
            return;
        }

        this.UpdateLayer(layerInfo, updateArgsFromJs.Layer.LayerFormat);
    }

    /// <summary>
    /// Carries the layer and the format that was applied to it; both are fixed at construction.
    /// </summary>
    public class LayerPropertiesChangedEventArgs : EventArgs
    {
        public LayerPropertiesChangedEventArgs(LayerInfo layerInfo, LayerFormat layerFormat)
        {
            this.LayerInfo = layerInfo;
            this.LayerFormat = layerFormat;
        }

        public LayerInfo LayerInfo { get; private set; }
        public LayerFormat LayerFormat { get; private set; }
    }

    public event EventHandler<LayerPropertiesChangedEventArgs> LayerPropertiesChanged;

    public void RaiseLayerPropertiesChanged(LayerPropertiesChangedEventArgs e)
    {
        this.LayerPropertiesChanged?.Invoke(this, e);
    }
    #endregion Layers

    #region Properties
    /// <summary>
    /// Takes the map format object and applies the properties to the map
    /// </summary>
    public void ApplyMapFormat(MapFormat mapFormat)
    {
        // The try covers all the steps. An exception partway leaves earlier properties applied and
        // later ones skipped; it is logged, and MapFormatChanged is still raised.
        try
        {
            // Base map format
            if (mapFormat.CornerControlPoints != null && mapFormat.CornerControlPoints.Count == 4)
            {
                this.Schematic.TopLeftX = ((Vec2D)mapFormat.CornerControlPoints[0].Location).X;
                this.Schematic.TopLeftY = ((Vec2D)mapFormat.CornerControlPoints[0].Location).Y;
                this.Schematic.TopRightX = ((Vec2D)mapFormat.CornerControlPoints[1].Location).X;
                this.Schematic.TopRightY = ((Vec2D)mapFormat.CornerControlPoints[1].Location).Y;
                this.Schematic.BottomRightX = ((Vec2D)mapFormat.CornerControlPoints[2].Location).X;
                this.Schematic.BottomRightY = ((Vec2D)mapFormat.CornerControlPoints[2].Location).Y;
                this.Schematic.BottomLeftX = ((Vec2D)mapFormat.CornerControlPoints[3].Location).X;
                this.Schematic.BottomLeftY = ((Vec2D)mapFormat.CornerControlPoints[3].Location).Y;
            }

            // Grid Format
            if (mapFormat.GridFormat != null)
            {
                // Each grid field is optional; absent ones leave the schematic's current value.
                GridFormat gridFormat = mapFormat.GridFormat;
                if (gridFormat.IsEnabled.HasValue)
                {
                    this.Schematic.EnableGrid = gridFormat.IsEnabled.Value;
                }

                if (gridFormat.IsSnappingEnabled.HasValue)
                {
                    this.Schematic.SnapToGrid = gridFormat.IsSnappingEnabled.Value;
                }

                if (gridFormat.MajorGridLineColor.HasValue)
                {
                    this.Schematic.MajorGridLineColor = gridFormat.MajorGridLineColor.Value;
                }

                if (gridFormat.MinorGridLineColor.HasValue)
                {
                    this.Schematic.MinorGridLineColor = gridFormat.MinorGridLineColor.Value;
                }

                if (gridFormat.SelectedGridLineColor.HasValue)
                {
                    this.Schematic.SelectedGridLineColor = gridFormat.SelectedGridLineColor.Value;
                }

                if (gridFormat.GridSize != null)
                {
                    // The int cast truncates toward zero; for example, a grid size of 12.7 by 8.9
                    // becomes 12 by 8.
                    this.Schematic.BlockWidth = (int)((Vec2D)gridFormat.GridSize).X;
                    this.Schematic.BlockHeight = (int)((Vec2D)gridFormat.GridSize).Y;
                }
            }

            // Map fov shape format
            if (mapFormat.FovShapeFormat != null)
            {
                // FOV outline and fill defaults for the map; fields that are absent are left as
                // they are.
                ShapeFormat fovShapeFormat = mapFormat.FovShapeFormat;
                if (fovShapeFormat.IsStrokeEnabled.HasValue)
                {
                    this.Schematic.FovDrawOutline = fovShapeFormat.IsStrokeEnabled.Value;
                }

                if (fovShapeFormat.StrokeWidth.HasValue)
                {
                    this.Schematic.FovOutlineThickness = fovShapeFormat.StrokeWidth.Value;
                }

                if (fovShapeFormat.StrokeColor.HasValue)
                {
                    this.Schematic.FovOutlineColor = fovShapeFormat.StrokeColor.Value;
                }

                if (fovShapeFormat.FillColor.HasValue)
                {
                    this.Schematic.FovInteriorColor = fovShapeFormat.FillColor.Value;
                }
            }

            // Background Format
            if (mapFormat.BackgroundFillColor.HasValue)
            {
                // Background fill, border color and border width are each applied independently.
                this.Schematic.BackgroundColor = mapFormat.BackgroundFillColor.Value;
            }

            if (mapFormat.BackgroundStrokeColor.HasValue)
            {
                this.Schematic.BackgroundBorderColor = mapFormat.BackgroundStrokeColor.Value;
            }

            if (mapFormat.BackgroundStrokeWidth.HasValue)
            {
                this.Schematic.BackgroundBorderWidth = mapFormat.BackgroundStrokeWidth.Value;
            }

            // Map Dimension Format
            if (mapFormat.Size != null)
            {
                // Dimensions are truncated to int in the same way as the grid size.
                this.Schematic.Width = (int)((Vec2D)mapFormat.Size).X;
                this.Schematic.Height = (int)((Vec2D)mapFormat.Size).Y;
            }

            if (mapFormat.ZoomExtent != null)
            {
                // The X component becomes MinZoom and the Y component becomes MaxZoom.
                this.Schematic.MinZoom = (int)((Vec2D)mapFormat.ZoomExtent).X;
                this.Schematic.MaxZoom = (int)((Vec2D)mapFormat.ZoomExtent).Y;
            }

            // searching factor
            if (mapFormat.SearchRank.HasValue)
            {
                this.Schematic.SearchRank = mapFormat.SearchRank.Value;
            }

            // Map Image stuff
            if (mapFormat.BackgroundImageFormat?.ImageData != null)
            {
                // Null Data clears the background. SVG text is stored as a string and raster data
                // is decoded from Base64 into bytes. Any other image type leaves the background
                // unchanged.
                ImageData imageData = mapFormat.BackgroundImageFormat.ImageData;

                if (imageData.Data == null)
                {
                    this.Schematic.BackgroundImage = null;
                }
                else
                {
                    if (imageData.Type == ImageData.ImageTypes.SVG)
                    {
                        this.Schematic.BackgroundImage = (string)imageData.Data;
                    }
                    else if (imageData.Type == ImageData.ImageTypes.Raster)
                    {
                        // Invalid Base64 throws FormatException here; the outer catch logs it.
                        this.Schematic.BackgroundImage = Convert.FromBase64String(imageData.Data);
                    }
                }
            }

            // Update internal map format
            if (mapFormat is SchematicMapFormat ifmt)
            {
                // Only the schematic-specific subtype carries the presenter, the default font and
                // the alert size.
                if (ifmt.ElementPresenterItemUpdate != null)
                {
                    this.Schematic.ElementPresenter = ifmt.ElementPresenterItemUpdate.ElementPresenter;
                }

                if (ifmt.DefaultTextFont != null)
                {
                    // The Font(Font, FontStyle) constructor creates a new Font, so the map does
                    // not hold the format's instance.
                    this.Schematic.DefaultTextFont = new Font(ifmt.DefaultTextFont, ifmt.DefaultTextFont.Style);
                }

                if (ifmt.AlertSize.HasValue)
                {
                    this.Schematic.AlertSize = ifmt.AlertSize.Value;
                }
            }
        }
        catch (Exception ex)
        {
            Log.WriteException(LogLevel.Error, ex, "Could not update map properties from map format!");
        }

        // Raised after success and after a logged failure alike.
        this.RaiseMapFormatChanged(mapFormat);
    }

    public event EventHandler<MapFormat> MapFormatChanged;

    public void RaiseMapFormatChanged(MapFormat mapFormat)
    {
        this.MapFormatChanged?.Invoke(this, mapFormat);
    }

    public void SendMapPropertiesToJs(MapFormat mapFormat)
    {
        // The view is addressed by the schematic Guid here, whereas selection calls pass it as a
        // string.
        this.VGDocumentView.VectorGraphicsManager.SendMapPropertiesToJS(this.Schematic.ID, mapFormat);
    }

    /// <summary>
    /// Checks top-level elements first. On a miss it flattens every group, leaving out the group
    /// entries, and searches that. Returns null when the ID is found in neither. ToDictionary
    /// throws if two flattened elements share an ID.
    /// </summary>
    public Design.Elements.Element FindElement(Guid id)
    {
        Design.Elements.Element element = null;

        if (!this.Elements.TryGetValue(id, out element))
        {
            this.GetAllElements(false).ToDictionary(e => e.ID, e => e).TryGetValue(id, out element);
        }

        return element;
    }

    /// <summary>
    /// Only asks the view to remove the element; Elements and z indices are not touched.
    /// </summary>
    public void RemoveElementById(Guid id)
    {
        this.VGDocumentView.VectorGraphicsManager.RemoveElement(this.Schematic.ID, id);
    }

    public event EventHandler<ElementFormatEventArgs> ElementFormatChanged;

    public void RaiseElementFormatChanged(ElementFormatEventArgs args)
    {
        this.ElementFormatChanged?.Invoke(this, args);
    }

    /// <summary>
    /// Pushes the format to the view and raises the event, but does not apply the format to the
    /// element itself.
    /// </summary>
    public void UpdateElementProperties(Design.Elements.Element element, ElementFormat elementFormat)
    {
        this.VGDocumentView.VectorGraphicsManager.UpdateElementProperties(this.Schematic.ID, element.ID, elementFormat);
        this.RaiseElementFormatChanged(new ElementFormatEventArgs(element, elementFormat));
    }

    // incoming element updates
    public void OnElementPropertiesUpdatedFromJs(ElementPropertiyUpdatesFromJSArgs updateArgsFromJs)
    {
        // Built lazily on the first ID missing from the top level, then reused for the rest of the
        // batch.
        Dictionary<Guid, Design.Elements.Element> allElements = null;

        Design.Elements.Element element = null;

        foreach (VGElement updateInfo in updateArgsFromJs.ElementsToUpdate)
        {
            // On failure both TryGetValue calls set element to null, so a value from an earlier
            // iteration never carries over.
            if (!this.Elements.TryGetValue(updateInfo.Id, out element))
            {
                if (allElements == null)
                {
                    allElements = this.GetAllElements(false).ToDictionary(e => e.ID, e => e);
                }

                allElements.TryGetValue(updateInfo.Id, out element);
            }

            if (element == null)
            {
                // An unknown ID ends the whole batch; updates listed after it are not applied.
                return;
            }

            // Applied locally first, then the event reports the same format.
            this.ApplyElementFormat(element, updateInfo.ElementFormat);
            this.RaiseElementFormatChanged(new ElementFormatEventArgs(element, updateInfo.ElementFormat));
        }
    }

    public void RequestUpdatedLocation(Design.Elements.Element element)
    {
        // Only sends a request; any reply from the view is handled outside this method.
        this.VGDocumentView.VectorGraphicsManager.GetUpdatedLocation(this.Schematic.ID, element.ID);
    }

    public void RequestUpdatedLocationsForAll()
    {
        this.VGDocumentView.VectorGraphicsManager.GetUpdatedLocationForAllElements(this.Schematic.ID);
    }

    /// <summary>
    /// Disabled and PresenterSetting are expressed through the IsEnabled and
    /// IsUsingPresenterSettings flags, so PositionType is sent only for the explicit position
    /// types. The status-label block of ApplyElementFormat reverses this mapping.
    /// </summary>
    public virtual ElementFormat CreateStatusLabelFormat(Design.Elements.Element element)
    {
        ElementFormat elementFormat = new ElementFormat
        {
            IsEnabled = element.TagPositionType != Design.Elements.TagPositionTypes.Disabled,
            IsUsingPresenterSettings = element.TagPositionType == Design.Elements.TagPositionTypes.PresenterSetting,
            Position = new VGVec2D(element.VecTagPosition),
            Size = new VGVec2D(element.VecTagSize),
            IsAutoSizeEnabled = element.TagSizeType == Design.Elements.TagSizeTypes.Auto,
        };

        elementFormat.PositionType = element.TagPositionType != Design.Elements.TagPositionTypes.PresenterSetting && element.TagPositionType != Design.Elements.TagPositionTypes.Disabled ? (int?)element.TagPositionType : null;

        return elementFormat;
    }

    /// <summary>
    /// Copies the element's state into the format, with enums sent as ints and vectors wrapped as
    /// VGVec2D. Each FOV child becomes an Add entry; children of a kind that CreateFovElementFormat
    /// does not handle are left out.
    /// </summary>
    protected virtual void FillElementFormat(ElementFormat format, Design.Elements.Element element)
    {
        format.DynamicVisibilityType = (int)element.DynamicVisibility;
        format.ZoomVisibleRange = new VGVec2D(element.ZoomVisibilityRangeMin, element.ZoomVisibilityRangeMax);
        format.DynamicSizeType = (int)element.DynamicSize;
        format.ZoomBehaviourDisableExtent = new VGVec2D(element.ZoomDisableRangeMin, element.ZoomDisableRangeMax);
        format.IsSelectable = element.IsSelectable;
        format.IsRenderSelectionEnabled = element.IsRenderSelectionAreaEnabled;
        format.Size = new VGVec2D(element.VecSize);
        format.Position = new VGVec2D(element.VecPosition);
        format.AnchorPosition = new VGVec2D(element.VecAnchorPosition);
        format.RotateAngle = element.RotateAngle;
        format.StatusLabelElementFormat = this.CreateStatusLabelFormat(element);
        format.IsMouseTagEnabled = element.IsMouseTagEnabled;
        format.StaticPositionType = (int)element.StaticPositionType;
        format.StaticAnchorPosition = new VGVec2D(element.VecStaticAnchorPosition);
        format.StaticVisibility = (int)element.StaticVisibility;

        if (element is Design.Elements.Shapes.RectangleShapeElement rectangleShapeElement)
        {
            format.CornerRadius = new VGVec2D(rectangleShapeElement.VecCornerRadius);
        }

        if (element.FovElements != null)
        {
            foreach (Design.Elements.Element fovElement in element.FovElements)
            {
                ElementFormat fovFormat = this.CreateFovElementFormat(fovElement);

                if (fovFormat != null)
                {
                    format.AddFovElementUpdateFormat(new FovElementUpdateFormat(fovElement.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.Add) { ElementFormat = fovFormat });
                }
            }
        }
    }

    /// <summary>
    /// Handles only free-form and sector FOVs; other element kinds return null. Both handled kinds
    /// also get the preset ID, the FOV type as an int and mouse tags enabled.
    /// </summary>
    public ElementFormat CreateFovElementFormat(Design.Elements.Element element)
    {
        ElementFormat format = null;

        if (element is Design.Elements.Shapes.FovFreeFormShapeElement fovFreeFormElement)
        {
            VGElement fovPath = new VGFovPathElement(element.ID);
            // Each point is sent as an [X, Y] pair, and the path is marked closed and not a line.
            fovPath.ElementFormat.PathPoints = fovFreeFormElement.Points.Select(e => new[] { e.X, e.Y }).ToList();
            fovPath.ElementFormat.IsClosedPath = true;
            fovPath.ElementFormat.IsOfTypeLine = false;
            format = fovPath.ElementFormat;
        }
        else if (element is Design.Elements.FovSectorElement fovSectorElement)
        {
            VGElement fovSector = new VGFovSectorElement(element.ID);
            fovSector.ElementFormat.Radius = fovSectorElement.Radius;
            fovSector.ElementFormat.StartAngle = fovSectorElement.StartAngle;
            fovSector.ElementFormat.EndAngle = fovSectorElement.EndAngle;
            format = fovSector.ElementFormat;
        }

        if (format != null)
        {
            format.FovPresetId = ((Design.Elements.IFovElement)element).PresetId;
            format.FovType = (int)((Design.Elements.IFovElement)element).FovType;
            format.IsMouseTagEnabled = true;
        }

        return format;
    }

    protected virtual void FillLabelFormat(ElementFormat format, Design.Elements.LabelElement labelElement)
    {
        // The font is copied, and its size, style flags and family name are also sent as separate
        // fields.
        format.Font = new Font(labelElement.TextFont, labelElement.TextFont.Style);
        format.FontSize = labelElement.TextFont.Size;
        format.IsBold = labelElement.TextFont.Bold;
        format.IsItalic = labelElement.TextFont.Italic;
        format.IsUnderline = labelElement.TextFont.Underline;
        format.IsLineThrough = labelElement.TextFont.Strikeout;
        format.FontFamily = labelElement.TextFont.FontFamily.Name;
        format.IsBestFitEnabled = labelElement.TextSizingStyle == TextSizing.BestFit;
        format.HorizontalAlignType = (int)labelElement.HorizontalTextAlign;
        format.VerticalAlignType = (int)labelElement.VerticalTextAlign;
        format.Text = labelElement.Label;
    }

    protected virtual void FillBitmapFormat(ElementFormat format, Design.Elements.BitmapElement bitmapElement)
    {
        // Only Scale maps to true. Applying the format back with ApplyElementFormat turns any
        // other style into Stretch.
        format.IsAspectRatioPreserved = bitmapElement.ImageResizeStyle == ImageResizing.Scale;
        format.FlipDirection = (int)bitmapElement.FlipDirection;
    }

    /// <summary>
    /// A partial update: absent or null fields leave the element unchanged. Integer enum values are
    /// applied only when Enum.IsDefined accepts them. The order is general fields, then FOV list
    /// edits, type-specific fields, status label, and finally one of image, label or shape format.
    /// </summary>
    public virtual void ApplyElementFormat(Design.Elements.Element element, ElementFormat format)
    {
        if (format.RotateAngle.HasValue)
        {
            element.RotateAngle = format.RotateAngle.Value;
        }

        if (format.Position != null)
        {
            // Set copies the values into the existing vector instead of replacing it.
            element.VecPosition.Set(format.Position);
        }

        if (format.Size != null)
        {
            element.VecSize.Set(format.Size);
        }

        if (format.IsSelectable.HasValue)
        {
            element.IsSelectable = format.IsSelectable.Value;
        }

        if (format.Description != null)
        {
            element.Description = format.Description;
        }

        if (format.Location != null)
        {
            element.VecGPSPosition = new Vec2D(format.Location);
        }

        if (format.AnchorPosition != null)
        {
            element.VecAnchorPosition.Set(format.AnchorPosition);
        }

        if (format.IsEditLocked.HasValue)
        {
            element.IsEditLocked = format.IsEditLocked.Value;
        }

        if (format.IsEditHidden.HasValue)
        {
            element.IsEditHidden = format.IsEditHidden.Value;
        }

        if (format.Description != null)
        {
            element.Description = format.Description;
        }

        if (format.StaticVisibility.HasValue && Enum.IsDefined(typeof(Design.Elements.StaticVisibilties), format.StaticVisibility))
        {
            element.StaticVisibility = (Design.Elements.StaticVisibilties)format.StaticVisibility;
        }

        if (format.StaticPositionType.HasValue && Enum.IsDefined(typeof(Design.Elements.StaticPositionTypes), format.StaticPositionType))
        {
            element.StaticPositionType = (Design.Elements.StaticPositionTypes)format.StaticPositionType;
        }

        if (format.StaticAnchorPosition != null)
        {
            element.VecStaticAnchorPosition.Set(format.StaticAnchorPosition);
        }

        if (format.DynamicVisibilityType.HasValue && Enum.IsDefined(typeof(Design.Elements.DynamicVisibilities), format.DynamicVisibilityType))
        {
            element.DynamicVisibility = (Design.Elements.DynamicVisibilities)format.DynamicVisibilityType;
        }

        // Components are cast to uint, with X as the minimum and Y as the maximum.
        if (format.ZoomVisibleRange != null)
        {
            element.ZoomVisibilityRangeMin = (uint)((Vec2D)format.ZoomVisibleRange).X;
            element.ZoomVisibilityRangeMax = (uint)((Vec2D)format.ZoomVisibleRange).Y;
        }

        if (format.DynamicSizeType.HasValue && Enum.IsDefined(typeof(Design.Elements.DynamicSizes), format.DynamicSizeType))
        {
            element.DynamicSize = (Design.Elements.DynamicSizes)format.DynamicSizeType;
        }

        if (format.ZoomBehaviourDisableExtent != null)
        {
            element.ZoomDisableRangeMin = (uint)((Vec2D)format.ZoomBehaviourDisableExtent).X;
            element.ZoomDisableRangeMax = (uint)((Vec2D)format.ZoomBehaviourDisableExtent).Y;
        }

        // Entries are applied in list order, so a Remove followed by an Add of the same ID leaves
        // the added FOV.
        if (format.FovElementUpdateFormatList != null)
        {
            foreach (var updateFormat in format.FovElementUpdateFormatList)
            {
                switch (updateFormat.UpdateType)
                {
                    case FovElementUpdateFormat.FovElementUpdateType.Add:
                        // An Add takes effect only when the entry is an ElementUpdateFormat
                        // carrying a target element; a plain Add entry is ignored.
                        if (updateFormat is ElementUpdateFormat elementUpdateFormat && elementUpdateFormat.TargetElement != null)
                        {
                            element.FovElements.Add(elementUpdateFormat.TargetElement);
                        }

                        break;
                    case FovElementUpdateFormat.FovElementUpdateType.Remove:
                        if (updateFormat.Id != null)
                        {
                            // An unparsable ID is skipped. Every FOV with a matching ID is
                            // removed.
                            if (Guid.TryParse(updateFormat.Id, out Guid guid))
                            {
                                element.FovElements.RemoveAll(fovElement => fovElement.ID == guid);
                            }
                        }

                        break;
                    case FovElementUpdateFormat.FovElementUpdateType.SetProperties:
                        if (updateFormat.Id != null && updateFormat.ElementFormat != null)
                        {
                            if (Guid.TryParse(updateFormat.Id, out Guid guid))
                            {
                                Design.Elements.Element fovElement = element.FovElements.FirstOrDefault(fovElement => fovElement.ID == guid);
                                if (fovElement != null)
                                {
                                    // Recurses with the nested format, so FOVs are updated with
                                    // the same rules as their parent.
                                    this.ApplyElementFormat(fovElement, updateFormat.ElementFormat);
                                }
                            }
                        }

                        break;
                }
            }
        }

        if (element is Design.Elements.IFovElement fov && format.FovPresetId != null)
        {
            fov.PresetId = format.FovPresetId;
        }

        // Each sector dimension is optional; absent ones keep their current values.
        if (element is Design.Elements.SectorElement sectorElement)
        {
            if (format.Radius.HasValue)
            {
                sectorElement.Radius = format.Radius.Value;
            }

            if (format.StartAngle.HasValue)
            {
                sectorElement.StartAngle = format.StartAngle.Value;
            }

            if (format.EndAngle.HasValue)
            {
                sectorElement.EndAngle = format.EndAngle.Value;
            }
        }

        if (element is Design.Elements.BitmapElement bitmapElement)
        {
            if (format.IsAspectRatioPreserved.HasValue)
            {
                // true maps to Scale and false to Stretch.
                bitmapElement.ImageResizeStyle = format.IsAspectRatioPreserved.Value ? ImageResizing.Scale : ImageResizing.Stretch;
            }

            if (format.FlipDirection.HasValue && Enum.IsDefined(typeof(FlipDirection), format.FlipDirection))
            {
                bitmapElement.FlipDirection = (FlipDirection)format.FlipDirection;
            }
        }

        if (element is Design.Elements.LabelElement labelElement)
        {
            if (format.Font != null)
            {
                labelElement.TextFont = new Font(format.Font, format.Font.Style);
            }

            if (format.HorizontalAlignType.HasValue && Enum.IsDefined(typeof(Design.Utilities.HorizontalAlignment), format.HorizontalAlignType))
            {
                labelElement.HorizontalTextAlign = (Design.Utilities.HorizontalAlignment)format.HorizontalAlignType;
            }

            if (format.VerticalAlignType.HasValue && Enum.IsDefined(typeof(Design.Utilities.VerticalAlignment), format.VerticalAlignType))
            {
                labelElement.VerticalTextAlign = (Design.Utilities.VerticalAlignment)format.VerticalAlignType;
            }

            if (format.IsBestFitEnabled.HasValue)
            {
                // true maps to BestFit and false to WordWrap.
                labelElement.TextSizingStyle = format.IsBestFitEnabled.Value ? TextSizing.BestFit : TextSizing.WordWrap;
            }

            if (format.Text != null)
            {
                labelElement.Label = format.Text;
            }
        }

        if (element is Design.Elements.Shapes.RectangleShapeElement rectangleElement && format.CornerRadius != null)
        {
            rectangleElement.VecCornerRadius.Set(format.CornerRadius);
        }

        // Only path-based shapes accept point edits. A single point update is applied first, then
        // a full PathPoints list, if present, replaces every point, so the full list wins when
        // both are sent.
        if (element is Design.Elements.Shapes.LineShapeElement or Design.Elements.Shapes.FreeFormShapeElement or Design.Elements.Shapes.MultiSegmentLineShapeElement)
        {
            Design.Elements.Shapes.ShapeElement shapeElement = element as Design.Elements.Shapes.ShapeElement;
            if (format.PathPointUpdateFormat != null)
            {
                try
                {
                    var updateFormat = format.PathPointUpdateFormat;
                    switch (updateFormat.PathPointUpdateType)
                    {
                        case PathPointUpdateFormat.PathPointUpdateTypes.Add:
                            if (updateFormat.Position != null)
                            {
                                // Index is a position in Points; an out-of-range index throws, and
                                // the catch below logs it.
                                shapeElement.Points.Insert(updateFormat.Index, ((Vec2D)updateFormat.Position).GetPointF());
                            }

                            break;
                        case PathPointUpdateFormat.PathPointUpdateTypes.Remove:
                            shapeElement.Points.RemoveAt(updateFormat.Index);
                            break;
                        case PathPointUpdateFormat.PathPointUpdateTypes.Update:
                            if (updateFormat.Position != null)
                            {
                                shapeElement.Points[updateFormat.Index] = ((Vec2D)updateFormat.Position).GetPointF();
                            }

                            break;
                    }
                }
                catch (Exception e1)
                {
                    Log.WriteException(LogLevel.Error, e1, "Error updating path point for element {0}", element != null ? element.ID.ToString() : "");
                }
            }

            if (format.PathPoints != null)
            {
                // The first two values of each entry become X and Y of a new point.
                shapeElement.Points = format.PathPoints.Select(e => new PointF(e[0], e[1])).ToList();
            }
        }

        if (format.StatusLabelElementFormat != null)
        {
            // The status-label format is read separately, so the image, label and shape checks
            // below still read the element format.
            ElementFormat statusFormat = format.StatusLabelElementFormat;

            // The later checks can override this one. Example: IsEnabled false together with a
            // valid PositionType ends on that PositionType, not Disabled.
            if (statusFormat.IsEnabled == false)
            {
                element.TagPositionType = Design.Elements.TagPositionTypes.Disabled;
            }

            if (statusFormat.IsUsingPresenterSettings.HasValue && statusFormat.IsUsingPresenterSettings.Value)
            {
                element.TagPositionType = Design.Elements.TagPositionTypes.PresenterSetting;
            }

            if (statusFormat.PositionType.HasValue && Enum.IsDefined(typeof(Design.Elements.TagPositionTypes), statusFormat.PositionType))
            {
                element.TagPositionType = (Design.Elements.TagPositionTypes)statusFormat.PositionType;
            }

            if (statusFormat.IsAutoSizeEnabled.HasValue)
            {
                element.TagSizeType = statusFormat.IsAutoSizeEnabled.Value ? Design.Elements.TagSizeTypes.Auto : Design.Elements.TagSizeTypes.UserDefined;
            }

            if (statusFormat.Position != null)
            {
                element.VecTagPosition.Set(statusFormat.Position);
            }

            if (statusFormat.Size != null)
            {
                element.VecTagSize.Set(statusFormat.Size);
            }
        }

        // Only the first matching branch runs. A bitmap with an ImageFormat ignores any
        // ShapeFormat, and a label uses its LabelFormat even if a ShapeFormat is also present.
        if (format.ImageFormat != null && element is Design.Elements.BitmapElement)
        {
            this.ApplyImageFormatToElement((Design.Elements.BitmapElement)element, format.ImageFormat);
        }
        else if (format.LabelFormat != null && element is Design.Elements.LabelElement)
        {
            this.ApplyLabelFormatToElement((Design.Elements.LabelElement)element, format.LabelFormat);
        }
        else if (format.ShapeFormat != null)
        {
            if (element is Design.Elements.Shapes.ShapeElement sElement)
            {
                this.ApplyShapeFormatToElement(sElement, format.ShapeFormat);
            }
        }
    }

    private void ApplyShapeFormatToElement(Design.Elements.Shapes.ShapeElement element, ShapeFormat format)
    {
        if (format.Opacity.HasValue)
        {
            // Opacity arrives as a 0–1 fraction and is scaled to 0–255 with truncation: 0.5 gives
            // 127.5, which becomes 127.
            element.Opacity = (int)((float)format.Opacity.Value * 255.0);
        }

        if (format.FillColor.HasValue)
        {
            element.InteriorColor = format.FillColor.Value;
        }

        if (format.StrokeWidth.HasValue)
        {
            // Stroke width is truncated to a whole number.
            element.OutlineThickness = (int)format.StrokeWidth.Value;
        }

        if (format.IsStrokeEnabled.HasValue)
        {
            element.DrawOutline = format.IsStrokeEnabled.Value;
        }

        if (format.StrokeColor.HasValue)
        {
            element.OutlineColor = format.StrokeColor.Value;
        }
    }

    private void ApplyImageFormatToElement(Design.Elements.BitmapElement element, ImageFormat format)
    {
        if (format.ImageOpacity.HasValue)
        {
            element.Opacity = (int)((float)format.ImageOpacity.Value * 255.0);
        }

        ImageData actualImageData = format.ImageData;
        if (actualImageData != null)
        {
            // SVG replaces the bitmap, and the old bitmap is disposed before being cleared. Raster
            // data is decoded from Base64 into BitmapSerialized and the SVG is cleared. Raster
            // with null Data changes nothing.
            if (actualImageData.Type == ImageData.ImageTypes.SVG)
            {
                element.SvgXML = format.ImageData.Data;
                element.Bitmap?.Dispose();
                element.Bitmap = null;
            }
            else if (actualImageData.Type == ImageData.ImageTypes.Raster && actualImageData.Data != null)
            {
                byte[] rasterImage = Convert.FromBase64String(actualImageData.Data);
                element.BitmapSerialized = rasterImage;
                element.SvgXML = null;
            }
        }
    }

    private void ApplyLabelFormatToElement(Design.Elements.LabelElement element, LabelFormat format)
    {
        if (format.TextOpacity.HasValue)
        {
            // Same 0–1 to 0–255 truncating scale as for shapes.
            element.Opacity = (int)((float)format.TextOpacity.Value * 255.0);
        }

        if (format.TextColor.HasValue)
        {
            element.TextColor = format.TextColor.Value;
        }
    }

    public void SetElementDynamicSize(bool isScalingEnabled)
    {
        // Sends a MapFormat with only this flag set; the value is not stored on the Schematic.
        this.VGDocumentView.VectorGraphicsManager.SendMapPropertiesToJS(this.Schematic.ID, new MapFormat { IsElementDynamicSizeEnabled = isScalingEnabled });
    }

    public void SetElementDynamicVisibility(bool isZoomEnabled)
    {
        this.VGDocumentView.VectorGraphicsManager.SendMapPropertiesToJS(this.Schematic.ID, new MapFormat { IsElementDynamicVisibilityEnabled = isZoomEnabled });
    }

    public void DistributeSelectedElements(VectorGraphicsManager.ElementDistributionTypes distributionType)
    {
        // The distribution is performed by the view on its own current selection.
        this.VGDocumentView.VectorGraphicsManager.DistributeSelectedElements(this.Schematic.ID, distributionType);
    }
    #endregion Properties

    #region Types
    /// <summary>
    /// Registers all types known to schematics.
    /// </summary>
    protected virtual void RegisterKnownTypes(List<Type> types)
    {
        // The list starts empty and this is the only place in the class that fills it, so an
        // override should call base to keep these types.
        types.Add(typeof(Design.Elements.PositionedElement));
        types.Add(typeof(Design.Elements.LabelElement));
        types.Add(typeof(Design.Elements.BitmapElement));
        types.Add(typeof(Design.Elements.BackgroundBitmapElement));
        types.Add(typeof(Design.Elements.IconElement));
        types.Add(typeof(Design.Elements.Shapes.EllipseShapeElement));
        types.Add(typeof(Design.Elements.Shapes.FreeFormShapeElement));
        types.Add(typeof(Design.Elements.Shapes.LineShapeElement));
        types.Add(typeof(Design.Elements.Shapes.RectangleShapeElement));
        types.Add(typeof(Design.Elements.Shapes.MultiSegmentLineShapeElement));
        types.Add(typeof(Design.Elements.GroupElement));
        types.Add(typeof(Design.Elements.SectorElement));
        types.Add(typeof(Design.Elements.FovSectorElement));
        types.Add(typeof(Design.Elements.Shapes.FovFreeFormShapeElement));
    }
    #endregion Types

    /// <summary>
    /// Returns the element outline as converted locations. The result is empty for a null element,
    /// lines, multi-segment lines, groups or unhandled types. After an exception, whatever points
    /// were already added are returned.
    /// </summary>
    public List<Vec2D> GetGpsPolygon(Design.Elements.Element element, LocationConverter lc)
    {
        List<Vec2D> v = new List<Vec2D>();

        if (element == null)
        {
            return v;
        }

        try
        {
            switch (element.ElementType)
            {
                case Design.Elements.ElementTypes.BitmapElement:
                case Design.Elements.ElementTypes.IconElement:
                case Design.Elements.ElementTypes.RectangleShapeElement:
                case Design.Elements.ElementTypes.LabelElement:
                    // The corners are built around the origin first. Example: a size of 10 by 4
                    // gives (-5,-2), (5,-2), (5,2), (-5,2).
                    v.Add(new Vec2D(-element.VecSize.X / 2, -element.VecSize.Y / 2));
                    v.Add(new Vec2D(element.VecSize.X / 2, -element.VecSize.Y / 2));
                    v.Add(new Vec2D(element.VecSize.X / 2, element.VecSize.Y / 2));
                    v.Add(new Vec2D(-element.VecSize.X / 2, element.VecSize.Y / 2));

                    // Each corner is rotated about the origin and only then moved to position plus
                    // anchor, so rotation happens about the element's centre.
                    Vec2D startPos = element.VecPosition.Add(element.VecAnchorPosition);
                    v.ForEach(pos =>
                    {
                        pos.RotateBy(element.RotateAngle);
                        pos.AddTo(startPos);
                        // Replaces the point's values in place with the converted location.
                        pos.Set(lc.ConvertPositionToLocation(pos));
                    });
                    break;

                case Design.Elements.ElementTypes.EllipseShapeElement:
                    // Sixteen vertices give a step of 22.5 degrees.
                    const int numPoints = 16;
                    double stepSize = 2.0 * Math.PI / numPoints;
                    double xrad = element.VecSize.X / 2.0;
                    double yrad = element.VecSize.Y / 2.0;
                    Vec2D center = element.VecPosition.Add(element.VecAnchorPosition);
                    Vec2D circlePoint = new Vec2D();
                    double circleAngle = 0.0;

                    // Dividing the radii by cos(half a step), about 0.9808 here, makes each
                    // polygon edge touch the ellipse at its midpoint, so the polygon encloses the
                    // ellipse. A radius of 10 becomes about 10.20.
                    double adj = Math.Cos(stepSize / 2.0);
                    xrad /= adj;
                    yrad /= adj;

                    for (int i = 0; i < numPoints; i++)
                    {
                        circleAngle = i * stepSize;
                        circlePoint.Set(xrad * Math.Cos(circleAngle), yrad * Math.Sin(circleAngle));
                        circlePoint.RotateBy(element.RotateAngle);
                        circlePoint.AddTo(center);
                        v.Add(lc.ConvertPositionToLocation(circlePoint));
                    }

                    break;
                case Design.Elements.ElementTypes.FreeFormShapeElement:
                case Design.Elements.ElementTypes.FovFreeFormShapeElement:
                    // Points are offsets from position plus anchor. For an FOV with a parent, the
                    // parent's position and anchor are also added, so FOV points are relative to
                    // the parent.
                    Vec2D freeformStart = element.VecPosition.Add(element.VecAnchorPosition);
                    if (element is Design.Elements.IFovElement fov1 && fov1.ParentElement != null)
                    {
                        freeformStart.AddTo(fov1.ParentElement.VecPosition);
                        freeformStart.AddTo(fov1.ParentElement.VecAnchorPosition);
                    }

                    List<PointF> freeformPoints = ((Design.Elements.Shapes.FreeFormShapeElement)element).Points;
                    for (int i = 0; i < freeformPoints.Count; ++i)
                    {
                        Vec2D point = new Vec2D(freeformPoints[i].X, freeformPoints[i].Y);
                        point.AddTo(freeformStart);
                        point = lc.ConvertPositionToLocation(point);
                        v.Add(point);
                    }

                    break;

                case Design.Elements.ElementTypes.SectorElement:
                case Design.Elements.ElementTypes.FovSectorElement:
                    Design.Elements.SectorElement sector = (Design.Elements.SectorElement)element;
                    Vec2D sectorStart = element.VecPosition.Add(element.VecAnchorPosition);
                    if (element is Design.Elements.IFovElement fov && fov.ParentElement != null)
                    {
                        sectorStart.AddTo(fov.ParentElement.VecPosition);
                        sectorStart.AddTo(fov.ParentElement.VecAnchorPosition);
                    }

                    // The arc is sampled every 5 degrees. The radius is enlarged by 1/cos(2.5°),
                    // about 1.00095, so the chords enclose the true arc.
                    float stepAngle = 5;

                    double sectorStartAngle = sector.StartAngle;
                    double sectorEndAngle = sector.EndAngle;
                    double sectorRadius = sector.Radius;

                    sectorRadius /= Math.Cos(Util.DegToRad(stepAngle / 2));
                    // The unrotated sample points toward negative Y; each sample is rotated by its
                    // angle from there.
                    Vec2D sectorPoint = new Vec2D(0, -sectorRadius);

                    // For a partial sector the apex is added first and the exact end angle last,
                    // closing the wedge. Example: from 0 to 90 degrees this gives the apex, 18
                    // samples at 0 to 85, and the point at 90, 20 points in all.
                    if (!sector.IsCircle())
                    {
                        v.Add(lc.ConvertPositionToLocation(sectorStart));
                    }

                    // The end angle itself is excluded here. If the start is not below the end, no
                    // arc points are produced.
                    for (double i = sectorStartAngle; i < sectorEndAngle; i += stepAngle)
                    {
                        v.Add(lc.ConvertPositionToLocation(sectorPoint.Rotate(i).Add(sectorStart)));
                    }

                    if (!sector.IsCircle())
                    {
                        v.Add(lc.ConvertPositionToLocation(sectorPoint.Rotate(sectorEndAngle).Add(sectorStart)));
                    }

                    break;

                // These types produce no polygon and leave the list empty.
                case Design.Elements.ElementTypes.LineShapeElement:
                case Design.Elements.ElementTypes.MultiSegmentLineShapeElement:
                case Design.Elements.ElementTypes.GroupElement:
                    break;

                default:
                    Log.Write(LogLevel.Warning, "GetGPSPolygon for element of ElementType {0} not processed.", EnumDescriptionTypeConverter.GetEnumDescription(element.ElementType));
                    break;
            }
        }
        catch (Exception e)
        {
            // The message uses the element ID, which the earlier null check guarantees is
            // available.
            Log.WriteException(LogLevel.Error, e, "Error getting GPS Polygon for element {0}", element != null ? element.ID.ToString() : "");
        }

        return v;
    }

    public void Dispose()
    {
        // Disposed is set but not checked, so a second call runs Dispose2 again.
        this.Dispose2(true);
        this.Disposed = true;
    }

    /// <summary>
    /// Empty hook; overrides release resources when disposing is true.
    /// </summary>
    protected virtual void Dispose2(bool disposing)
    {
    }
}
