using System;
using System.Collections.Generic;
using DesignTools;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.VectorGraphics;

namespace App.Schematics
{
    /// <summary>
    /// The map document that <see cref="SchematicMapDocument"/> builds on. It is 028's
    /// <see cref="SchematicDocument"/> under the names its callers use: each member here forwards to
    /// the base member that does the same job.
    /// </summary>
    public class LayerContainer : SchematicDocument
    {
        public LayerContainer(BrowserHostedControl host)
            : base(host)
        {
            base.Selection = new SchematicSelection { VGDocument = this };
        }

        public new SchematicSelection Selection => (SchematicSelection)base.Selection;

        public new BrowserHostedControl VGDocumentView => base.VGDocumentView as BrowserHostedControl;

        public VectorGraphicsManager VectorGraphicsManager => GraphicsManager;

        public VectorGraphicsManager VGView => GraphicsManager;

        public SchematicMap CurrentSchematic
        {
            get => Schematic;
            set => Schematic = value;
        }

        public SchematicMap MapFile => Schematic;

        /// <summary>The top-level elements of the map.</summary>
        public IEnumerable<Element> DataModel => Elements.Values;

        public List<Element> GetAllItems(bool grabFoVs = false) => GetAllElements(grabFoVs);

        public Element GetElementById(Guid id) => FindElement(id);

        protected override void RegisterKnownTypes(List<Type> types)
        {
            base.RegisterKnownTypes(types);
            AddKnownTypes(types);
        }

        protected virtual void AddKnownTypes(List<Type> knownTypes)
        {
        }

        protected override void OnSchematicChanging()
        {
            base.OnSchematicChanging();
            ResetCaches();
        }

        protected override void OnSchematicChanged()
        {
            base.OnSchematicChanged();
            PopulateLayers();
            InitializeMapState();
        }

        /// <summary>Points each loaded layer at its elements.</summary>
        protected virtual void PopulateLayers()
        {
            List<Element> elements = GetAllElements(false);
            foreach (LayerInfo layer in Layers)
            {
                layer.PopulateElementsFromIds(elements);
            }
        }

        protected virtual void ResetCaches()
        {
        }

        protected virtual void InitializeMapState()
        {
        }

        protected virtual void CleanStoredGuids()
        {
        }

        /// <summary>Builds the map's view again (what <see cref="InitializeMapState"/> does for a newly set map).</summary>
        public void ReloadView() => InitializeMapState();

        public virtual void RefreshLayers()
        {
        }

        public virtual void RunAutomaticUpdates()
        {
        }

        protected virtual void HandleRemovedElement(Element element)
        {
        }

        protected virtual void HandleRemovedGroup(Element group)
        {
        }

        protected virtual bool CanSelectElement(Element element) => IsElementVisible(element);

        /// <summary>Shows a layer in the view; the base <see cref="SchematicDocument.AddLayer"/> calls it for each new layer.</summary>
        protected new virtual void AddLayer(LayerInfo layerInfo)
        {
        }

        protected override void OnLayerAdded(LayerInfo layerInfo) => AddLayer(layerInfo);

        /// <summary>Shows an element in the view.</summary>
        public virtual void AddElement(Element element, Guid? elementGroupId = null)
        {
        }

        protected bool AddElementToMap(Element element) => base.AddElement(element);

        protected bool RemoveElementFromMap(Element element) => base.RemoveElement(element);

        public virtual ElementDetails CreateElementDetails(Element element) => base.GetElementDetails(element);

        public override ElementDetails GetElementDetails(Element element) => CreateElementDetails(element);

        public virtual void UpdateElementDetailsFromFormat(Element element, ElementFormat elementFormat) => base.ApplyElementFormat(element, elementFormat);

        public override void ApplyElementFormat(Element element, ElementFormat format) => UpdateElementDetailsFromFormat(element, format);

        public virtual void ApplyLayerFormat(LayerInfo layerInfo, LayerFormat layerFormat) => base.UpdateLayer(layerInfo, layerFormat);

        public override void UpdateLayer(LayerInfo layerInfo, LayerFormat layerFormat) => ApplyLayerFormat(layerInfo, layerFormat);

        public virtual void HandleDragFromJs(OnDoDragFromJsEventArgs e) => base.OnDoDragFromJs(e);

        public override void OnDoDragFromJs(OnDoDragFromJsEventArgs e) => HandleDragFromJs(e);

        protected virtual void ReleaseResources(bool disposing) => base.Dispose2(disposing);

        protected override void Dispose2(bool disposing) => ReleaseResources(disposing);

        /// <summary>Fills a view format from the element (the base's FillElementFormat).</summary>
        protected virtual void ApplyElementFormat(ElementFormat format, Element element) => base.FillElementFormat(format, element);

        protected override void FillElementFormat(ElementFormat format, Element element) => ApplyElementFormat(format, element);

        protected void SetLabelFormat(ElementFormat format, LabelElement element) => FillLabelFormat(format, element);

        protected void SetBitmapFormat(ElementFormat format, BitmapElement element) => FillBitmapFormat(format, element);

        protected ImageFormat SetBackgroundImageFormat() => CreateImageFormat();

        public List<Vec2D> GetVQMMapCoordinatesFromElementLocation(Element element, LocationConverter converter) => GetGpsPolygon(element, converter);
    }
}
