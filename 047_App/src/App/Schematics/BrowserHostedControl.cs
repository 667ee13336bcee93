using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DesignTools;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Integriti.VectorGraphics.Formats;

namespace App.Schematics
{
    /// <summary>
    /// The browser-hosted map view that holds the map documents (<see cref="LayerContainer"/>s). It is
    /// 028's <see cref="VectorDocumentViewBase"/> under the names the map screens use; its documents
    /// are its layers.
    /// </summary>
    public abstract class BrowserHostedControl : VectorDocumentViewBase
    {
        public override bool CanHandleKeys => true;

        public ObservableCollection<SchematicDocument> Layers => Documents;

        public ObservableCollection<SchematicDocument> SchematicMapSubControls => Documents;

        public SchematicDocument ElementsManager => CurrentDocument;

        /// <summary>The current map document as the map screens' document type.</summary>
        public LayerContainer SchematicRepository => CurrentDocument as LayerContainer;

        /// <summary>The map documents the view holds.</summary>
        public System.Collections.Generic.IEnumerable<LayerContainer> Content => System.Linq.Enumerable.OfType<LayerContainer>(Documents);

        /// <summary>The document shown on top (the first one).</summary>
        public SchematicDocument Overlay => CurrentDocument;

        public ApplicationFormat.ShowTooltips TooltipSettings => TooltipMode;

        public ApplicationFormat.ShowFovs ShowFOVs => FovMode;

        public virtual bool IsLoadDeferred => false;

        public virtual bool IsEditMode => false;

        /// <summary>Whether the view's maps can have their elements put on layers.</summary>
        public virtual bool SupportsLayers => false;

        /// <summary>Raised when a map has been loaded into the view.</summary>
        public event EventHandler OnMapChanged;

        /// <summary>Raised with the selection of a document as sender when that selection changes.</summary>
        public event EventHandler OnObjectDoubleClicked;

        public event EventHandler<Guid> ElementAdded;

        public event EventHandler<Guid> ElementRemoved;

        public event EventHandler OnElementsDeSelected
        {
            add => SelectionCleared += value;
            remove => SelectionCleared -= value;
        }

        public event EventHandler<ToolStripItemCollection> OnContextMenu
        {
            add => ContextMenuOpening += value;
            remove => ContextMenuOpening -= value;
        }

        public event EventHandler OnDisplayed
        {
            add => MouseClicked += value;
            remove => MouseClicked -= value;
        }

        public event EventHandler<ElementsSelectedFromJSArgs> OnElementsSelected
        {
            add => ElementsChosen += value;
            remove => ElementsChosen -= value;
        }

        public event EventHandler OnEntityDoubleClicked
        {
            add => MouseReleased += value;
            remove => MouseReleased -= value;
        }

        public virtual void SetSchematic(Schematic schematic)
        {
        }

        protected override void OnBrowserReady(object sender, EventArgs e) => OnBrowserLoaded(sender, e);

        protected virtual void OnBrowserLoaded(object sender, EventArgs e) => base.OnBrowserReady(sender, e);

        protected virtual void LoadMap(SchematicMap map) => OnSchematicLoaded(map);

        /// <summary>Called with each map loaded into the view (028's <see cref="VectorDocumentViewBase.OnSchematicLoaded"/> for a map).</summary>
        protected virtual void OnSchematicLoaded(SchematicMap schematicMap) => base.OnSchematicLoaded(schematicMap);

        protected virtual void ShowMap(SchematicMap schematicMap)
        {
        }

        /// <summary>Called by subclasses once a map has been loaded.</summary>
        protected virtual void TryLoadMap() => OnMapChanged?.Invoke(this, EventArgs.Empty);

        protected virtual void StartMapGroupLoader() => OnMapChanged?.Invoke(this, EventArgs.Empty);

        protected void ClearLayers() => ClearDocuments();

        protected void ClearMaps() => ClearDocuments();

        protected override void DisposeDocument(SchematicDocument document)
        {
            if (document is LayerContainer layer)
            {
                RemoveElement(layer);
            }
            else
            {
                base.DisposeDocument(document);
            }
        }

        protected virtual void RemoveElement(LayerContainer layer) => base.DisposeDocument(layer);

        public void RefreshTable() => RefreshElementDetails();

        protected virtual void OnElementAdded(object sender, Guid id) => ElementAdded?.Invoke(sender, id);

        protected virtual void OnElementRemoved(object sender, Guid id) => ElementRemoved?.Invoke(sender, id);

        protected virtual void OnSelectionChanged(object sender, EventArgs e) => OnObjectDoubleClicked?.Invoke(sender, e);
    }
}
