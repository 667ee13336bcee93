/*
 * Provides a WinForms control for editing a custom field definition. The constructor fills the
 * entity-type and linked-entity combos from the entity registry and fills the field-type combo
 * from the CustomFieldEditorType enum. Assigning DataSource feeds bindingSource1, locks the type
 * combos unless the object is new, and builds a default-value editor that matches the field type.
 * Changing the field type shows or hides layout items and swaps that editor. The editor's value is
 * copied into the definition only when RefreshNested runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class CustomFieldEditor : XtraUserControl, IDataBoundEditor, IHighlightable
    {
        /// <summary>
        /// Editor currently hosted in pnlDefaultValueEditor. It is null when the field type has no
        /// default value (Image, EntityLink), and it is replaced on every field-type change.
        /// </summary>
        private BaseEdit _defaultValueEditor;
        object dataSource;
        IControlHighlighter m_highLighting;

        public CustomFieldEditor()
        {
            InitializeComponent();

            // With no registry, both entity combos stay empty and only the field-type combo gets
            // items.
            if (EntityInfo.HasRegistry)
            {
                cmbEntityType.Properties.SmallImages = EntityInfo.Registry.Images16x16;
                cboLinkedEntityType.Properties.SmallImages = EntityInfo.Registry.Images16x16;

                var defaultImageForEntities =
                    EntityInfo.Registry.GetTypeInfo(typeof(Entity));

                // The "Everything" item is added before the sorted loop, so it always comes first,
                // with typeof(Entity) as its value.
                cmbEntityType.Properties.Items.Add(new ImageComboBoxItem(TS.Translate("Everything"), typeof(Entity),
                                                                         defaultImageForEntities.ImageIndex));

                foreach (var type in EntityInfo.Registry.Entities.OrderBy(e => e.DisplayName))
                {
                    // Abstract types are left out of both combos.
                    if (type.EntityType.IsAbstract)
                        continue;

                    // The owner list takes only types implementing ICustomFieldProvidor, while the
                    // linked list takes any Entity subclass, so one type can appear in one list,
                    // both or neither.
                    if (typeof (ICustomFieldProvidor).IsAssignableFrom(type.EntityType))
                    {
                        cmbEntityType.Properties.Items.Add(new ImageComboBoxItem(type.DisplayName, type.EntityType,
                                                                                 type.ImageIndex));
                    }

                    if (typeof(Entity).IsAssignableFrom(type.EntityType))
                    {
                        // Unlike cmbEntityType, the item value here is whatever
                        // EntityManager.GetEntityType returns, not the registry's type itself.
                        cboLinkedEntityType.Properties.Items.Add(new ImageComboBoxItem(type.DisplayName, EntityManager.GetEntityType(type.EntityType),
                                                                         type.ImageIndex));
                    }
                }
            }

            ActionHelpers.PopulateEnumItems(cmbFieldType, typeof (CustomFieldEditorType));
        }

        /// <summary>
        /// Every assignment runs OnDataSourceSet, even when the same object is assigned again, so
        /// the default-value editor is rebuilt each time.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                OnDataSourceSet();
            }
        }

        public IControlHighlighter HighLighting
        {
            get { return m_highLighting; }
            set { m_highLighting = value; }
        }

        public void RefreshBindings()
        {
            // Passing false re-reads the bound values without treating the schema as changed.
            bindingSource1.ResetBindings(false);
        }

        void OnDataSourceSet()
        {
            bindingSource1.DataSource = dataSource;
            // The chained assignment gives all three combos the same flag: once a definition is no
            // longer new, its entity type, field type and linked entity type can't be changed
            // here.
            cmbEntityType.Properties.ReadOnly = cmbFieldType.Properties.ReadOnly = cboLinkedEntityType.ReadOnly = !ORMUtilities.IsNew(dataSource);// make read only if the item is not new

            // For a data source of any other type, no editor is rebuilt and the previous one stays
            // in the panel.
            if(dataSource is CustomFieldDefinition)
            {
                OnFieldTypeChanged(((CustomFieldDefinition)dataSource).FieldType);
            }
        }

        private void cmbFieldType_EditValueChanged(object sender, EventArgs e)
        {
            // Drop-down values apply only to ComboTextEdit and ComboTextList. The linked entity type
            // applies only to EntityLink.
            layoutItemDropDownValues.Visibility = (cmbFieldType.EditValue.Equals(CustomFieldEditorType.ComboTextEdit) || cmbFieldType.EditValue.Equals(CustomFieldEditorType.ComboTextList)) ? LayoutVisibility.Always : LayoutVisibility.Never;

            layoutItemLinkedEntityType.Visibility = cmbFieldType.EditValue.Equals(CustomFieldEditorType.EntityLink)
                                                        ? LayoutVisibility.Always
                                                        : LayoutVisibility.Never;

            // The type test guards the cast, so a value that is not the enum changes only the
            // visibility above.
            if (cmbFieldType.EditValue is CustomFieldEditorType)
            {
                OnFieldTypeChanged((CustomFieldEditorType)cmbFieldType.EditValue);
            }
        }

        void OnFieldTypeChanged(CustomFieldEditorType type)
        {
            // The old editor is taken out of the panel first, so only one editor is ever hosted,
            // for example when switching from Text (TextEdit) to Boolean (CheckEdit).
            if(_defaultValueEditor != null)
            {
                pnlDefaultValueEditor.Controls.Remove(_defaultValueEditor);
            }

            // The new control is created on each call, and its value starts from the definition's
            // DefaultValue through CreateDefaultValueBindings.
            _defaultValueEditor = CreateDefaultValueEditor(type);

            if (_defaultValueEditor != null)
            {
                CreateDefaultValueBindings();
                pnlDefaultValueEditor.Controls.Add(_defaultValueEditor);
            }

            // Image and EntityLink have no default value, so the whole default group, including the
            // clear button, is hidden for them.
            layoutGroupDefaultValue.Visibility =_defaultValueEditor != null ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        BaseEdit CreateDefaultValueEditor(CustomFieldEditorType type)
        {
            switch (type)
            {
                default:
                    // Any enum value without a case below ends here with a translated message, so
                    // adding an enum member needs a case here.
                    throw new ArgumentOutOfRangeException(TS.TranslateFS("Unknown CustomFieldEditorType {0}", type));

                case CustomFieldEditorType.Text:
                case CustomFieldEditorType.ComboTextEdit:
                case CustomFieldEditorType.ComboTextList:
                    return new TextEdit();

                case CustomFieldEditorType.Notes:
                    var memoEdit = new MemoEdit();
                    // AutoHeight is turned off so that the three-line height sticks.
                    memoEdit.Properties.LinesCount = 3;
                    memoEdit.Properties.AutoHeight = false;
                    return memoEdit;

                case CustomFieldEditorType.Integer:
                    var txtInteger = new TextEdit();
                    txtInteger.Properties.Mask.MaskType = MaskType.Numeric;
                    // The "d" numeric mask accepts whole numbers only.
                    txtInteger.Properties.Mask.EditMask = "d";
                    return txtInteger;

                case CustomFieldEditorType.Currency:
                    var txtCurrency = new TextEdit();
                    txtCurrency.Properties.Mask.MaskType = MaskType.Numeric;
                    txtCurrency.Properties.Mask.UseMaskAsDisplayFormat = true;
                    return txtCurrency;

                case CustomFieldEditorType.Decimal:
                    var txtPercent = new TextEdit();
                    txtPercent.Properties.Mask.MaskType = MaskType.Numeric;
                    txtPercent.Properties.Mask.EditMask = "c";
                    txtPercent.Properties.Mask.UseMaskAsDisplayFormat = true;
                    return txtPercent;

                case CustomFieldEditorType.Date:
                case CustomFieldEditorType.DateTime:

                    // Date and DateTime get a check box rather than a date picker, so their
                    // default value is the checked state.
                    var chk= new CheckEdit();
                    chk.Text = TS.Translate("Default To 'Now'");
                    return chk;

                case CustomFieldEditorType.Time:
                    var edtTimeEditor = new TimeEdit();
                    edtTimeEditor.Properties.Mask.EditMask = "T";
                    edtTimeEditor.Properties.Mask.UseMaskAsDisplayFormat = true;
                    return edtTimeEditor;

                case CustomFieldEditorType.Boolean:
                    var btnGenericEdit = new CheckEdit();
                    // The Boolean check box has no caption, and its checked state is the default
                    // value itself.
                    btnGenericEdit.Text = "";
                    return btnGenericEdit;

                case CustomFieldEditorType.Image:
                    return null;

                case CustomFieldEditorType.UniqueIdentifier:
                    var txtGUid = new TextEdit();

                    txtGUid.Properties.Mask.MaskType = MaskType.RegEx;
                    // The pattern takes 8-4-4-4-12 groups of hex digits joined by hyphens, and
                    // only the uppercase letters A-F are in its class.
                    txtGUid.Properties.Mask.EditMask = @"[0-9A-F]{8}(-[0-9A-F]{4}){3}-[0-9A-F]{12}";

                    txtGUid.Properties.Mask.UseMaskAsDisplayFormat = true;
                    return txtGUid;

                case CustomFieldEditorType.EmailAddress:
                case CustomFieldEditorType.TelephoneNumber:
                case CustomFieldEditorType.IndexedText:

                    var txtCommandString = new TextEdit();
                    // The typed default for these three types is capped at 250 characters.
                    txtCommandString.Properties.MaxLength = 250;
                    return txtCommandString;

                case CustomFieldEditorType.EntityLink:
                    return null;
            }
        }

        /// <summary>
        /// In spite of its name, this copies DefaultValue into the editor once. Later edits don't
        /// flow back until RefreshNested runs.
        /// </summary>
        void CreateDefaultValueBindings()
        {
            _defaultValueEditor.Dock = DockStyle.Fill;
            try
            {
                // If the stored value doesn't suit the new editor, the exception is swallowed and
                // the editor keeps its initial value.
                _defaultValueEditor.EditValue = ((CustomFieldDefinition)dataSource).DefaultValue;
            }
            catch
            {
                // INT-11068 you cant just do this because the value does not map with the type being chosen
            }
        }

        public void RefreshNested()
        {
            // Only a CustomFieldDefinition data source is written back. Any other source, or null,
            // makes this a no-op.
            CustomFieldDefinition cfd = dataSource as CustomFieldDefinition;

            if (cfd == null)
                return;

            // The default value editor is not data-bound, so its value reaches the definition only
            // here. For Image and EntityLink there is no editor, and DefaultValue is left as it is.
            if (_defaultValueEditor != null)
                cfd.DefaultValue = _defaultValueEditor.EditValue;
        }

        public ValidationOutcome GetLayoutOptions()
        {
            // No checks are made, and Clean is always returned.
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            // Always reports Completed without doing any work.
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            // Always reports Completed without doing any work.
            return SaveResult.Completed;
        }


        private void _UpdateKeyFromName(object sender, EventArgs e)
        {
            // The key follows the name while the definition is new, or while its key is still
            // empty. After that, an existing key is kept when the name is edited.
            if (ORMUtilities.IsNew(dataSource) || string.IsNullOrEmpty(((CustomFieldDefinition) dataSource).KeyIdentifier))
            {
                ((CustomFieldDefinition) dataSource).KeyIdentifier = string.Format("cf_{0}",
                                                                                   Misc.StripNonAlphaNumericCharacters
                                                                                       (FieldNameTextEdit.Text));
                // Resetting the bindings shows the new key in the bound controls, because it was
                // set on the object directly rather than through a control.
                bindingSource1.ResetBindings(false);
            }
        }

        private void btnClearDefaultValue_Click(object sender, EventArgs e)
        {
            if (_defaultValueEditor == null)
                return;

            // Clearing only empties the editor. The definition's DefaultValue becomes null when
            // RefreshNested copies the value back.
            _defaultValueEditor.EditValue = null;
        }
    }

}
