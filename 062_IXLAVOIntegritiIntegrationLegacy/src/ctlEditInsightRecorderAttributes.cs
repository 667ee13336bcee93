/*
 * Shows a set of attribute definitions as rows in a DevExpress vertical grid and turns the values
 * entered there into a serialized key/value string. InitializeControl copies the definitions from
 * an InsightEditingPluginDescription into mItems and builds one row for each textbox, checkbox or
 * combobox definition, storing the definition in the row's Tag. Setting DataSource deserializes a
 * CCTVAttributes list and writes values into those rows, matched by KeyName, with per-type
 * defaults for keys it lacks. Reading DataSource turns each tagged row back into a key/value pair
 * and then appends the hidden definitions. The setter only fills rows that already exist, so
 * InitializeControl has to run before DataSource is assigned.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.Util;
using IXLAVO.Integriti.Integration.LegacyData.Attributes;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.LegacyData.AttributeDetails;

namespace IXLAVO.Integriti.Integration.LegacyData
{

    public class ctlEditInsightRecorderAttributes : XtraUserControl, IAttributeEditor
    {
        private IContainer components = null;
        private BindingSource bindingSource1;
        private VGridControl vGridControl1;

        /// <summary>
        /// Holds the current definitions; InitializeControl clears and refills it, and the
        /// DataAttributes getter reads its hidden entries.
        /// </summary>
        private AttributeDetails.AttributeDetails mItems = new AttributeDetails.AttributeDetails();

        public ctlEditInsightRecorderAttributes()
        {
            InitializeComponent();
        }

        #region INotifyPropertyChange interface

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region HighlevelControls interface
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         RefreshProperties(RefreshProperties.All), Category("Data")]
        public string DataSource
        {
            // Reading builds a fresh attribute list from the current grid state each time, so the
            // string reflects the user's latest edits.
            get { return SerializeHelper.SerializeItem(this.DataAttributes); }
            set
            {
                // The deserialized list is routed through the DataAttributes setter into
                // LoadAttribute, which fills the existing rows only.
                this.DataAttributes = SerializeHelper.DeserializeItem<CCTVAttributes>(value);
            }
        }

        public void InitializeControl(IPluginDescription description)
        {
            // Clearing first keeps a repeated call from stacking definitions; if the description
            // is not an InsightEditingPluginDescription, the grid ends up empty.
            mItems.Clear();
            var loadedData = description as InsightEditingPluginDescription;
            if (loadedData != null)
            {
                mItems.AddRange(loadedData.GetAttributes());
            }
            Displayoptions();
        }

        private void Displayoptions()
        {
            // Rebuilding discards any values already loaded into rows, so DataSource must be set
            // again after InitializeControl.
            this.vGridControl1.Rows.Clear();
            if (mItems == null)
                return;

            foreach (CCTVAttributeDetail details in mItems)
            {
                EditorRow row = null;

                // Hidden definitions match no case and get no row. If Type names a kind that the
                // object is not, the as-cast gives null, GenerateRow returns null and the entry is
                // dropped.
                switch (details.Type)
                {
                    case CCTVAttributeDetail.AttributeType.TextBox:
                        row = GenerateRow(details as TextboxAttribute);
                        break;
                    case CCTVAttributeDetail.AttributeType.CheckBox:
                        row = GenerateRow(details as CheckboxAttribute);
                        break;
                    case CCTVAttributeDetail.AttributeType.ComboBox:
                        row = GenerateRow(details as ComboboxAttribute);
                        break;
                }

                if (row != null)
                {
                    this.vGridControl1.Rows.Add(row);
                }
            }
        }

        private EditorRow GenerateRow(ComboboxAttribute comboboxAttribute)
        {
            if (comboboxAttribute == null)
                return null;

            // Tag keeps the definition so the DataAttributes getter and LoadAttribute can map the
            // row back to its KeyName and type.
            var row = new EditorRow { Properties = { UnboundType = DevExpress.Data.UnboundColumnType.String, Caption = comboboxAttribute.DisplayName }, Tag = comboboxAttribute };

            var comboItems = new RepositoryItemComboBox();
            // Disabling the text editor limits input to the listed options, so the row's value is
            // always one of the option objects or nothing.
            comboItems.TextEditStyle = TextEditStyles.DisableTextEditor;

            foreach (var option in comboboxAttribute.Options)
            {
                comboItems.Items.Add(option);
            }

            row.Properties.RowEdit = comboItems;
            return row;
        }

        private EditorRow GenerateRow(CheckboxAttribute checkboxAttribute)
        {
            if (checkboxAttribute == null)
                return null;

            // The Boolean unbound type matches GetString, which casts the row value to bool.
            var row = new EditorRow { Properties = { UnboundType = DevExpress.Data.UnboundColumnType.Boolean, Caption = checkboxAttribute.DisplayName }, Tag = checkboxAttribute };

            var repository = new RepositoryItemCheckEdit();

            row.Properties.RowEdit = repository;
            return row;
        }

        private EditorRow GenerateRow(TextboxAttribute textboxAttribute)
        {
            if (textboxAttribute == null)
                return null;

            var row = new EditorRow { Properties = { UnboundType = DevExpress.Data.UnboundColumnType.String, Caption = textboxAttribute.DisplayName }, Tag = textboxAttribute };

            // Any display name containing "password" in any letter case gets a masked editor;
            // other textboxes keep the grid's default editor.
            if (textboxAttribute.DisplayName.ToUpper().Contains("PASSWORD"))
            {
                RepositoryItemTextEdit repository = new RepositoryItemTextEdit();
                repository.UseSystemPasswordChar = true;
                row.Properties.RowEdit = repository;
            }
            return row;
        }

        private CCTVAttributes DataAttributes
        {
            get
            {
                var data = new CCTVAttributes();

                // Output order follows row order, with all visible fields first and the hidden
                // ones after them.
                foreach (EditorRow row in this.vGridControl1.Rows)
                {
                    var value = row.Properties.Value;
                    var info = row.Tag as CCTVAttributeDetail;
                    if (info != null)
                    {
                        var d = new KeyValuePairAttribute();
                        d.Key = info.KeyName;
                        d.Value = GetString(info, value);
                        data.Add(d);
                    }
                }

                // Non-visible fields
                foreach (var item in mItems.OfType<HiddenAttribute>())
                {
                    // Hidden values come straight from their definitions, because the user has no
                    // row in which to change them.
                    var d = new KeyValuePairAttribute();
                    d.Key = item.KeyName;
                    d.Value = item.Value;

                    data.Add(d);
                }

                return data;
            }
            set
            {
                LoadAttribute(value);
            }
        }

        private string GetString(CCTVAttributeDetail details, object item)
        {
            string data = "";

            switch (details.Type)
            {
                case CCTVAttributeDetail.AttributeType.TextBox:
                    data = Convert.ToString(item);
                    break;
                case CCTVAttributeDetail.AttributeType.CheckBox:
                    // For example, with TrueString "1" and FalseString "0", a ticked box is stored
                    // as "1".
                    data = ((bool)item) ? (details as CheckboxAttribute).TrueString : (details as CheckboxAttribute).FalseString;
                    break;
                case CCTVAttributeDetail.AttributeType.ComboBox:
                    var comboboxItem = item as ComboboxOptionData;
                    // A row with no selection holds no ComboboxOptionData and is stored as an
                    // empty string; otherwise the option's DisplayName is written.
                    data = (comboboxItem != null) ? comboboxItem.DisplayName : "";
                    break;
            }
            return data;
        }

        private void LoadAttribute(CCTVAttributes attributes)
        {
            foreach (EditorRow row in this.vGridControl1.Rows)
            {
                CCTVAttributeDetail details = row.Tag as CCTVAttributeDetail;

                if (details != null)
                {
                    if (attributes != null)
                    {
                        // The key match is exact and case-sensitive, and when a key appears twice
                        // only its first pair is used.
                        var posibleValue = attributes.OfType<KeyValuePairAttribute>().Where(p => p.Key.Equals(details.KeyName)).FirstOrDefault();
                        if (posibleValue != null)
                        {
                            row.Properties.Value = GetDefaultValue(details, posibleValue);
                            // Skips the default assignment below, so a loaded value always wins
                            // over a default.
                            continue;
                        }
                    }

                    // Assign defaults
                    switch (details.Type)
                    {
                        case CCTVAttributeDetail.AttributeType.TextBox:
                            // Defaults apply when no list was given or it has no pair for this
                            // key.
                            row.Properties.Value = (details as TextboxAttribute).DefaultValue;
                            break;
                        case CCTVAttributeDetail.AttributeType.CheckBox:
                            row.Properties.Value = (details as CheckboxAttribute).DefaultValue;
                            break;
                        case CCTVAttributeDetail.AttributeType.ComboBox:
                            // The combobox default is an option object, which matches what the
                            // editor holds after a selection.
                            row.Properties.Value = (details as ComboboxAttribute).DefaultOption;
                            break;
                    }
                }
            }
        }

        private object GetDefaultValue(CCTVAttributeDetail details, KeyValuePairAttribute defaultValue)
        {
            object loadedItem = null;

            if (details.Type == CCTVAttributeDetail.AttributeType.TextBox)
            {
                loadedItem = defaultValue.Value;
            }
            else if (details.Type == CCTVAttributeDetail.AttributeType.CheckBox)
            {
                // Only an exact match with TrueString gives true; for example, with TrueString "1"
                // the stored value "yes" or FalseString loads as unticked.
                loadedItem = (details as CheckboxAttribute).TrueString == defaultValue.Value;
            }
            else if (details.Type == CCTVAttributeDetail.AttributeType.ComboBox)
            {
                // Options are matched by DisplayName, which mirrors how GetString writes them; a
                // value that matches no option loads as null and is read back as "".
                loadedItem = (details as ComboboxAttribute).Options.FirstOrDefault(t => t.DisplayName.Equals(defaultValue.Value));
            }
            else if (details.Type == CCTVAttributeDetail.AttributeType.Hidden)
            {
                loadedItem = defaultValue.Value;
            }
            return loadedItem;
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid so that it fills the control and shows a single record, with each
        /// definition as one row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.bindingSource1 = new BindingSource(this.components);
            this.vGridControl1 = new VGridControl();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this.vGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // vGridControl1
            // 
            this.vGridControl1.Dock = DockStyle.Fill;
            this.vGridControl1.LayoutStyle = LayoutViewStyle.SingleRecordView;
            this.vGridControl1.Location = new Point(0, 0);
            this.vGridControl1.Name = "vGridControl1";
            this.vGridControl1.Size = new Size(282, 303);
            this.vGridControl1.TabIndex = 0;
            // 
            // ctlEditInsightRecorderAttributes
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.vGridControl1);
            this.Name = "ctlEditInsightRecorderAttributes";
            this.Size = new Size(282, 303);
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this.vGridControl1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
