/*
 * Shows one schematic element in a searchable property grid and turns each grid edit into an
 * undoable command. SetElement binds the element and swaps between the grid and the "No Element
 * Selected" label. When a cell starts changing, the element's format is snapshotted through the
 * parent view's mapper. Once the change is committed, a second snapshot is taken and both are
 * pushed onto the parent view's history as an ElementFormatCommand. Bitmap rows get a button
 * editor whose Change button loads an image or SVG file the same undoable way, and enum rows get a
 * combo box that ends editing on each pick.
 */
using DesignTools;
using System.ComponentModel;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.UI;
using DevExpress.Utils.Extensions;
using IXLAVO.Util;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using IXLAVO.Logging;
using System.Drawing;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid;
using IXLAVO.Integriti.DbObjects.Schematics;
using System;
using System.IO;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Collections.Generic;
using IXLAVO.Integriti.Common;

namespace App.Schematics
{
    /// <summary>
    /// User control that displays the properties of a single schematic element
    /// </summary>
    public class ElementPropertiesControl : DevExpress.XtraEditors.XtraUserControl
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private Element element;
        private SchematicContextMenuTool parentView;
        /// <summary>
        /// Snapshot taken in OnCellValueChanging and consumed, then cleared, in OnCellValueChanged.
        /// If it is null when a change completes, no undo entry is recorded.
        /// </summary>
        private ElementFormat formatBeforeEdit;
        private System.ComponentModel.IContainer components;

        public ElementPropertiesControl()
        {
            InitializeComponent();

            // CellValueChanging and RowVisible are wired here, while CustomRepositoryEditor and
            // CellValueChanged are wired in InitializeComponent, so all four are attached once
            // construction finishes.
            m_searchablePropertyGrid.ExpandAllRows();
            m_searchablePropertyGrid.CellValueChanging += OnCellValueChanging;
            m_searchablePropertyGrid.RowVisible += OnRowVisible;
        }

        /// <summary>
        /// Gets the current Element that is being modified
        /// </summary>
        public Element SelectedElement
        {
            get
            {
                return element;
            }
        }

        /// <summary>
        /// The parent view used to control the undo stack and selected schematics
        /// </summary>
        public SchematicContextMenuTool ParentView
        {
            get
            {
                return parentView;
            }
            set
            {
                parentView = value;
            }
        }

        /// <summary>
        /// Called when a property on an element has been modified outside of grid control
        /// </summary>
        public void CommitPendingEdits()
        {
            // With no element bound, the grid is left untouched.
            if (element == null)
            {
                return;
            }

            m_searchablePropertyGrid.UpdateData();
        }

        private void UpdateVisibility()
        {
            m_searchablePropertyGrid.Visible = element != null;
            emptySelectionLabel.Visible = element == null;
        }

        /// <summary>
        /// Sets the current element whose properties are being shown/modified
        /// </summary>
        public void SetElement(Element newElement)
        {
            element = newElement;
            // Passing null clears the grid's object and disables it. UpdateVisibility then hides
            // the grid and shows the empty-selection label.
            m_searchablePropertyGrid.SelectedObject = element;
            
            m_searchablePropertyGrid.Enabled = element != null;

            UpdateVisibility();
        }

        private void ControlLoaded(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Clears out the current element being shown/editted
        /// </summary>
        public void ClearElement()
        {
            SetElement(null);
        }

        /// <summary>
        /// Captures the element's format before a cell value changes on the grid
        /// </summary>
        private void OnCellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if(element == null)
            {
                return;
            }

            // ParentView is read without a null check, so it must be assigned before the grid is
            // edited. With a map control that is not a SchematicElementMapper, no snapshot is
            // taken, and the matching check in OnCellValueChanged also records nothing.
            if (!(ParentView.SchematicMapControl is SchematicElementMapper mapper))
            {
                return;
            }

            formatBeforeEdit = mapper.CreateElementFormat(element);
        }

        /// <summary>
        /// Responsible for creating a new undo history when all mouse events have occurred on the grid
        /// </summary>
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (element == null)
            {
                return;
            }

            SchematicElementMapper mapper = ParentView.SchematicMapControl as SchematicElementMapper;
            if (mapper == null)
            {
                return;
            }
            
