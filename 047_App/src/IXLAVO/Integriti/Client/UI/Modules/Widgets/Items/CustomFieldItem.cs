/*
 * Edits one custom field of the alert bound to the widget. At design time the field is chosen by
 * name: CustomFieldName looks up the cached definition, which sets the caption and rebinds the
 * control. At run time each context change loads the alert's stored value into the control, or the
 * definition's default when nothing is stored. On closing, a changed value is written back to the
 * alert and logged as a response message. A mandatory field blocks finalize until it has a value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class CustomFieldItem : WidgetItem
    {
        /// <summary>
        /// XmlIgnore keeps the definition out of XML serialization, so only the name is stored; the
        /// CustomFieldName setter looks the definition up again from that name.
        /// </summary>
        private CustomFieldDefinition m_customField;
        protected AlertCustomFieldControl m_setCustomField;
        private string m_customFieldName;

        public CustomFieldItem()
        {
        }

        [Browsable(false),EditorBrowsable(EditorBrowsableState.Never),XmlIgnore]
        public CustomFieldDefinition CustomField
        {
            get => m_customField;
            set
            {
                m_customField = value;
                // A null definition, such as one from an unknown name, falls back to the generic
                // translated caption.
                DisplayText = m_customField != null ? m_customField.Name : TS.Translate("Custom Field");
            }
        }

        [IRDisplayName("Custom Field"), IRCategory("Settings"), IRDescription("Sets the Custom Field to link to")]
        public string CustomFieldName
        {
            get => m_customFieldName;
            set
            {
                m_customFieldName = value;
                // Setting the name always replaces the definition and the caption. If the control
                // already exists, it is rebound to the new definition with the current font.
                CustomField = DBObjectTypeInfo.GetCachedCustomFieldDefinition(value);
                m_setCustomField?.Bind(CustomField, TextFont);
            }
        }

        public override Control CreateControl()
        {
            m_setCustomField = new AlertCustomFieldControl();
            // Binding here makes the new control reflect whatever definition CustomFieldName
            // resolved before the control existed.
            m_setCustomField.Bind(CustomField, TextFont);
            m_setCustomField.Name = string.Format("Control_{0}", UniqueNameId);
            m_setCustomField.Enter += this.SetCustomField_Enter;
            if (string.IsNullOrEmpty(DisplayText))
                DisplayText = CustomField?.Name ?? TS.Translate("Custom Field");

            return m_setCustomField;
        }

        private void SetCustomField_Enter(object sender, EventArgs e)
        {
            OnGotFocus();
        }

        public override void OnWidgetClosing()
        {
            base.OnWidgetClosing();
            // There is nothing to save when the control was never created.
            if (m_setCustomField == null)
                return;
            if (ContextCache.CurrentContext is AlertWidgetContext context)
                if (context.Alert != null)
                {
                    // The value is read and written through the alert's accessor, keyed by
                    // CustomFieldName rather than by the definition object.
                    var original = context.Alert.CustomFieldAccessor.GetValue(CustomFieldName);
                    var modified = m_setCustomField.Value;
                    // Only a differing value produces a message and a write. When the new value is
                    // null, an empty string appears in the message instead.
                    if (original != modified)
                    {
                        // The message names the current operator, the field's display name and the
                        // new value, in the form: Operator A updated field B to "C".
                        AddResponseMessage(TS.TranslateFS("Operator {0} updated field {1} to \"{2}\"",ClientContext.ClientSession.CurrentOperator.Actor.Name, CustomField.Name, modified == null ? "" : modified.ToString()));
                        context.Alert.CustomFieldAccessor.SetValue(CustomFieldName, modified);
                    }
                }
        }

        public override bool IsValidForFinalize()
        {
            // For a mandatory field with an existing control, the answer is decided here: a null
            // value blocks finalize, any other value allows it, and the base check is skipped.
            // Non-mandatory or unbound items defer to the base check.
            if (CustomField != null && m_setCustomField != null)
            {
                if (CustomField.Mandatory)
                    return m_setCustomField.Value != null;
            }

            return base.IsValidForFinalize();
        }
        protected override void OnBoundContextChanged()
        {
            GetCustomFieldValue();
            base.OnBoundContextChanged();
        }

        private void GetCustomFieldValue()
        {
            if (m_setCustomField == null)
                return;
            //Look Up the values
            if (ContextCache.CurrentContext is AlertWidgetContext context)
                if (context.Alert != null)
                    if (CustomField != null)
                    {
                        object values = context.Alert.CustomFieldAccessor.GetValue(CustomFieldName);
                        // A stored null is replaced by the definition's default only when the
                        // definition has one; otherwise the control is set to null.
                        if (values == null && CustomField.HasDefaultValue)
                        {
                            values = CustomField.RetrieveDefaultValue();
                        }
                        m_setCustomField.Value = values;
                    }
        }
        protected override RepositoryItem OnCustomRepositoryItem(string propertyName)
        {
            // Only the CustomFieldName property gets a custom editor; every other property returns
            // null.
            if (propertyName.Equals("CustomFieldName"))
            {
                var reposItemCombo = new RepositoryItemComboBox();
                // The combo is filled only for alert contexts, listing each custom field property
                // exposed on Alert. For other context types it starts empty but still gets the New
                // Field button.
                if (typeof(AlertWidgetContext).IsAssignableFrom(ContextType))
                    foreach (
                        CustomFieldPropertyDescriptor field in TypeDescriptor.GetProperties(typeof(Alert))
                            .OfType<CustomFieldPropertyDescriptor>())
                        reposItemCombo.Items.Add(field.Name);

                //Add the button to Create
                EditorButton btnNewCustomField = new EditorButton();
                btnNewCustomField.Kind = ButtonPredefines.Glyph;
                btnNewCustomField.Caption = "New Field";
                // A width of -1 lets the button size itself to its caption.
                btnNewCustomField.Width = -1;
                reposItemCombo.Buttons.Add(btnNewCustomField);
                reposItemCombo.ButtonClick += reposItem_ButtonClick;
                reposItemCombo.EditValueChanged += reposItem_EditValueChanged;
                return reposItemCombo;
            }

            return null;
        }

        void reposItem_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the Glyph button added above reacts here.
            if (e.Button.Kind != ButtonPredefines.Glyph)
                return;
            // Builds an unsaved definition with id 0, aimed at Alert in an alert context, and lets
            // the operator fill it in a modal editor.
            CustomFieldDefinition newField =
                (CustomFieldDefinition)ClientMetadataHolder.Instance.CreateEntity(typeof(CustomFieldDefinition), 0);
            if (typeof(AlertWidgetContext).IsAssignableFrom(ContextType))
                newField.EntityType = typeof(Alert);

            using (var frmCustomFieldName = new ItemEditorForm(new ObjectEditorProvider()))
            {
                frmCustomFieldName.DataSource = newField;
                frmCustomFieldName.ShowDialog();
                // If the definition is still new after the dialog closes, it was not saved, so the
                // combo is left unchanged.
                if (newField.IsNew())
                    return;
                var cbo = sender as ComboBoxEdit;
                // The new key is added to the list and selected, which raises EditValueChanged and
                // so links this item to the new field.
                cbo.Properties.Items.Add(newField.KeyIdentifier);
                cbo.EditValue = newField.KeyIdentifier;
            }
        }

        void reposItem_EditValueChanged(object sender, EventArgs e)
        {
            var cbo = sender as BaseEdit;
            // A non-string edit value becomes null, which clears the link.
            CustomFieldName = cbo.EditValue as string;
        }
    }
}
