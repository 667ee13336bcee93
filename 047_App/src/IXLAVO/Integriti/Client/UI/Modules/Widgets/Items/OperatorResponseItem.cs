/*
 * Hosts an operator response control and relays its submit events to the widget. SubmitMode is
 * passed to the control's submit-mode visibility. ResponseType and CustomFieldName together decide
 * which custom field definition is applied: the definition only when the type is Custom, otherwise
 * null. Each setter pushes its change to the control if the control exists, and CreateControl
 * applies all of them at creation. A plain submit adds the text as a response message, while
 * submit-and-finalise requests finalisation with the text. The designer hides the custom field
 * property unless the type is Custom.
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
    public class OperatorResponseItem : WidgetItem, IDynamicPropertyVisibility
    {
        private OperatorResponseSubmitMode m_submitMode;
        private OperatorResponseType m_responseType;
        private CustomFieldDefinition m_customField;
        private string m_customFieldName;
        protected OperatorResponseControl m_operatorResponse;

        public OperatorResponseItem()
        {
        }

        [IRCategory("Settings"),IRDisplayName("Submit Mode")]
        public OperatorResponseSubmitMode SubmitMode
        {
            get => m_submitMode;
            set
            {
                m_submitMode = value;
                m_operatorResponse?.SetSubmitModeVisibility(m_submitMode);
            }
        }

        [IRDisplayName("Response Type"), IRCategory("Settings")]
        public OperatorResponseType ResponseType
        {
            get => m_responseType;
            set
            {
                m_responseType = value;
                // Switching away from Custom applies null, so the control drops its custom field.
                // The name stays stored, so switching back to Custom restores the field.
                m_operatorResponse?.ApplyCustomFieldDefinition(m_responseType == OperatorResponseType.Custom ? CustomField : null, TextFont);
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlIgnore]
        public CustomFieldDefinition CustomField
        {
            get => m_customField;
            set
            {
                m_customField = value;
                // A null definition falls back to the generic translated caption.
                DisplayText = m_customField != null ? m_customField.Name : TS.Translate("Custom Field");
            }
        }
        [IRCategory("Settings"), IRDescription("Sets the Custom Field to link to"), IRDisplayName("Custom Field")]
        public string CustomFieldName
        {
            get => m_customFieldName;
            set
            {
                m_customFieldName = value;
                // The definition is always resolved and cached, but it reaches the control only
                // while ResponseType is Custom.
                CustomField = DBObjectTypeInfo.GetCachedCustomFieldDefinition(value);
                m_operatorResponse?.ApplyCustomFieldDefinition(m_responseType == OperatorResponseType.Custom ? CustomField : null, TextFont);
            }
        }


        public override Control CreateControl()
        {
            m_operatorResponse = new OperatorResponseControl();
            // Same rule as the setters: the field only takes effect when the response type is Custom.
            m_operatorResponse.ApplyCustomFieldDefinition(m_responseType == OperatorResponseType.Custom ? CustomField : null, TextFont);
            m_operatorResponse.SetSubmitModeVisibility(m_submitMode);
            m_operatorResponse.Name = string.Format("Control_{0}", UniqueNameId);
            m_operatorResponse.Enter += m_operatorResponse_Enter;
            // The control raises separate events for a plain submit and for submit-and-finalise,
            // each carrying the response text.
            m_operatorResponse.SubmitRequested += m_operatorResponse_OnSubmitResponse;
            m_operatorResponse.SubmitAndFinaliseRequested += OperatorResponse_OnSubmitAndFinaliseResponse;
            if (string.IsNullOrEmpty(DisplayText))
                DisplayText = TS.Translate("Operator Response");
            return m_operatorResponse;
        }

        private void OperatorResponse_OnSubmitAndFinaliseResponse(object sender, EventArgs<string> e)
        {
            // The response text is passed with the finalise request; this handler does not call
            // AddResponseMessage itself.
            RequestFinalise(e.Data);
        }

        void m_operatorResponse_OnSubmitResponse(object sender, EventArgs<string> e)
        {
            AddResponseMessage(e.Data);
        }

        void m_operatorResponse_Enter(object sender, EventArgs e)
        {
            OnGotFocus();
        }

        public string GetResponseValue()
        {
            // Returns null before CreateControl has run.
            return m_operatorResponse?.ResponseText;
        }

        protected override RepositoryItem OnCustomRepositoryItem(string propertyName)
        {
            if (propertyName.Equals("CustomFieldName"))
            {
                var reposItemCombo = new RepositoryItemComboBox();
                // The combo is filled only for alert contexts, listing each custom field property
                // on Alert. Other context types still get the New Field button.
                if (typeof(AlertWidgetContext).IsAssignableFrom(ContextType))
                    foreach (CustomFieldPropertyDescriptor field in TypeDescriptor.GetProperties(typeof(Alert)).OfType<CustomFieldPropertyDescriptor>())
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
            // Builds an unsaved definition with id 0, aimed at Alert in an alert context, for the
            // operator to fill in a modal editor.
            CustomFieldDefinition newField = (CustomFieldDefinition)ClientMetadataHolder.Instance.CreateEntity(typeof(CustomFieldDefinition), 0);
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
                // Adding and selecting the new key raises EditValueChanged, which links this item
                // to the new field.
                cbo.Properties.Items.Add(newField.KeyIdentifier);
                cbo.EditValue = newField.KeyIdentifier;
            }
        }

        void reposItem_EditValueChanged(object sender, EventArgs e)
        {
            var cbo = sender as BaseEdit;
            // A non-string edit value becomes null, which clears the field link.
            CustomFieldName = cbo.EditValue as string;
        }

        public bool IsPropertyVisible(string propertyName)
        {
            // Every property other than CustomFieldName is visible. CustomFieldName is shown only
            // when ResponseType is Custom, and hidden for any other response type.
            return propertyName != "CustomFieldName" ||
                   ResponseType == OperatorResponseType.Custom;
        }
    }
}