            // The anchor is updated before the after-snapshot is taken, so the recorded format
            // already includes the new anchor position.
            if (e.Row.Properties.FieldName == "StaticPositionType")
            {                                            
                element.UpdateStaticAnchorPosition();
            }
                        
            var formatAfterEdit = mapper.CreateElementFormat(element);

            // Both snapshots are required. A change that did not pass through OnCellValueChanging
            // leaves formatBeforeEdit null and is not added to history.
            if (formatAfterEdit != null && formatBeforeEdit != null)
            {
                ParentView.History.Do(new ElementFormatCommand(mapper, element, formatBeforeEdit, formatAfterEdit));
            }

            // Cleared so a snapshot from this edit cannot pair with a later change.
            formatBeforeEdit = null;
        }

        private void OnCustomRepositoryEditor(object sender, IXLAVO.UI.CustomRepositoryEditorEventArgs e)
        {
            // IsAssignableFrom admits Bitmap and its subclasses. These rows all share the one
            // designer-built button editor.
            if (typeof(Bitmap).IsAssignableFrom(e.RowProperties.RowType))
            {
                e.RepositoryItem = m_bitmapElementEdit;

                e.Handled = true;
                return;
            }

            if (e.RowProperties.RowType.IsEnum)
            {
                // A fresh combo box is built for each enum row and filled from that row's enum
                // type.
                var enumEditor = new RepositoryItemImageComboBox();
                ActionHelpers.PopulateEnumItems(enumEditor, e.RowProperties.RowType);
                
                // Each selection closes the grid's active editor, so a choice in the drop-down
                // ends editing straight away rather than when focus leaves the cell.
                enumEditor.SelectedValueChanged += OnEnumEditorSelectedValueChanged;

                e.RepositoryItem = enumEditor;
                e.Handled = true;
            }
        }

        private void OnRowVisible(object sender, IXLAVO.UI.RowVisibleEventArgs e)
        {
            // Width2 and Height2 rows are always hidden. This handler leaves Handled unset for
            // every other row.
            if ("Width2".Equals(e.Property.Name) || "Height2".Equals(e.Property.Name))
            {
                e.Visible = false;
                e.Handled = true;
            }                
        }

        private void OnBitmapEditButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the button tagged Change, created in InitializeComponent, starts an image load.
            if (!IXLAVO.Util.Misc.NullSafeEquals(e.Button.Tag, "Change"))
            {
                return;
            }

            // Only BitmapElement instances carry an image that can be replaced here.
            var bitmapElement = element as BitmapElement;
            if (bitmapElement == null)
            {
                return;
            }

            SchematicElementMapper mapper = ParentView.SchematicMapControl as SchematicElementMapper;

            if (mapper == null)
            {
                return;
            }

            var fileName = string.Empty;
            var extension = string.Empty;

            ElementFormat newFormat = null;
            ElementFormat oldFormat = null;

            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = "Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg;*.svg|Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|PNG Files (*.png)|*.png|SVG Files (*.svg)|*.svg";
                dialog.Title = "Select an Image";

                // Cancelling the dialog returns before the old format is captured or anything is
                // read.
                if(dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                fileName = dialog.FileName;
                extension = Path.GetExtension(fileName);

                // The old format holds only the image part, taken before the element is touched.
                oldFormat = new ElementFormat()
                {
                    ImageFormat = mapper.CreateImageFormat(bitmapElement, true)
                };
            }

            try
            {
                string svgXml = "";

                Bitmap bitmap = null;

                // The extension picks the loader. ".svg", in any letter case, is read as text and
                // must report a non-zero width and height. An SVG that fails this check returns
                // silently, with no change and no history entry. Every other extension goes
                // through the Bitmap constructor.
                if (string.Equals(extension, ".svg", StringComparison.OrdinalIgnoreCase))
                {
                    svgXml = File.ReadAllText(fileName);
                    var svgSize = frmSvgLoader.GetSVGSize(svgXml);

                    if (svgSize == null || svgSize.X == 0 || svgSize.Y == 0)
                    {
                        return;
                    }
                }
                else
                {
                    bitmap = new Bitmap(fileName);
                }

                // Only one image source is kept. Loading a bitmap disposes the previous bitmap and
                // clears SvgXML. Loading SVG stores the text, then disposes and nulls the bitmap.
                if (bitmap != null)
                {
                    bitmapElement.Bitmap?.Dispose();
                    bitmapElement.Bitmap = bitmap;
                    bitmapElement.SvgXML = null;

                    newFormat = new ElementFormat();
                }
                else if(!string.IsNullOrEmpty(svgXml))
                {
                    bitmapElement.SvgXML = svgXml;
                    bitmapElement.Bitmap?.Dispose();
                    bitmapElement.Bitmap = null;

                    newFormat = new ElementFormat();
                }
            }
            catch(Exception ex)
            {
                // A load failure is logged and shown to the user. newFormat stays null, so no
                // history entry is added.
                Log.WriteException(LogLevel.Error, ex, $"Error occurred while loading selected image {fileName}");
                System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.TranslateFS("Error occurred while loading the selected image\n\n{0}", ex.Message));
            }

            if (newFormat != null && oldFormat != null)
            {
                // The new format is taken after the new image is in place, so the command pairs
                // the pre-dialog image state with the loaded one.
                newFormat.ImageFormat = mapper.CreateImageFormat(bitmapElement, true);

                ParentView.History.Do(new ElementFormatCommand(mapper, element, oldFormat, newFormat));
            }
        }

        private void OnEnumEditorSelectedValueChanged(object sender, System.EventArgs e)
        {
            m_searchablePropertyGrid.CloseEditor();
        }

        private void OnBitmapEditCustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // The button editor shows the element's ToString text instead of the bitmap value.
            // This reads element without a null check.
            e.DisplayText = element.ToString();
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.m_bitmapElementEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.emptySelectionLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_searchablePropertyGrid = new SearchablePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.m_bitmapElementEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bitmapElementEdit
            // 
            this.m_bitmapElementEdit.AutoHeight = false;
            this.m_bitmapElementEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Change", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", "Change", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.m_bitmapElementEdit.Name = "m_bitmapElementEdit";
            this.m_bitmapElementEdit.NullText = "None";
            this.m_bitmapElementEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_bitmapElementEdit.ButtonClick += OnBitmapEditButtonClick;
            this.m_bitmapElementEdit.CustomDisplayText += OnBitmapEditCustomDisplayText;
            // 
            // emptySelectionLabel
            // 
            this.emptySelectionLabel.Appearance.Options.UseTextOptions = true;
            this.emptySelectionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.emptySelectionLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.emptySelectionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.emptySelectionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.emptySelectionLabel.Location = new System.Drawing.Point(0, 0);
            this.emptySelectionLabel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.emptySelectionLabel.Name = "m_labelEmptySelection";
            this.emptySelectionLabel.Size = new System.Drawing.Size(980, 31);
            this.emptySelectionLabel.TabIndex = 18;
            this.emptySelectionLabel.Text = IXLAVO.Util.TS.Translate("No Element Selected");
            // 
            // m_searchablePropertyGrid
            // 
            this.m_searchablePropertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.VerticalGrid;
            this.m_searchablePropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_searchablePropertyGrid.EnableContextMenu = false;
            this.m_searchablePropertyGrid.Location = new System.Drawing.Point(0, 31);
            this.m_searchablePropertyGrid.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.m_searchablePropertyGrid.MultiSelectEditMode = false;
            this.m_searchablePropertyGrid.Name = "m_searchablePropertyGrid";
            this.m_searchablePropertyGrid.ShowRootCategories = true;
            this.m_searchablePropertyGrid.Size = new System.Drawing.Size(980, 938);
            this.m_searchablePropertyGrid.TabIndex = 17;
            this.m_searchablePropertyGrid.Visible = false;
            this.m_searchablePropertyGrid.CustomRepositoryEditor += OnCustomRepositoryEditor;
            this.m_searchablePropertyGrid.CellValueChanged += OnCellValueChanged;
            // 
            // ctlElementProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_searchablePropertyGrid);
            this.Controls.Add(this.emptySelectionLabel);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctlElementProperties";
            this.Size = new System.Drawing.Size(980, 969);
            this.Load += ControlLoaded;
            ((System.ComponentModel.ISupportInitialize)(this.m_bitmapElementEdit)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// A single editor instance is shared by every Bitmap row through OnCustomRepositoryEditor.
        /// </summary>
        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_bitmapElementEdit;
        DevExpress.XtraEditors.LabelControl emptySelectionLabel;
        private SearchablePropertyGrid m_searchablePropertyGrid;
    }
}
