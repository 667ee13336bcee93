/*
 * Edits one CSV import transformation in a dialog. Setting DataSource clones the given transform
 * and runs SelectTransformation, which hosts an editor control matching the transform type and,
 * for string maps, adds a mapping entry for each CSV value read through Settings. Choosing a type
 * in the combo box checks it against PropertyInfoDescriptor, then builds a new transform with
 * CSVImportTransform.CreateInstance and assigns it through DataSource, which runs the same path
 * again. Settings, SelectedRowEntityName and PropertyInfoDescriptor should be set before
 * DataSource, because SelectTransformation reads them. OK runs clearNullEntities on entity maps
 * and closes with DialogResult.OK; Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.Common.ImportExport;
using System.Reflection;
using System.Windows.Forms;
using IXLAVO.Util;
using LumenWorks.Framework.IO.Csv;
using DevExpress.XtraEditors.Controls;
using System.IO;
using IXLAVO.ORM;

namespace App.Schematics
{
    public class TransformEditForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The hosted editor seen through its IDataSourceEditor interface; SelectTransformation
        /// hands it the working transform after each change.
        /// </summary>
        private IDataSourceEditor m_uiCurrent;

        private Control m_controlCurrent;

        /// <summary>
        /// Cache of the CSV column values; read only through m_csvValues.
        /// </summary>
        private SortedSet<string> m_csvTransformStringMapSet;

        public TransformEditForm()
        {
            InitializeComponent();

            // Adds one item per enum value, showing its description text and storing the enum
            // value itself as the item value.
            foreach (CSVImportTransformationType transType in Enum.GetValues(typeof(CSVImportTransformationType)))
            {
                m_editSelectTransformation.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(transType), transType));
            }
        }

        /// <summary>
        /// Data source for control - type depends on which transformation is being edited.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CSVImportTransform DataSource
        {
            get { return m_DataSource; }
            set 
            {
                //Clone to preserve original from being edited.
                m_DataSource = value != null ? (CSVImportTransform)value.Clone() : value; 
                // Runs on every assignment. Assigning null leaves no editor to show, so the
                // current editor control is removed.
                SelectTransformation();
            }
        }
        private CSVImportTransform m_DataSource;

        /// <summary>
        /// The import settings used to read the values of the CSV file.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CSVImportSettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }
        CSVImportSettings m_settings;

        /// <summary>
        /// The name of the entity of the currently selected column.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedRowEntityName
        {
            get { return m_selectedRowEntityName; }
            set { m_selectedRowEntityName = value; }
        }
        private string m_selectedRowEntityName;

        /// <summary>
        /// The property descriptor of the currently selected column.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.ComponentModel.PropertyDescriptor PropertyInfoDescriptor
        {
            get { return m_propertyInfoDescriptor; }
            set { m_propertyInfoDescriptor = value; }
        }
        private System.ComponentModel.PropertyDescriptor m_propertyInfoDescriptor;
        /// <summary>
        /// Loads the cache on first use. A null or empty cache is loaded again, so when the file
        /// gives no values it is re-read on each access.
        /// </summary>
        private SortedSet<string> m_csvValues
        {
            get
            {
                if (m_csvTransformStringMapSet == null || m_csvTransformStringMapSet.Count == 0)
                {
                    m_csvTransformStringMapSet = getCsvValues();
                }
                return m_csvTransformStringMapSet;
            }
        }

        /// <summary>
        /// Shows the editor that matches m_DataSource.TransformType and binds it. The string map
        /// cases add entries to the cloned transform before binding, so the editor sees one row for
        /// each CSV value.
        /// </summary>
        private void SelectTransformation()
        {
            using (new WaitFormScope(TS.Translate("Loading Transformation"), TS.Translate("Loading Transformation, please wait...")))
            {

                Control newControl = null;

                if (m_DataSource != null)
                {
                    //Make sure the transformation type is set
                    m_editSelectTransformation.EditValue = m_DataSource.TransformType;


                    //This switch will switch between the various type of transform, and show their editor control
                    switch (m_DataSource.TransformType)
                    {
                        // Example: CSV values {"A","B","C"} and an existing entry From "B" add
                        // entries for "A" and "C" only. Existing mappings are kept, so reopening a
                        // transform does not duplicate rows. ToList tests every value against
                        // Entries before any entry is added.
                        case CSVImportTransformationType.MapStringToString:
                            //If we are already looking at a MapStringToString transform, we need to populate it with the values from the CSV
                            CSVTransformMapStringToString collection = m_DataSource as CSVTransformMapStringToString;

                            //Add the string map entries that don't already exist.
                            foreach (var stringValue in m_csvValues.Where(c => !collection.Entries.Any(v => v.From == c)).ToList())
                            {
                                var mapping = new CSVTransformMapStringToString.StringMapping();
                                mapping.From = stringValue;
                                collection.Entries.Add(mapping);
                            }

                            //Pass the CSV transformation object that we extracted the list from through to the editor control
                            newControl = new StringMapTransformControl();

                            break;
                        case CSVImportTransformationType.MapStringToEntity:
                            //If we are already looking at a MapStringToEntity transform, we need to populate it with the values from the CSV
                            CSVTransformMapStringToEntity entity = m_DataSource as CSVTransformMapStringToEntity;

                            //Add the string map entries that don't already exist.
                            foreach (var stringValue in m_csvValues.Where(c => !entity.Entries.Any(v => v.From == c)).ToList())
                            {
                                var mapping = new CSVTransformMapStringToEntity.EntityMapping();
                                mapping.From = stringValue;
                                entity.Entries.Add(mapping);
                            }

                            // The entity editor gets the selected column's property descriptor as
                            // BoundProperty.
                            newControl = new TransformStringToEntityControl() { BoundProperty = PropertyInfoDescriptor };
                            break;
                        case CSVImportTransformationType.ConstantValue:
                            newControl = new ConstantValueTransformControl(PropertyInfoDescriptor);
                            break;
                        case CSVImportTransformationType.PictureFile:
                            newControl = new PictureTransformControl();
                            break;
                        case CSVImportTransformationType.DeleteIf:
                            newControl = new TransformDeleteIfEditor();
                            break;
                        case CSVImportTransformationType.GenericCard:
                            newControl = new TransformGenericCardEditor();
                            break;
                        case CSVImportTransformationType.NameLookup:
                            // The direct cast needs m_DataSource to be a CSVTransformNameLookup,
                            // and PropertyInfoDescriptor must be non-null.
                            // selectedTransformationChanged checks the descriptor, but a direct
                            // DataSource assignment does not.
                            CSVTransformNameLookup namelookup = (CSVTransformNameLookup)m_DataSource;
                            namelookup.ColumnTypeName = PropertyInfoDescriptor.PropertyType.Name;
                            newControl = new TransformNameLookupControl();
                            break;
                        // None and any unlisted type leave newControl null, so the current editor
                        // is removed below.
                        default:
                            break;
                    }
                }
                // The control is replaced only when the new one is of another type. If the type
                // matches, the existing control is kept, the new instance is discarded, and the
                // control is only rebound below. IsInstanceOfType(null) is false, so a null
                // newControl always takes this branch.
                if (m_controlCurrent == null || !m_controlCurrent.GetType().IsInstanceOfType(newControl))
                {
                    if (m_controlCurrent != null)
                    {
                        this.Controls.Remove(m_controlCurrent);
                    }
                    if (newControl != null)
                    {
                        m_controlCurrent = newControl;
                        m_uiCurrent = (IDataSourceEditor)newControl;
                        newControl.Dock = DockStyle.Fill;
                        Controls.Add(newControl);
                        // BringToFront makes the fill-docked control lay out last, so it takes the
                        // space left between the top and bottom panels.
                        newControl.BringToFront();
                    }
                    else
                    {
                        m_controlCurrent = null;
                    }
                }
                // Rebinding also runs when the existing control was kept, so it shows the new
                // transform.
                if (m_uiCurrent != null)
                {
                    m_uiCurrent.DataSource = m_DataSource;
                }
            }
        }

        #region Event handlers
        /// <summary>
        /// Handles a change of the transform type. A rejected choice restores the previous type; an
        /// accepted one replaces DataSource with a new transform of that type.
        /// </summary>
        private void selectedTransformationChanged(object sender, EventArgs e)
        {
            // Setting EditValue in SelectTransformation or restoreOldTransformation raises this
            // event again. This early return stops that from rebuilding the transform and losing
            // its entries.
            if (DataSource != null && DataSource.TransformType == (CSVImportTransformationType)m_editSelectTransformation.EditValue)
            {
                return;
            }

            if (m_editSelectTransformation.EditValue == null)
            {
                m_editSelectTransformation.EditValue = CSVImportTransformationType.None;
            }

            // Entity mapping and constant values both need the selected column's property, so
            // these choices are rejected without it.
            if ((CSVImportTransformationType)m_editSelectTransformation.EditValue == CSVImportTransformationType.MapStringToEntity && this.PropertyInfoDescriptor == null)
            {
                MessageBox.Show(TS.Translate("You must select one of the properties in the 'Property Name' column in order to map to an entity."));
                restoreOldTransformation();
                return;
            }
            if ((CSVImportTransformationType)m_editSelectTransformation.EditValue == CSVImportTransformationType.ConstantValue && this.PropertyInfoDescriptor == null)
            {
                MessageBox.Show(TS.Translate("You must select one of the properties in the 'Property Name' column in order to set up a constant value transformation."));
                restoreOldTransformation();
                return;
            }
            if ((CSVImportTransformationType)m_editSelectTransformation.EditValue == CSVImportTransformationType.NameLookup)
            {
                if (this.PropertyInfoDescriptor == null)
                {
                    MessageBox.Show(TS.Translate("You must select one of the properties in the 'Property Name' column in order to set up a lookup transformation."));
                    restoreOldTransformation();
                    return;
                }
                else if (!(typeof(DBObject).IsAssignableFrom(PropertyInfoDescriptor.PropertyType)))
                {
                    MessageBox.Show(TS.Translate("You can only use this type of transformation with entity fields."));
                    restoreOldTransformation();
                    return;
                }
            }
            
            // The previous transform and its entries are dropped. The setter clones the new
            // instance and runs SelectTransformation.
            this.DataSource = CSVImportTransform.CreateInstance((CSVImportTransformationType)m_editSelectTransformation.EditValue);
            // A null result for any type other than None means CreateInstance has no class for
            // that type.
            if( DataSource == null && (CSVImportTransformationType)m_editSelectTransformation.EditValue != CSVImportTransformationType.None)
            {
                MessageBox.Show(TS.TranslateFS("{0} transformation is not supported yet.", m_editSelectTransformation.EditValue));
            }
        }
        

        /// <summary>
        /// Puts the combo box back to the current transform's type, or clears it when there is
        /// none. This raises selectedTransformationChanged again; while DataSource is set, that
        /// call ends at its early return.
        /// </summary>
        private void restoreOldTransformation()
        {
            if (m_DataSource != null)
            {
                m_editSelectTransformation.EditValue = m_DataSource.TransformType;
            }
            else
            {
                m_editSelectTransformation.EditValue = null;
            }
        }

        private void closeCancel(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Only entity maps are changed before OK; every other transform type is returned as
        /// edited.
        /// </summary>
        private void closeOk(object sender, EventArgs e)
        {
            CSVTransformMapStringToEntity map = m_DataSource as CSVTransformMapStringToEntity;
            if (map != null)
            {
                map.clearNullEntities();
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Returns an empty set when no file path is set. Otherwise it opens the file, builds the
        /// reader from Settings, and lets Settings pick the values for SelectedRowEntityName. Both
        /// readers are disposed once the values are read.
        /// </summary>
        private SortedSet<string> getCsvValues()
        {
            if (Settings == null || Settings.FilePath == null || Settings.FilePath.Length == 0)
                return new SortedSet<string>();

            using (var reader = new StreamReader(Settings.FilePath))
            using (var csv = Settings.CreateCSVReader(reader))
                return Settings.GetCSVValues(SelectedRowEntityName, csv);
        }

        #endregion

        /// <summary>
        /// Disposes designer components only on explicit disposal, then the base form. The hosted
        /// editor is disposed with the form's Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelTop;
        private DevExpress.XtraEditors.LabelControl lblTransformationType;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_editSelectTransformation;
        private System.Windows.Forms.Panel panelBottom;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;

        /// <summary>
        /// Builds the layout: a 40-pixel top panel with the type combo box and a 40-pixel bottom
        /// panel with OK and Cancel. The hosted editor fills the space between them. The combo
        /// box's SelectedValueChanged and the button Click events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.m_editSelectTransformation = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblTransformationType = new DevExpress.XtraEditors.LabelControl();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSelectTransformation.Properties)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.m_editSelectTransformation);
            this.panelTop.Controls.Add(this.lblTransformationType);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(490, 40);
            this.panelTop.TabIndex = 0;
            // 
            // m_editSelectTransformation
            // 
            this.m_editSelectTransformation.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_editSelectTransformation.Location = new System.Drawing.Point(118, 9);
            this.m_editSelectTransformation.Name = "m_editSelectTransformation";
            this.m_editSelectTransformation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editSelectTransformation.Size = new System.Drawing.Size(360, 20);
            this.m_editSelectTransformation.TabIndex = 1;
            this.m_editSelectTransformation.SelectedValueChanged += new System.EventHandler(this.selectedTransformationChanged);
            // 
            // lblTransformationType
            // 
            this.lblTransformationType.Location = new System.Drawing.Point(12, 12);
            this.lblTransformationType.Name = "lblTransformationType";
            this.lblTransformationType.Size = new System.Drawing.Size(100, 13);
            this.lblTransformationType.TabIndex = 0;
            this.lblTransformationType.Text = TS.Translate("Transformation Type");
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 372);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(490, 40);
            this.panelBottom.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(403, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.Click += new System.EventHandler(this.closeCancel);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(322, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.Click += new System.EventHandler(this.closeOk);
            // 
            // frmEditTransformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 412);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Name = "frmEditTransformation";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Edit Import Data Transformation");
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSelectTransformation.Properties)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
