using DesignTools;
using IXLAVO.Integriti.Client.UI.Modules.Schematics;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Logging;
using Log = IXLAVO.Logging.Log;


namespace App.Schematics
{
    public class LayerListControl : DevExpress.XtraEditors.XtraUserControl
    {
        BrowserHostedControl m_document;
        LayerContainer m_schematicRepo;
        LayerFormat m_defaultLayerFormat;

        uint m_elementEditorLayout = 10;

        /// <summary>
        /// Constructor
        /// </summary>
        public LayerListControl()
        {
            InitializeComponent();
            foreach (ElementTypes type in Enum.GetValues(typeof(ElementTypes)))
            {
                m_comboboxIcon.Items.Add(new ImageComboBoxItem(Misc.Description(type), type, GetImageValue(type)));
            }
        }

        public BrowserHostedControl Document
        {
            get { return m_document; }
            set 
            {
                ConnectEvents_Remove();
                m_document = value;                
                ConnectEvents();
            }
        }

        private int GetImageValue(ElementTypes type)
        {
            switch (type)
            {
                case ElementTypes.RectangleShapeElement:
                    return 1;
                case ElementTypes.LabelElement:
                    return 7;
                case ElementTypes.EllipseShapeElement:
                    return 2;
                case ElementTypes.LineShapeElement:
                    return 3;
                case ElementTypes.MultiSegmentLineShapeElement:
                    return 4;
                case ElementTypes.IconElement:
                    return 6;
                case ElementTypes.FreeFormShapeElement:
                    return 5;
                case ElementTypes.BitmapElement:
                    return 8;
                case ElementTypes.GroupElement:
                    return 9;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Clean up. Tidy purge.
        /// </summary>
        private void ConnectEvents_Remove()
        {
            if (m_document == null) return;
            m_document.OnMapChanged -= m_entityController_Initialised;
        }

        /// <summary>
        /// Just connect to the event that tells the layers dialog stuff was loaded and is available
        /// </summary>
        private void ConnectEvents()
        {
            if (Document == null) return;
         
            if (m_schematicRepo != null)
            {
                m_schematicRepo.LayerPropertiesChanged -= m_schematicRepo_LayerPropertyUpdated;
                m_schematicRepo.LayersChanged -= m_schematicRepo_LayerPropertyListUpdated;
                m_schematicRepo = null;
            }

            // when the schematic repository is first loaded we can rebuild all our stuff
            m_document.OnMapChanged += m_entityController_Initialised;
        }

        /// <summary>
        /// setup our repository dependant events
        /// </summary>
        private void ConnectEventsRepository()
        {
            LayerContainer schematicRepo = m_document.SchematicRepository;
            if (schematicRepo == null) return;

            m_schematicRepo = schematicRepo;
            m_schematicRepo.LayerPropertiesChanged += m_schematicRepo_LayerPropertyUpdated;
            m_schematicRepo.LayersChanged += m_schematicRepo_LayerPropertyListUpdated;
        }

        /// <summary>
        /// When the properties of a layer were updated we need to update the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_schematicRepo_LayerPropertyUpdated(object sender, LayerContainer.LayerPropertiesChangedEventArgs e)
        {

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => m_schematicRepo_LayerPropertyUpdated(sender, e)));
            }
            else
            {
                try
                {
                    linkedItemsView.RefreshData();

                    int modIndex = m_schematicRepo.Layers.FindIndex(x => x.ID == e.LayerInfo.ID);
                    if (modIndex < 0) return;

                    // update our row selections
                    m_schematicLayerInfosBindingSource.Position = modIndex;

                    if (!e.LayerFormat.ElementListUpdatesAvailable() || !linkedItemsView.GetMasterRowExpanded(modIndex))
                        return;

                    // if an element list was updated and the row is expanded, collapse and expand the row
                    linkedItemsView.BeginUpdate();
                    linkedItemsView.CollapseMasterRow(modIndex);
                    linkedItemsView.ExpandMasterRow(modIndex);
                    linkedItemsView.EndUpdate();

                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, "Could not update Layer List on LayerProperty update event.");
                }
            }
        }

        /// <summary>
        /// When the LayerInfoList property has been updated we refresh our list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_schematicRepo_LayerPropertyListUpdated(object sender, EventArgs e)
        {
            m_schematicLayerInfosBindingSource.ResetBindings(false);
        }

        private void UpdateLayers()
        {          
            LayerContainer schematicRepo = m_document.SchematicRepository;
            if (schematicRepo == null) return;

            BindingList<SchematicLayerInfo> layerInfos = new BindingList<SchematicLayerInfo>(new ListAdapter<LayerInfo, SchematicLayerInfo>(schematicRepo.Layers));
            
            m_schematicLayerInfosBindingSource.DataSource = layerInfos;
        }

        /// <summary>
        /// Add item click event to add a new empty layer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (m_document?.SchematicRepository == null) return;

            SchematicLayerInfo newLayer = new SchematicLayerInfo(GetNextAvailableLayerPosition())
            {
                Name = "New Layer",
                Visible = true,
                PreviewVisibility = true
            };

            new RemoveFromLayerAction(newLayer).Execute(Document);

            linkedItemsView.RefreshData();
            UpdateButtonsEnabled();
        }

        /// <summary>
        /// Gets the lowest non-negative layer id not in use by the layers
        /// </summary>
        /// <returns></returns>
        private int GetNextAvailableLayerPosition()
        {
            int index = 0;
            while (m_document.SchematicRepository.Layers.Any(x => x.ID == index)) index += 1;
            return index;
        }

        /// <summary>
        /// On the remove button click event do the associated remove operation with the selected list we have here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SchematicLayerInfo si = linkedItemsView.GetFocusedRow() as SchematicLayerInfo;
            
            // Close any open editor
            linkedItemsView.CloseEditor();

            if (si != null)
            {
                new AddToLayerAction2(si).Execute(Document);
            }

            linkedItemsView.RefreshData();
            UpdateButtonsEnabled();
        }

        private void linkButtonEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

            var edit = (IRHyperlinkEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
            }
            else
            {
                edit.EditValue = FindEntityForm.SelectObject<SchematicMapLayer>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            }
        }

        private void m_gridView_RowClick(object sender, RowClickEventArgs e)
        {
            if (m_document?.SchematicRepository == null) return;

            Element element = null;

            //wrap this in a try as we need something triggering (like a resize event) to have the grid keep track of focused row
            // but we try to ctach it at this stage so it isn't an issue
            try
            {
                int rowHandle = e.RowHandle;

                var view = (GridView)sender;

                // Sanity check.
                if (!(view.DataSource is IList dataSource)) return;

                // Get the source data item that corresponds to the row click
                if (rowHandle < dataSource.Count)
                {
                    element = (Element)dataSource[rowHandle];
                }
            } 
            catch (Exception)
            {
                return;
            }
            
            if (element != null)
            {
                // highlight the element
                m_schematicRepo.ZoomToElement(element, m_elementEditorLayout);
            }
        }

        public void ReloadElements()
        {
            m_gridCtrl.RefreshDataSource();
        }

        void m_entityController_Initialised(object sender, EventArgs e)
        {
            ConnectEventsRepository();
            UpdateLayers();
        }

        private void m_gridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
        }

        private void m_gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // update name into the schematicrepo when a new value is added
            if (e.Column == colName)
            {
                if (m_defaultLayerFormat == null) return;

                SchematicLayerInfo layer = linkedItemsView.GetFocusedRow() as SchematicLayerInfo;

                LayerFormat newLayerFormat = new LayerFormat() { Name = layer.Name };

                ModifyLayer(new LayerVisibilityCommand(m_schematicRepo, layer, m_defaultLayerFormat, newLayerFormat));
            }
        }

        private void m_HyperLinkEditAssociatedObject_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var edit = (IRHyperlinkEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
            }
            else
            {
                edit.EditValue = FindEntityForm.SelectObject<SchematicMapLayer>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            }

            SchematicLayerInfo layer = linkedItemsView.GetFocusedRow() as SchematicLayerInfo;

            LayerLinkEdit oldLayerFormat = new LayerLinkEdit() { Name = layer.Name, AssociatedLayerItem = new LayerLinkEdit.LayerItemReference(layer.AssociatedLayerTypedId) };
            linkedItemsView.CloseEditor();

            LayerLinkEdit newLayerFormat = new LayerLinkEdit() { Name = layer.Name, AssociatedLayerItem = new LayerLinkEdit.LayerItemReference(layer.AssociatedLayerTypedId) };

            ModifyLayer(new LayerVisibilityCommand(m_schematicRepo, layer, oldLayerFormat, newLayerFormat));
        }

        private void m_CheckEditDefaultVisibility_CheckedChanged(object sender, EventArgs e)
        {
            if (!(sender is CheckEdit checkEdit)) return;

            SchematicLayerInfo layer = linkedItemsView.GetFocusedRow() as SchematicLayerInfo;


            LayerFormat oldLayerFormat = new LayerFormat() { DefaultVisibility = layer.Visible };
            linkedItemsView.CloseEditor();

            LayerFormat newLayerFormat = new LayerFormat() { DefaultVisibility = layer.Visible };

            ModifyLayer(new LayerVisibilityCommand(m_schematicRepo, layer, oldLayerFormat, newLayerFormat));

        }

        private void m_CheckEditPreviewVisibility_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit checkEdit = sender as CheckEdit;

            if (checkEdit == null) return;

            SchematicLayerInfo layer = linkedItemsView.GetFocusedRow() as SchematicLayerInfo;

            m_schematicRepo.UpdateLayer(layer, new LayerFormat() { IsVisible = (bool)checkEdit.EditValue });
            
            linkedItemsView.CloseEditor();
        }


        private void m_TextEditName_EditValueChanged(object sender, EventArgs e)
        {
            if (!(sender is TextEdit textEdit)) return;

            SchematicLayerInfo layer = linkedItemsView.GetFocusedRow() as SchematicLayerInfo;

            m_defaultLayerFormat = new LayerFormat() { Name = layer.Name };
        }

        private void barButtonMoveUp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int index = linkedItemsView.GetFocusedDataSourceRowIndex();
            if (index > 0)
            {
                
                SwapRows(index, index - 1);
                
            }
        }

        private void barButtonMoveDown_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int index = linkedItemsView.GetFocusedDataSourceRowIndex();
            if (index < m_schematicLayerInfosBindingSource.Count - 1)
            {
                SwapRows(index, index + 1);
            }
        }

        private void SwapRows(int indexToRemove, int indexToAdd)
        {

            if (m_schematicRepo == null) return;

            if (indexToRemove < 0 || indexToAdd < 0) return;

            var row = m_schematicLayerInfosBindingSource[indexToRemove];

            if (row is SchematicLayerInfo item)
            {
                LayerFormat oldReOrder = new LayerFormat() { Index = indexToRemove };
                LayerFormat newReOrder = new LayerFormat() { Index = indexToAdd };

                ModifyLayer(new LayerVisibilityCommand(m_schematicRepo, item, oldReOrder, newReOrder));

                m_schematicLayerInfosBindingSource.RemoveAt(indexToRemove);
                m_schematicLayerInfosBindingSource.Insert(indexToAdd, row);
                m_schematicLayerInfosBindingSource.Position = indexToAdd;
                UpdateButtonsEnabled();
            }
        }

        private void ModifyLayer(LayerVisibilityCommand command)
        {
            m_document.History.Do(command);
        }

        private void m_gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            UpdateButtonsEnabled();
        }

        private void UpdateButtonsEnabled()
        {
            int count = m_schematicLayerInfosBindingSource.Count;
            int index = linkedItemsView.GetFocusedDataSourceRowIndex();
            barButtonMoveUp.Enabled = index > 0;
            barButtonMoveDown.Enabled = index >= 0 && index != count - 1;
            btnRemove.Enabled = index >= 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayerListControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.m_elementsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colElementTypeIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_comboboxIcon = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.colElementDetailsDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colElementDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colElementTypeDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gridCtrl = new DevExpress.XtraGrid.GridControl();
            this.m_schematicLayerInfosBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.linkedItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLayerObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_HyperLinkEditAssociatedObject = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_TextEditName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colVisible = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_CheckEditDefaultVisibility = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colPreviewVisibility = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_CheckEditPreviewVisibility = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.toolsBar = new DevExpress.XtraBars.Bar();
            this.barButtonMoveUp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonMoveDown = new DevExpress.XtraBars.BarButtonItem();
            this.btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemove = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.statusBar = new DevExpress.XtraBars.Bar();
            ((System.ComponentModel.ISupportInitialize)(this.m_elementsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboboxIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_schematicLayerInfosBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_HyperLinkEditAssociatedObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TextEditName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_CheckEditDefaultVisibility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_CheckEditPreviewVisibility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_elementsView
            // 
            this.m_elementsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colElementTypeIcon,
            this.colElementDetailsDescription,
            this.colElementDescription,
            this.colElementTypeDescription});
            this.m_elementsView.GridControl = this.m_gridCtrl;
            this.m_elementsView.Name = "gridView2";
            this.m_elementsView.OptionsBehavior.Editable = false;
            this.m_elementsView.OptionsBehavior.ReadOnly = true;
            this.m_elementsView.OptionsCustomization.AllowFilter = false;
            this.m_elementsView.OptionsCustomization.AllowGroup = false;
            this.m_elementsView.OptionsCustomization.AllowSort = false;
            this.m_elementsView.OptionsFilter.AllowFilterEditor = false;
            this.m_elementsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_elementsView.OptionsView.ShowGroupPanel = false;
            this.m_elementsView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.m_gridView_RowClick);
            // 
            // colElementTypeIcon
            // 
            this.colElementTypeIcon.Caption = TS.Translate(" ");
            this.colElementTypeIcon.ColumnEdit = this.m_comboboxIcon;
            this.colElementTypeIcon.FieldName = "ElementType";
            this.colElementTypeIcon.Name = "colElementTypeIcon";
            this.colElementTypeIcon.Visible = true;
            this.colElementTypeIcon.VisibleIndex = 0;
            this.colElementTypeIcon.Width = 20;
            // 
            // m_comboboxIcon
            // 
            this.m_comboboxIcon.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_comboboxIcon.Name = "m_comboboxIcon";
            this.m_comboboxIcon.SmallImages = this.m_imageCollection;
            // 
            // m_imageCollection
            // 
            this.m_imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageCollection.ImageStream")));
            this.m_imageCollection.Images.SetKeyName(0, "DBEdit_Unknown_16x16.png");
            this.m_imageCollection.Images.SetKeyName(1, "Design_Rectangle_16x16.png");
            this.m_imageCollection.Images.SetKeyName(2, "Design_Ellipse_16x16.png");
            this.m_imageCollection.Images.SetKeyName(3, "Design_Line_16x16.png");
            this.m_imageCollection.Images.SetKeyName(4, "Design_Multisegment_Line_16x16.png");
            this.m_imageCollection.Images.SetKeyName(5, "Design_Freeform_16x16.png");
            this.m_imageCollection.Images.SetKeyName(6, "Design_Icon_16x16.png");
            this.m_imageCollection.Images.SetKeyName(7, "Design_Text_16x16.png");
            this.m_imageCollection.Images.SetKeyName(8, "Design_Image_16x16.png");
            this.m_imageCollection.Images.SetKeyName(9, "DBEdit_Group_16x16.png");
            // 
            // colElementDetailsDescription
            // 
            this.colElementDetailsDescription.Caption = TS.Translate("Linked Item");
            this.colElementDetailsDescription.FieldName = "ElementDetailsDescription";
            this.colElementDetailsDescription.Name = "colElementDetailsDescription";
            this.colElementDetailsDescription.OptionsColumn.ReadOnly = true;
            this.colElementDetailsDescription.Visible = true;
            this.colElementDetailsDescription.VisibleIndex = 1;
            this.colElementDetailsDescription.Width = 217;
            // 
            // colElementDescription
            // 
            this.colElementDescription.Caption = TS.Translate("Description");
            this.colElementDescription.FieldName = "Description";
            this.colElementDescription.Name = "colElementDescription";
            this.colElementDescription.Visible = true;
            this.colElementDescription.VisibleIndex = 2;
            this.colElementDescription.Width = 772;
            // 
            // colElementTypeDescription
            // 
            this.colElementTypeDescription.Caption = TS.Translate("Element Type");
            this.colElementTypeDescription.FieldName = "ElementTypeDescription";
            this.colElementTypeDescription.Name = "colElementTypeDescription";
            this.colElementTypeDescription.OptionsColumn.ReadOnly = true;
            // 
            // m_gridCtrl
            // 
            this.m_gridCtrl.DataSource = this.m_schematicLayerInfosBindingSource;
            this.m_gridCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.m_elementsView;
            gridLevelNode1.RelationName = "Elements";
            this.m_gridCtrl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.m_gridCtrl.Location = new System.Drawing.Point(0, 24);
            this.m_gridCtrl.MainView = this.linkedItemsView;
            this.m_gridCtrl.MenuManager = this.barManager1;
            this.m_gridCtrl.Name = "m_gridCtrl";
            this.m_gridCtrl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_CheckEditDefaultVisibility,
            this.m_comboboxIcon,
            this.m_CheckEditPreviewVisibility,
            this.m_TextEditName,
            this.m_HyperLinkEditAssociatedObject});
            this.m_gridCtrl.Size = new System.Drawing.Size(434, 234);
            this.m_gridCtrl.TabIndex = 4;
            this.m_gridCtrl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.linkedItemsView,
            this.m_elementsView});
            // 
            // linkedItemsView
            // 
            this.linkedItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLayerObject,
            this.colName,
            this.colVisible,
            this.colPreviewVisibility});
            this.linkedItemsView.GridControl = this.m_gridCtrl;
            this.linkedItemsView.Name = "gridView1";
            this.linkedItemsView.OptionsCustomization.AllowFilter = false;
            this.linkedItemsView.OptionsCustomization.AllowGroup = false;
            this.linkedItemsView.OptionsCustomization.AllowSort = false;
            this.linkedItemsView.OptionsFilter.AllowFilterEditor = false;
            this.linkedItemsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.linkedItemsView.OptionsView.ShowGroupPanel = false;
            this.linkedItemsView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_gridView_FocusedRowChanged);
            this.linkedItemsView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.m_gridView_CellValueChanged);
            this.linkedItemsView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.m_gridView_CustomRowFilter);
            // 
            // colLayerObject
            // 
            this.colLayerObject.Caption = TS.Translate("Associated Layer");
            this.colLayerObject.ColumnEdit = this.m_HyperLinkEditAssociatedObject;
            this.colLayerObject.FieldName = "AssociatedLayer";
            this.colLayerObject.Name = "colLayerObject";
            this.colLayerObject.Visible = true;
            this.colLayerObject.VisibleIndex = 0;
            this.colLayerObject.Width = 187;
            // 
            // m_HyperLinkEditAssociatedObject
            // 
            this.m_HyperLinkEditAssociatedObject.AutoHeight = false;
            this.m_HyperLinkEditAssociatedObject.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.m_HyperLinkEditAssociatedObject.Name = "m_HyperLinkEditAssociatedObject";
            this.m_HyperLinkEditAssociatedObject.ReadOnly = false;
            this.m_HyperLinkEditAssociatedObject.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_HyperLinkEditAssociatedObject_ButtonPressed);
            // 
            // colName
            // 
            this.colName.ColumnEdit = this.m_TextEditName;
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 125;
            // 
            // m_TextEditName
            // 
            this.m_TextEditName.AutoHeight = false;
            this.m_TextEditName.Name = "m_TextEditName";
            this.m_TextEditName.EditValueChanged += new System.EventHandler(this.m_TextEditName_EditValueChanged);
            // 
            // colVisible
            // 
            this.colVisible.Caption = TS.Translate("Default Visibility");
            this.colVisible.ColumnEdit = this.m_CheckEditDefaultVisibility;
            this.colVisible.FieldName = "Visible";
            this.colVisible.Name = "colVisible";
            this.colVisible.ToolTip = "Default Visibility of Layer in Viewer";
            this.colVisible.Visible = true;
            this.colVisible.VisibleIndex = 2;
            this.colVisible.Width = 33;
            // 
            // m_CheckEditDefaultVisibility
            // 
            this.m_CheckEditDefaultVisibility.AutoHeight = false;
            this.m_CheckEditDefaultVisibility.Name = "m_CheckEditDefaultVisibility";
            this.m_CheckEditDefaultVisibility.CheckedChanged += new System.EventHandler(this.m_CheckEditDefaultVisibility_CheckedChanged);
            // 
            // colPreviewVisibility
            // 
            this.colPreviewVisibility.Caption = TS.Translate("Preview Visibility");
            this.colPreviewVisibility.ColumnEdit = this.m_CheckEditPreviewVisibility;
            this.colPreviewVisibility.FieldName = "PreviewVisibility";
            this.colPreviewVisibility.Name = "colPreviewVisibility";
            this.colPreviewVisibility.Visible = true;
            this.colPreviewVisibility.VisibleIndex = 3;
            this.colPreviewVisibility.Width = 40;
            // 
            // m_CheckEditPreviewVisibility
            // 
            this.m_CheckEditPreviewVisibility.AutoHeight = false;
            this.m_CheckEditPreviewVisibility.Name = "m_CheckEditPreviewVisibility";
            this.m_CheckEditPreviewVisibility.CheckedChanged += new System.EventHandler(this.m_CheckEditPreviewVisibility_CheckedChanged);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolsBar});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAdd,
            this.btnRemove,
            this.barButtonMoveUp,
            this.barButtonMoveDown});
            this.barManager1.MaxItemId = 4;
            // 
            // toolsBar
            // 
            this.toolsBar.BarName = "Tools";
            this.toolsBar.DockCol = 0;
            this.toolsBar.DockRow = 0;
            this.toolsBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolsBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonMoveUp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonMoveDown),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAdd, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemove)});
            this.toolsBar.OptionsBar.AllowQuickCustomization = false;
            this.toolsBar.OptionsBar.DisableClose = true;
            this.toolsBar.OptionsBar.DisableCustomization = true;
            this.toolsBar.OptionsBar.DrawDragBorder = false;
            this.toolsBar.OptionsBar.UseWholeRow = true;
            this.toolsBar.Text = TS.Translate("Tools");
            // 
            // barButtonMoveUp
            // 
            this.barButtonMoveUp.Caption = TS.Translate("Move Up");
            this.barButtonMoveUp.Enabled = false;
            this.barButtonMoveUp.Id = 2;
            this.barButtonMoveUp.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonMoveUp.ImageOptions.SvgImage")));
            this.barButtonMoveUp.Name = "barButtonMoveUp";
            toolTipTitleItem1.Text = TS.Translate("Move Up");
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = TS.Translate("Move The Selected Layer Up");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.barButtonMoveUp.SuperTip = superToolTip1;
            this.barButtonMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonMoveUp_ItemClick);
            // 
            // barButtonMoveDown
            // 
            this.barButtonMoveDown.Caption = TS.Translate("Move Down");
            this.barButtonMoveDown.Enabled = false;
            this.barButtonMoveDown.Id = 3;
            this.barButtonMoveDown.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonMoveDown.ImageOptions.SvgImage")));
            this.barButtonMoveDown.Name = "barButtonMoveDown";
            toolTipTitleItem2.Text = TS.Translate("Move Down");
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = TS.Translate("Move The Selected Layer Down");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.barButtonMoveDown.SuperTip = superToolTip2;
            this.barButtonMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonMoveDown_ItemClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = TS.Translate("Add");
            this.btnAdd.Id = 0;
            this.btnAdd.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnAdd.ImageOptions.SvgImage")));
            this.btnAdd.Name = "btnAdd";
            toolTipTitleItem3.Text = TS.Translate("Add Layer");
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = TS.Translate("Add A New Empty Layer");
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.btnAdd.SuperTip = superToolTip3;
            this.btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAdd_ItemClick);
            // 
            // btnRemove
            // 
            this.btnRemove.Caption = TS.Translate("Remove");
            this.btnRemove.Enabled = false;
            this.btnRemove.Id = 1;
            this.btnRemove.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnRemove.ImageOptions.SvgImage")));
            this.btnRemove.Name = "btnRemove";
            toolTipTitleItem4.Text = TS.Translate("Remove Layer");
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = TS.Translate("Remove The Selected Layer");
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.btnRemove.SuperTip = superToolTip4;
            this.btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemove_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(434, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 258);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(434, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 234);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(434, 24);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 234);
            // 
            // statusBar
            // 
            this.statusBar.BarName = "Status bar";
            this.statusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.statusBar.DockCol = 0;
            this.statusBar.DockRow = 0;
            this.statusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.statusBar.OptionsBar.AllowQuickCustomization = false;
            this.statusBar.OptionsBar.DrawDragBorder = false;
            this.statusBar.OptionsBar.UseWholeRow = true;
            this.statusBar.Text = TS.Translate("Status bar");
            // 
            // LayerListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gridCtrl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlLayerList";
            this.Size = new System.Drawing.Size(434, 258);
            ((System.ComponentModel.ISupportInitialize)(this.m_elementsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboboxIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_schematicLayerInfosBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_HyperLinkEditAssociatedObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TextEditName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_CheckEditDefaultVisibility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_CheckEditPreviewVisibility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Bar statusBar;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar toolsBar;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraBars.BarButtonItem btnRemove;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.GridControl m_gridCtrl;
        private DevExpress.XtraGrid.Views.Grid.GridView linkedItemsView;
        private System.Windows.Forms.BindingSource m_schematicLayerInfosBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colVisible;
        private DevExpress.XtraGrid.Columns.GridColumn colLayerObject;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_CheckEditDefaultVisibility;
        private DevExpress.XtraGrid.Views.Grid.GridView m_elementsView;
        private DevExpress.XtraGrid.Columns.GridColumn colElementTypeDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colElementDetailsDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colElementDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colElementTypeIcon;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_comboboxIcon;
        private DevExpress.Utils.ImageCollection m_imageCollection;
        private DevExpress.XtraGrid.Columns.GridColumn colPreviewVisibility;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_CheckEditPreviewVisibility;
        private DevExpress.XtraBars.BarButtonItem barButtonMoveUp;
        private DevExpress.XtraBars.BarButtonItem barButtonMoveDown;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit m_TextEditName;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_HyperLinkEditAssociatedObject;
    }
}
