/*
 * Provides an editor panel that links a schematic element to database objects and presenters,
 * either as one linked item with one presenter or as a multi-item element with a presenter and a
 * grid of keyed items. LoadElement binds the element's SchematicElementDetails to the editors
 * while suppressUpdates blocks the change handlers. After that, each user edit snapshots the
 * linked-item format, changes the details and records an ElementFormatCommand in
 * ParentView.History. When the parent's map control is a SchematicElementMapper, it is told about
 * the changed element through OnElementAdded.
 */
using DesignTools;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.VectorGraphics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.Integriti.Design.Elements;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;

namespace App.Schematics
{
    public class LinkedItemsControl : DevExpress.XtraEditors.XtraUserControl
    {
        public LinkedItemsControl()
        {
            InitializeComponent();
        }

        private Element element;

        /// <summary>
        /// Returns the element most recently passed to LoadElement. ApplyPresenterHistory uses it
        /// as the target of each recorded command.
        /// </summary>
        public Element Element2
        {
            get { return element; }
        }

        /// <summary>
        /// This is null when no element is loaded or its details are not SchematicElementDetails.
        /// Every handler that dereferences it depends on that.
        /// </summary>
        public SchematicElementDetails SchematicDetails
        {
            get { return element?.ElementDetails as SchematicElementDetails; }
        }

        private SchematicContextMenuTool parentView;

        /// <summary>
        /// Kept out of designer serialization, so the owner must assign it in code. The history and
        /// mapper calls below dereference it without a null check.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SchematicContextMenuTool ParentView
        {
            get { return parentView; }
            set { parentView = value; }
        }

        public void LoadElement(Element element)
        {
            this.element = element;
            
            // With no schematic details there is nothing to bind, so only the "No Element
            // Selected" label is shown.
            if (SchematicDetails == null)
            {
                 emptySelectionLayoutItem.Visibility = LayoutVisibility.Always;
                 mainGroup.Visibility = LayoutVisibility.Never;
                return;
            }
            
            
            emptySelectionLayoutItem.Visibility = LayoutVisibility.Never;
            mainGroup.Visibility = LayoutVisibility.Always;
            
            // suppressUpdates keeps the change handlers from changing the element or recording an
            // undo command while the binding pushes the loaded element's values into the editors.
            suppressUpdates = true;
            elementBindingSource.DataSource = SchematicDetails;
            elementBindingSource.ResetBindings(false);
            // A presenter can only be chosen once a linked object exists.
            presenterEditor.Enabled = SchematicDetails.AssociatedObjectTypedId != null;
            // IsAssignableFrom returns false for a null type, so an element with no associated
            // object hides the summary option.
            includeInSummaryLayoutItem.Visibility = typeof (SchematicMap).IsAssignableFrom(SchematicDetails.AssociatedObjectTypedId?.Type) ? LayoutVisibility.Always : LayoutVisibility.Never;
            // The binding has just set multiItemCheck from IsMultiItem, so its Checked value
            // selects which group to show.
            ChangeMultiItemElement(multiItemCheck.Checked);
            suppressUpdates = false;
        }

        /// <summary>
        /// True only while LoadElement fills the editors. Handlers that check it return early, so
        /// loading records no history.
        /// </summary>
        private bool suppressUpdates = false;

        /// <summary>
        /// The format snapshot taken by CacheOriginalAssociatedObject before an edit. It is the
        /// undo state of the next command.
        /// </summary>
        private LinkedItemFormat originalFormat;

        private LinkedItemFormat updatedFormat;

        /// <summary>
        /// Syncs the group visibility with the check box when the control first loads, before any
        /// element may have been loaded.
        /// </summary>
        private void ControlLoaded(object sender, EventArgs e)
        {
            ChangeMultiItemElement(multiItemCheck.Checked);
        }

