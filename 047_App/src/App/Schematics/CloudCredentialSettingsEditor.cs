/*
 * Lets the user edit a cloud credential settings object in a property grid that fills the control.
 * Setting DataSource hands the object to the grid, which raises CustomRepositoryEditor for each
 * row; five named fields get the repository items built in the designer part of the class. The
 * four hyperlink editors clear their value on Delete, or open an entity picker on their other
 * button and store the pick as an object reference. The credential-type combo swaps the chosen
 * enum value for newly generated settings, shows those settings by their type's description, then
 * closes the editor and refits the grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Control allowing the editing of a <see cref="CloudCredentialSettings"/> object.
    /// </summary>
    public partial class CloudCredentialSettingsEditor : XtraUserControl, IDataSourceEditor
    {
        /// <summary>
        /// The current value of the object for to represent. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get
            {
                // Reads straight from the grid, so the result is the object the grid is editing,
                // or null when nothing has been set.
                return m_propertyGrid.SelectedObject;
            }
            set
            {
                // The object is assigned first because expanding and refreshing act on the rows
                // the grid builds from it; expanding shows nested rows without the user opening
                // each one.
                m_propertyGrid.SelectedObject = value;
                m_propertyGrid.ExpandAllRows();
                m_propertyGrid.RefreshRows();
            }
        }

        /// <summary>
        /// Generates a new control instance.
        /// </summary>
        public CloudCredentialSettingsEditor()
        {
            // Must run first: it creates rpitemCboEditCloudCredentialType, which the next call
            // fills with the CloudCredentialType values.
            InitializeComponent();
            // Add combox items
            ActionHelpers.PopulateEnumItems(rpitemCboEditCloudCredentialType, typeof(CloudCredentialType));
        }

        #region Property Grid

        /// <summary>
        /// Applies custom repository editors to the shown properties
        /// </summary>
        private void m_propertyGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            // Rows are matched by exact field name. Unlisted rows fall through with Handled
            // untouched, so the grid keeps its default editor for them; each listed case sets
            // Handled so the assigned item is used instead.
            switch (e.RowProperties.FieldName)
            {
                // The Settings row holds a CloudCredentialSettings object but is edited with a
                // combo of CloudCredentialType values; the combo's changing and display handlers
                // below convert between the two.
                case "Settings":
                    {
                        e.RepositoryItem = rpitemCboEditCloudCredentialType;
                        e.Handled = true;
                        break;
                    }
                case "EmailSenderService":
                    {
                        e.RepositoryItem = rpitemBtnEditEmailSender;
                        e.Handled = true;
                        break;
                    }
                case "EmailCustomField":
                    {
                        e.RepositoryItem = rpitemBtnEditEmailCustomField;
                        e.Handled = true;
                        break;
                    }
                case "SMSSenderService":
                    {
                        e.RepositoryItem = rpitemBtnEditSMSSender;
                        e.Handled = true;
                        break;
                    }
                case "MobileNumberCustomField":
                    {
                        e.RepositoryItem = rpitemBtnEditSMSCustomField;
                        e.Handled = true;
                        break;
                    }
            }
        }

        #endregion

        #region Editors

        /// <summary>
        /// Handle changes in EmailSender
        /// </summary>
        private void rpitemBtnEditEmailSender_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // The sender is the in-place editor made from the repository item, so setting its
            // EditValue changes the value of the row being edited.
            IRHyperlinkEdit editor = (IRHyperlinkEdit)sender;
            switch (e.Button.Kind)
            {
                // The designer gives each hyperlink item a Delete button and a default
                // EditorButton, which DevExpress creates as an ellipsis; Delete only clears the
                // reference to null.
                case ButtonPredefines.Delete:
                    editor.EditValue = null;
                    break;
            }

            switch (e.Button.Kind)
            {
                case ButtonPredefines.Ellipsis:
                    // Offers one translated category, loaded exclusively, of communication
                    // services whose HandlerType is email service settings.
                    var cands = new FindEntityForm.EntityCategory(TS.Translate("Communication Handlers")
                        , null
                        , typeof(CommunicationService)
                        , Filter.AnyOf("HandlerType", new CommunicationHandlerType[] { CommunicationHandlerType.EmailServiceSettings })
                        , null);
                    CommunicationService serviceToEdit = FindEntityForm.SelectObject<CommunicationService>(new FindEntityForm.EntityCategory[] { cands }, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                    // A null result from the picker leaves the row's current value unchanged.
                    if (serviceToEdit != null)
                    {
                        // The chosen entity is stored wrapped in a serialized reference with the
                        // entity as its stub, not as the entity itself.
                        editor.EditValue = new SerializedIntegritiObjectRef<CommunicationService>() { StubValue = serviceToEdit };
                    }
                    break;
            }
        }

        /// <summary>
        /// Handle changes in EmailCustomField
        /// </summary>
        private void rpitemBtnEditEmailCustomField_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            IRHyperlinkEdit editor = (IRHyperlinkEdit)sender;
            switch (e.Button.Kind)
            {
                case ButtonPredefines.Delete:
                    editor.EditValue = null;
                    break;
            }

            switch (e.Button.Kind)
            {
                case ButtonPredefines.Ellipsis:
                    // Same flow as the email sender, but the picker lists custom field definitions
                    // whose field type is email address.
                    var cands = new FindEntityForm.EntityCategory(TS.Translate("Custom Fields")
                        , null
                        , typeof(CustomFieldDefinition)
                        , Filter.AnyOf("FieldType", new CustomFieldEditorType[] { CustomFieldEditorType.EmailAddress })
                        , null);
                    CustomFieldDefinition customFieldToEdit = FindEntityForm.SelectObject<CustomFieldDefinition>(new FindEntityForm.EntityCategory[] { cands }, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                    if (customFieldToEdit != null)
                    {
                        editor.EditValue = new SerializedIntegritiObjectRef<CustomFieldDefinition>() { StubValue = customFieldToEdit };
                    }
                    break;
            }
        }

        /// <summary>
        /// Handle changes in SMSSender
        /// </summary>
        private void rpitemBtnEditSMSSender_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            IRHyperlinkEdit editor = (IRHyperlinkEdit)sender;
            switch (e.Button.Kind)
            {
                case ButtonPredefines.Delete:
                    editor.EditValue = null;
                    break;
            }

            switch (e.Button.Kind)
            {
                case ButtonPredefines.Ellipsis:
                    {
                        // Offers communication services whose handler type is text message service
                        // settings.
                        var cands = new FindEntityForm.EntityCategory(TS.Translate("Communication Handlers")
                            , null
                            , typeof(CommunicationService)
                            , Filter.AnyOf("HandlerType", new CommunicationHandlerType[] { CommunicationHandlerType.TextMessageServiceSettings, CommunicationHandlerType.TextMessageServiceSettings })
                            , null);
                        CommunicationService serviceToEdit = FindEntityForm.SelectObject<CommunicationService>(new FindEntityForm.EntityCategory[] { cands }, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                        if (serviceToEdit != null)
                        {
                            editor.EditValue = new SerializedIntegritiObjectRef<CommunicationService>() { StubValue = serviceToEdit };
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Handle changes in SMSCustomField
        /// </summary>
        private void rpitemBtnEditSMSCustomField_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            IRHyperlinkEdit editor = (IRHyperlinkEdit)sender;
            switch (e.Button.Kind)
            {
                case ButtonPredefines.Delete:
                    editor.EditValue = null;
                    break;
            }

            switch (e.Button.Kind)
            {
                case ButtonPredefines.Ellipsis:
                    // Lists custom field definitions of telephone number type for the mobile
                    // number row.
                    var cands = new FindEntityForm.EntityCategory(TS.Translate("Custom Fields")
                        , null
                        , typeof(CustomFieldDefinition)
                        , Filter.AnyOf("FieldType", new CustomFieldEditorType[] { CustomFieldEditorType.TelephoneNumber })
                        , null);
                    CustomFieldDefinition customFieldToEdit = FindEntityForm.SelectObject<CustomFieldDefinition>(new FindEntityForm.EntityCategory[] { cands }, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                    if (customFieldToEdit != null)
                    {
                        editor.EditValue = new SerializedIntegritiObjectRef<CustomFieldDefinition>() { StubValue = customFieldToEdit };
                    }
                    break;
            }
        }

        /// <summary>
        /// Handle custom item display for cloud credential type editor
        /// </summary>
        private void rpitemCboEditCloudCredentialType_CustomItemDisplayText(object sender, CustomItemDisplayTextEventArgs e)
        {
            // The combo's value is the settings object rather than the enum, so its text comes
            // from the description of the object's CredentialServiceType; any other value keeps
            // its default text.
            if (e.Value is CloudCredentialSettings credSettings)
            {
                e.DisplayText = EnumDescriptionTypeConverter.GetEnumDescription(credSettings.CredentialServiceType);
            }
        }

        /// <summary>
        /// Handle new value for cloud credential type editor
        /// </summary>
        private void rpitemCboEditCloudCredentialType_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // A picked enum value is replaced, before it is committed, by fresh settings generated
            // for that type, so the row keeps holding a CloudCredentialSettings object and the
            // previous object is replaced. A value that is not a CloudCredentialType passes
            // through unchanged.
            if (e.NewValue is CloudCredentialType newCredType)
            {
                CloudCredentialSettings replacementSettings = CloudCredentialSettings.GenerateNewSettings(newCredType);
                e.NewValue = replacementSettings;
            }
        }

        /// <summary>
        /// Handle a change in cloud credential settings value
        /// </summary>
        private void rpitemCboEditCloudCredentialType_EditValueChanged(object sender, EventArgs e)
        {
            // Closes the active combo editor and then fits the grid to its contents, so the rows
            // of the replacement settings are sized for display.
            m_propertyGrid.CloseEditor();
            m_propertyGrid.BestFit();
        }

        #endregion
    }
}