        private void LinkedItemChanging(object sender, ChangingEventArgs e)
        {
            if (SchematicDetails == null || suppressUpdates) return;
            
            // oldel receives the incoming value (e.NewValue) and newel the outgoing one, so the
            // checks below test the value being set.
            var newel = e.OldValue as DBObject;
            var oldel = e.NewValue as DBObject;

            // Clearing the linked item also clears the presenter and hides the summary option.
            if (oldel == null)
            {
                presenterEditor.EditValue   = null;
                includeInSummaryLayoutItem.Visibility     = LayoutVisibility.Never;
                return;
            }

            // Replacing an object with another of the same runtime type keeps the current
            // presenter.
            if (newel != null && newel.GetType() == oldel.GetType())
            {
                return;
            }
            
            // A new type needs a presenter found for that object. FormItemCacheBeforeChanging
            // takes the "after" snapshot later, so this presenter ends up in the recorded command.
            SchematicDetails.ElementPresenter = SchematicContextMenuTool.FindPresenter(oldel);
            presenterEditor.Refresh();
            
            if (oldel is SchematicMap)
            {
                includeInSummaryLayoutItem.Visibility     = LayoutVisibility.Always;
            }
        }

        private void LinkedItemButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Delete clears the link through the same snapshot, set and record path as a
            // selection. Control then reaches the Ellipsis test below and returns.
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                CacheOriginalAssociatedObject();
                linkedItemEditor.EditValue = null;
                FormItemCacheBeforeChanging();
            }

            if (SchematicDetails == null || e.Button.Kind != ButtonPredefines.Ellipsis)
                return;
            
            // Looks up the property descriptor named by the editor's first binding
            // ("AssociatedObject"). This lets the picker know which type of object to offer.
            var prop = TypeDescriptor.GetProperties(SchematicDetails)[linkedItemEditor.DataBindings[0].BindingMemberInfo.BindingField];
            object value;
            
            // Nothing changes if the property is missing or the user cancels the picker.
            if (prop == null ||
                !FindEntityForm.SelectObject(prop, out value, null, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
                return;
            CacheOriginalAssociatedObject();
            linkedItemEditor.EditValue = value;
            FormItemCacheBeforeChanging();
        }
        
        /// <summary>
        /// Every linked-item edit follows the same order: the caller snapshots the format before it
        /// sets the editor, then this applies the change and pushes a command holding both
        /// snapshots. Taking the snapshot after the editor change would miss the presenter that
        /// LinkedItemChanging sets, so undo could not restore it.
        /// </summary>
        private void FormItemCacheBeforeChanging()
        {
            SchematicDetails.AssociatedObject = linkedItemEditor.EditValue as DBObject;
            presenterEditor.Enabled = SchematicDetails.AssociatedObjectTypedId != null;
            ApplyPresenterHistory();
            
            // Only a SchematicElementMapper map control is notified. Any other control just keeps
            // the updated details.
            if (!(ParentView.SchematicMapControl is SchematicElementMapper mapper))
            {
                return;
            }
            
            mapper.OnElementAdded(element);
        }
        
        private void LinkedItemChanged(object sender, EventArgs e)
        {
            // Reflects the presenter that LinkedItemChanging may have just assigned.
            presenterEditor.EditValue = SchematicDetails?.ElementPresenter;
        }

        private void MultiItemCheckedChanged(object sender, EventArgs e)
        {
            // Loading toggles the check through the binding. That must not write back or record
            // history.
            if (suppressUpdates) return;
            
            CacheOriginalAssociatedObject();
            SchematicDetails.IsMultiItem = multiItemCheck.Checked;
            ApplyPresenterHistory();
            ChangeMultiItemElement(multiItemCheck.Checked);
            
            if (!(ParentView.SchematicMapControl is SchematicElementMapper mapper))
            {
                return;
            }
            
            mapper.OnElementAdded(element);
        }
        
        /// <summary>
        /// Exactly one of the single-item and multi-item groups is visible. BeginUpdate/EndUpdate
        /// group both visibility changes into one layout update.
        /// </summary>
        private void ChangeMultiItemElement(bool multiItem)
        {
            singleItemGroup.BeginUpdate();
            multiItemGroup.BeginUpdate();
            singleItemGroup.Visibility = multiItem ? LayoutVisibility.Never : LayoutVisibility.Always;
            multiItemGroup.Visibility = multiItem ? LayoutVisibility.Always : LayoutVisibility.Never;
            singleItemGroup.EndUpdate();
            multiItemGroup.EndUpdate();
        }

        /// <summary>
        /// Handles the Delete and Ellipsis buttons of the grid's associated-object cell. The edit
        /// applies to the current row of linkedItemsBindingSource. These edits are not recorded in
        /// History.
        /// </summary>
        private void MultiItemButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var objEdit = (ButtonEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                objEdit.EditValue = null;
                (linkedItemsBindingSource.Current as SchematicObjectInfo).AssociatedObject = null;
                (ParentView.SchematicMapControl as SchematicElementMapper)?.OnElementAdded(element);
                return;
            }

            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                // The row's Keyname selects the entity type the picker is filtered to.
                var name = (linkedItemsBindingSource.Current as SchematicObjectInfo).Keyname;
                var filterType = GetLinkedItemType(name);
                    
                var columnItems = new[]
                                      {
                                          new FindEntityForm.EntityCategory(TS.Translate("Available Entities"),            null, filterType, null,                             null)
                                      };

                objEdit.EditValue = FindEntityForm.SelectObject<DBObject>(columnItems, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                // A cancelled picker leaves the row unchanged.
                if (objEdit.EditValue == null)
                {
                    return;
                }
                (linkedItemsBindingSource.Current as SchematicObjectInfo).AssociatedObject = objEdit.EditValue as DBObject;

                (ParentView.SchematicMapControl as SchematicElementMapper)?.OnElementAdded(element);
            }
        }

        /// <summary>
        /// Finds the entity type for a key name in the current multi-item presenter's EntityTypes.
        /// It returns null when no such presenter is selected, which leaves the picker unfiltered.
        /// First throws when no entry has that key name.
        /// </summary>
        private Type GetLinkedItemType(string keyname)
        {
            var presenter = multiItemPresenterEditor.EditValue as SchematicMapMultiItemElementPresenter;
            if (presenter == null)
            {
                return null;
            }

            return SerializeHelper.DeserializeItem<List<SchematicMapMultiItemEntity>>(presenter.EntityTypes).First(entity => keyname.Equals(entity.KeyName)).EntityType;
        }

        private void SinglePresenterChanged(object sender, EventArgs e)
        {
        }

        private void SinglePresenterButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            if (SchematicDetails == null)
                return;
            
            // Delete records its own command. The Ellipsis test below then returns, because the
            // button kind is Delete.
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                CacheOriginalAssociatedObject();
                presenterEditor.EditValue = null;
                SchematicDetails.SingleElementPresenter = presenterEditor.EditValue as SchematicMapElementPresenter;
                ApplyPresenterHistory();
            }

            if (e.Button.Kind != ButtonPredefines.Ellipsis)
                return;
            
            // As with the linked item, the descriptor of the bound property
            // ("SingleElementPresenter") tells the picker what to offer.
            var prop = TypeDescriptor.GetProperties(SchematicDetails)[presenterEditor.DataBindings[0].BindingMemberInfo.BindingField];
            object value;
            
            if (prop == null ||
                !FindEntityForm.SelectObject(prop, out value, null, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
                return;
            presenterEditor.EditValue = value;
            CacheOriginalAssociatedObject();
            SchematicDetails.SingleElementPresenter = presenterEditor.EditValue as SchematicMapElementPresenter;
            
            ApplyPresenterHistory();
        }

        /// <summary>
        /// A multi-item presenter defines the keyed slots of the grid. Switching to a different
        /// presenter rebuilds the rows, while clearing it or keeping the same ID leaves them as
        /// they are.
        /// </summary>
        private void MultiPresenterChanging(object sender, ChangingEventArgs e)
        {
            var newVal = e.NewValue as SchematicMapMultiItemElementPresenter;
            var oldVal = e.OldValue as SchematicMapMultiItemElementPresenter;

            if (suppressUpdates) return;

            CacheOriginalAssociatedObject();
            SchematicDetails.ElementPresenter = newVal;
            
            // For example, when the old presenter has ID 3, choosing ID 3 again only records
            // history. Choosing ID 5 with two entity types replaces the grid with two new rows
            // that have no associated objects.
            if (newVal == null || (newVal != null && oldVal != null && newVal.ID == oldVal.ID))
            {
                ApplyPresenterHistory();
                return;
            }

            // The rows are added as new SchematicObjectInfo entries with a Keyname and a
            // TargetTypeName, with no associated object.
            linkedItemsBindingSource.Clear();
            foreach (var sti in SerializeHelper.DeserializeItem<List<SchematicMapMultiItemEntity>>(newVal.EntityTypes))
            {
                linkedItemsBindingSource.Add(new SchematicObjectInfo
                {
                    Keyname    = sti.KeyName,
                    TargetTypeName = sti.EntityType?.FullName
                });
            }
            
            ApplyPresenterHistory();
        }

        private void MultiPresenterChanged(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Must run before the details change, or the command's original format would already
        /// contain the edit.
        /// </summary>
        private void CacheOriginalAssociatedObject()
        {
            originalFormat = SchematicDetails.GetLinkedItemUpdateFormat();
        }

        /// <summary>
        /// Takes the "after" snapshot and hands both snapshots to the parent's history. Its
        /// originalFormat is whatever the last CacheOriginalAssociatedObject call stored.
        /// </summary>
        private void ApplyPresenterHistory()
        {
            updatedFormat = SchematicDetails.GetLinkedItemUpdateFormat();
            ParentView.History.Do(new ElementFormatCommand(SchematicDetails.VGDocument, Element2, originalFormat , updatedFormat));
        }

        /// <summary>
        /// Disposes the designer container, which owns the two binding sources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private IRHyperlinkEdit linkedItemEditor;
        private System.Windows.Forms.BindingSource elementBindingSource;
        private IRHyperlinkEdit presenterEditor;
        private DevExpress.XtraEditors.CheckEdit includeMapDataCheck;
        private DevExpress.XtraEditors.CheckEdit multiItemCheck;
        private IRHyperlinkEdit multiItemPresenterEditor;
        private DevExpress.XtraGrid.GridControl linkedItemsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView linkedItemsView;
        private DevExpress.XtraGrid.Columns.GridColumn associatedObjectColumn;
        private DevExpress.XtraGrid.Columns.GridColumn keynameColumn;
        private RepositoryItemIRHyperlinkEdit associatedObjectRepositoryItem;
        private System.Windows.Forms.BindingSource linkedItemsBindingSource;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraLayout.LayoutControlItem multiItemElementLayoutItem;
        private DevExpress.XtraLayout.LayoutControlGroup singleItemGroup;
        private DevExpress.XtraLayout.LayoutControlItem linkedItemLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem presenterLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem linkedItemsLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem includeInSummaryLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem multiItemPresenterLayoutItem;
        private DevExpress.XtraLayout.LayoutControlGroup multiItemGroup;
        private DevExpress.XtraEditors.LabelControl emptySelectionLabel;
        private DevExpress.XtraLayout.LayoutControlGroup mainGroup;
        private DevExpress.XtraLayout.LayoutControlItem emptySelectionLayoutItem;

        /// <summary>
        /// linkedItemsBindingSource reads AssociatedObjects through elementBindingSource, so the
        /// grid rows follow the loaded details. mainGroup starts as OnlyInCustomization, which
        /// keeps it hidden at run time until LoadElement shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.multiItemPresenterEditor = new IRHyperlinkEdit();
            this.elementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.emptySelectionLabel = new DevExpress.XtraEditors.LabelControl();
            this.includeMapDataCheck = new DevExpress.XtraEditors.CheckEdit();
            this.linkedItemsGrid = new DevExpress.XtraGrid.GridControl();
            this.linkedItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.linkedItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.associatedObjectColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.associatedObjectRepositoryItem = new RepositoryItemIRHyperlinkEdit();
            this.keynameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.multiItemCheck = new DevExpress.XtraEditors.CheckEdit();
            this.linkedItemEditor = new IRHyperlinkEdit();
            this.presenterEditor = new IRHyperlinkEdit();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySelectionLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.mainGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.multiItemElementLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.singleItemGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.linkedItemLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.presenterLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.multiItemGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.linkedItemsLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.multiItemPresenterLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.includeInSummaryLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemPresenterEditor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.elementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeMapDataCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associatedObjectRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemEditor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presenterEditor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySelectionLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemElementLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.singleItemGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presenterLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemPresenterLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeInSummaryLayoutItem)).BeginInit();
            this.SuspendLayout();
            // 
            // multiItemPresenterEditor
            // 
            this.multiItemPresenterEditor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "MultiElementPresenter", true));
            this.multiItemPresenterEditor.Location = new System.Drawing.Point(10, 221);
            this.multiItemPresenterEditor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.multiItemPresenterEditor.Name = "m_editMultiItemPresenter";
            this.multiItemPresenterEditor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.multiItemPresenterEditor.Properties.ReadOnly = false;
            this.multiItemPresenterEditor.Size = new System.Drawing.Size(556, 28);
            this.multiItemPresenterEditor.StyleController = this.layoutControl;
            this.multiItemPresenterEditor.TabIndex = 12;
            this.multiItemPresenterEditor.EditValueChanged += new System.EventHandler(this.MultiPresenterChanged);
            this.multiItemPresenterEditor.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.MultiPresenterChanging);
            // 
            // elementBindingSource
            // 
            this.elementBindingSource.DataSource = typeof(SchematicElementDetails);
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.emptySelectionLabel);
            this.layoutControl.Controls.Add(this.includeMapDataCheck);
            this.layoutControl.Controls.Add(this.multiItemPresenterEditor);
            this.layoutControl.Controls.Add(this.linkedItemsGrid);
            this.layoutControl.Controls.Add(this.multiItemCheck);
            this.layoutControl.Controls.Add(this.linkedItemEditor);
            this.layoutControl.Controls.Add(this.presenterEditor);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.layoutControl.Name = "layoutControlLinkedItem";
            this.layoutControl.Root = this.rootGroup;
            this.layoutControl.Size = new System.Drawing.Size(461, 647);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = TS.Translate("layoutControl2");
            // 
            // emptySelectionLabel
            // 
            this.emptySelectionLabel.Location = new System.Drawing.Point(171, 2);
            this.emptySelectionLabel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.emptySelectionLabel.Name = "m_labelEmptySelection";
            this.emptySelectionLabel.Size = new System.Drawing.Size(118, 16);
            this.emptySelectionLabel.StyleController = this.layoutControl;
            this.emptySelectionLabel.TabIndex = 14;
            this.emptySelectionLabel.Text = TS.Translate("No Element Selected");
            // 
            // includeMapDataCheck
            // 
            this.includeMapDataCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "IncludeMapDataInSummary", true));
            this.includeMapDataCheck.Location = new System.Drawing.Point(3, 769);
            this.includeMapDataCheck.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.includeMapDataCheck.Name = "chkIncludeMapDataInSummary";
            this.includeMapDataCheck.Properties.Appearance.Options.UseTextOptions = true;
            this.includeMapDataCheck.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.includeMapDataCheck.Properties.Caption = TS.Translate("Include linked item map data in this map's state summary");
            this.includeMapDataCheck.Size = new System.Drawing.Size(457, 24);
            this.includeMapDataCheck.StyleController = this.layoutControl;
            this.includeMapDataCheck.TabIndex = 10;
            // 
            // linkedItemsGrid
            // 
            this.linkedItemsGrid.DataSource = this.linkedItemsBindingSource;
            this.linkedItemsGrid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.linkedItemsGrid.Location = new System.Drawing.Point(10, 278);
            this.linkedItemsGrid.MainView = this.linkedItemsView;
            this.linkedItemsGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.linkedItemsGrid.Name = "gridLinkedItems";
            this.linkedItemsGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.associatedObjectRepositoryItem});
            this.linkedItemsGrid.Size = new System.Drawing.Size(556, 479);
            this.linkedItemsGrid.TabIndex = 13;
            this.linkedItemsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.linkedItemsView});
            // 
            // linkedItemsBindingSource
            // 
            this.linkedItemsBindingSource.DataMember = "AssociatedObjects";
            this.linkedItemsBindingSource.DataSource = this.elementBindingSource;
            // 
            // linkedItemsView
            // 
            this.linkedItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.associatedObjectColumn,
            this.keynameColumn});
            this.linkedItemsView.DetailHeight = 431;
            this.linkedItemsView.GridControl = this.linkedItemsGrid;
            this.linkedItemsView.Name = "gridView1";
            this.linkedItemsView.OptionsView.ShowGroupPanel = false;
            // 
            // associatedObjectColumn
            // 
            this.associatedObjectColumn.ColumnEdit = this.associatedObjectRepositoryItem;
            this.associatedObjectColumn.FieldName = "AssociatedObject";
            this.associatedObjectColumn.MinWidth = 23;
            this.associatedObjectColumn.Name = "colAssociatedObject";
            this.associatedObjectColumn.Visible = true;
            this.associatedObjectColumn.VisibleIndex = 1;
            this.associatedObjectColumn.Width = 199;
            // 
            // associatedObjectRepositoryItem
            // 
            this.associatedObjectRepositoryItem.AutoHeight = false;
            this.associatedObjectRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.associatedObjectRepositoryItem.Name = "repositoryItemIRHyperlinkEdit1";
            this.associatedObjectRepositoryItem.ReadOnly = false;
            this.associatedObjectRepositoryItem.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.MultiItemButtonPressed);
            // 
            // keynameColumn
            // 
            this.keynameColumn.FieldName = "Keyname";
            this.keynameColumn.MinWidth = 23;
            this.keynameColumn.Name = "colKeyname";
            this.keynameColumn.OptionsColumn.ReadOnly = true;
            this.keynameColumn.Visible = true;
            this.keynameColumn.VisibleIndex = 0;
            this.keynameColumn.Width = 160;
            // 
            // multiItemCheck
            // 
            this.multiItemCheck.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "IsMultiItem", true));
            this.multiItemCheck.Location = new System.Drawing.Point(2, 22);
            this.multiItemCheck.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.multiItemCheck.Name = "chkMultiItem";
            this.multiItemCheck.Properties.Caption = TS.Translate("Multi-Item Element");
            this.multiItemCheck.Size = new System.Drawing.Size(457, 24);
            this.multiItemCheck.StyleController = this.layoutControl;
            this.multiItemCheck.TabIndex = 11;
            this.multiItemCheck.CheckedChanged += new System.EventHandler(this.MultiItemCheckedChanged);
            // 
            // linkedItemEditor
            // 
            this.linkedItemEditor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "AssociatedObject", true));
            this.linkedItemEditor.Location = new System.Drawing.Point(10, 94);
            this.linkedItemEditor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.linkedItemEditor.Name = "m_editLinkedItem";
            this.linkedItemEditor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.linkedItemEditor.Properties.ReadOnly = false;
            this.linkedItemEditor.Size = new System.Drawing.Size(556, 28);
            this.linkedItemEditor.StyleController = this.layoutControl;
            this.linkedItemEditor.TabIndex = 6;
            this.linkedItemEditor.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.LinkedItemButtonPressed);
            this.linkedItemEditor.EditValueChanged += new System.EventHandler(this.LinkedItemChanged);
            this.linkedItemEditor.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.LinkedItemChanging);
            // 
            // presenterEditor
            // 
            this.presenterEditor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "SingleElementPresenter", true));
            this.presenterEditor.Location = new System.Drawing.Point(10, 150);
            this.presenterEditor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.presenterEditor.Name = "m_editPresenter";
            this.presenterEditor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.presenterEditor.Properties.ReadOnly = false;
            this.presenterEditor.Size = new System.Drawing.Size(556, 28);
            this.presenterEditor.StyleController = this.layoutControl;
            this.presenterEditor.TabIndex = 8;
            this.presenterEditor.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.SinglePresenterButtonPressed);
            this.presenterEditor.EditValueChanged += new System.EventHandler(this.SinglePresenterChanged);
            // 
            // rootGroup
            // 
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySelectionLayoutItem,
            this.mainGroup});
            this.rootGroup.Name = "layoutControlGroup5";
            this.rootGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.rootGroup.Size = new System.Drawing.Size(461, 647);
            this.rootGroup.TextVisible = false;
            // 
            // emptySelectionLayoutItem
            // 
            this.emptySelectionLayoutItem.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.emptySelectionLayoutItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Top;
            this.emptySelectionLayoutItem.Control = this.emptySelectionLabel;
            this.emptySelectionLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.emptySelectionLayoutItem.Name = "m_layoutCtrlEmptySelection";
            this.emptySelectionLayoutItem.Size = new System.Drawing.Size(461, 20);
            this.emptySelectionLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.emptySelectionLayoutItem.TextVisible = false;
            // 
            // mainGroup
            // 
            this.mainGroup.GroupBordersVisible = false;
            this.mainGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.multiItemElementLayoutItem,
            this.singleItemGroup,
            this.multiItemGroup,
            this.includeInSummaryLayoutItem});
            this.mainGroup.Location = new System.Drawing.Point(0, 20);
            this.mainGroup.Name = "m_layoutCtrlGroupMain";
            this.mainGroup.Size = new System.Drawing.Size(461, 627);
            this.mainGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // multiItemElementLayoutItem
            // 
            this.multiItemElementLayoutItem.Control = this.multiItemCheck;
            this.multiItemElementLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.multiItemElementLayoutItem.Name = "layoutItemMultiItemElement";
            this.multiItemElementLayoutItem.Size = new System.Drawing.Size(461, 28);
            this.multiItemElementLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.multiItemElementLayoutItem.TextVisible = false;
            // 
            // singleItemGroup
            // 
            this.singleItemGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.linkedItemLayoutItem,
            this.presenterLayoutItem});
            this.singleItemGroup.Location = new System.Drawing.Point(0, 28);
            this.singleItemGroup.Name = "layoutGroupSingleItem";
            this.singleItemGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.singleItemGroup.Size = new System.Drawing.Size(461, 102);
            this.singleItemGroup.TextVisible = false;
            // 
            // linkedItemLayoutItem
            // 
            this.linkedItemLayoutItem.Control = this.linkedItemEditor;
            this.linkedItemLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.linkedItemLayoutItem.Name = "layoutItemLinkedItem";
            this.linkedItemLayoutItem.Size = new System.Drawing.Size(449, 45);
            this.linkedItemLayoutItem.Text = TS.Translate("Linked Item");
            this.linkedItemLayoutItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.linkedItemLayoutItem.TextSize = new System.Drawing.Size(117, 16);
            // 
            // presenterLayoutItem
            // 
            this.presenterLayoutItem.Control = this.presenterEditor;
            this.presenterLayoutItem.Location = new System.Drawing.Point(0, 45);
            this.presenterLayoutItem.Name = "layoutItemPresenter";
            this.presenterLayoutItem.Size = new System.Drawing.Size(449, 45);
            this.presenterLayoutItem.Text = TS.Translate("Presenter");
            this.presenterLayoutItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.presenterLayoutItem.TextSize = new System.Drawing.Size(117, 16);
            // 
            // multiItemGroup
            // 
            this.multiItemGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.linkedItemsLayoutItem,
            this.multiItemPresenterLayoutItem});
            this.multiItemGroup.Location = new System.Drawing.Point(0, 130);
            this.multiItemGroup.Name = "layoutGroupMultiItem";
            this.multiItemGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.multiItemGroup.Size = new System.Drawing.Size(461, 463);
            this.multiItemGroup.TextVisible = false;
            // 
            // linkedItemsLayoutItem
            // 
            this.linkedItemsLayoutItem.Control = this.linkedItemsGrid;
            this.linkedItemsLayoutItem.Location = new System.Drawing.Point(0, 45);
            this.linkedItemsLayoutItem.Name = "layoutItemLinkedItems";
            this.linkedItemsLayoutItem.Size = new System.Drawing.Size(449, 406);
            this.linkedItemsLayoutItem.Text = TS.Translate("Linked Items");
            this.linkedItemsLayoutItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.linkedItemsLayoutItem.TextSize = new System.Drawing.Size(117, 16);
            // 
            // multiItemPresenterLayoutItem
            // 
            this.multiItemPresenterLayoutItem.Control = this.multiItemPresenterEditor;
            this.multiItemPresenterLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.multiItemPresenterLayoutItem.Name = "layoutItemMultiItemPresenter";
            this.multiItemPresenterLayoutItem.Size = new System.Drawing.Size(449, 45);
            this.multiItemPresenterLayoutItem.Text = TS.Translate("Multi-Item Presenter");
            this.multiItemPresenterLayoutItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.multiItemPresenterLayoutItem.TextSize = new System.Drawing.Size(117, 16);
            // 
            // includeInSummaryLayoutItem
            // 
            this.includeInSummaryLayoutItem.Control = this.includeMapDataCheck;
            this.includeInSummaryLayoutItem.Location = new System.Drawing.Point(0, 593);
            this.includeInSummaryLayoutItem.MinSize = new System.Drawing.Size(362, 28);
            this.includeInSummaryLayoutItem.Name = "layoutItemIncludeInStateSummary";
            this.includeInSummaryLayoutItem.Size = new System.Drawing.Size(461, 34);
            this.includeInSummaryLayoutItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.includeInSummaryLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.includeInSummaryLayoutItem.TextVisible = false;
            // 
            // LinkedItemsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.layoutControl);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctlElementLinkedItems";
            this.Size = new System.Drawing.Size(461, 647);
            this.Load += new System.EventHandler(this.ControlLoaded);
            ((System.ComponentModel.ISupportInitialize)(this.multiItemPresenterEditor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.elementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.includeMapDataCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associatedObjectRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemEditor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presenterEditor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySelectionLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemElementLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.singleItemGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presenterLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiItemPresenterLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeInSummaryLayoutItem)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
