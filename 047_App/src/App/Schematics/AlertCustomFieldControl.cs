using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Hosts one editor built from a custom field definition and forwards its value changes and key
    /// releases as this control's own events.
    /// </summary>
    public class AlertCustomFieldControl : XtraUserControl
    {
        private System.ComponentModel.IContainer components;

        public AlertCustomFieldControl()
        {
            InitializeComponent();
        }

        public event EventHandler ValueChanged;

        //Desc.:Wrapper around assigning a value to the 'active' control
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            // Returns null until Bind has created an editor, and sets are dropped until then.
            get => editor?.EditValue;
            set
            {
                if (editor != null)
                    editor.EditValue = value;
            }
        }

        //Desc.:Function to set the base custom field that is used to create this control
        //Note.:Runs create on this custom field of the parent entity
        public void Bind(CustomFieldDefinition fieldDefinition, Font font)
        {
            //Set the current field definition
            customFieldDefinition = fieldDefinition;

            // Rebinding removes the previous editor so only one editor is docked here at a time.
            if (editor != null)
                Controls.Remove(editor);

            editor = CreateEditor(font);
            editor.Dock = DockStyle.Fill;
            // Handlers are attached to each new editor, so Bind must be called before ValueChanged
            // or KeyUp can fire.
            editor.EditValueChanged += OnEditorEditValueChanged;
            editor.KeyUp += OnEditorKeyUp;

            Controls.Add(editor);
        }

        private void OnEditorKeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        private void OnEditorEditValueChanged(object sender, EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        private BaseEdit editor;
        /// <summary>
        /// Shared across all instances, so every field control uses the same factory and controls
        /// manager.
        /// </summary>
        private static RepositoryItemFactory repositoryItemFactory = new RepositoryItemFactory(null);
        private static ControlsManager controlsManager = new ControlsManager();
        private CustomFieldDefinition customFieldDefinition;

        //Desc.:Function to generate a new control based on the base definition (this has been passed already and will not change)
        public BaseEdit CreateEditor(Font font)
        {
            //The property is looked up on the alert entity, as it defines which properties are getting configured or not
            PropertyDescriptor property = null;
            // Only fields whose entity type is Alert or derives from it are looked up by key on
            // Alert's properties.
            if (customFieldDefinition != null && typeof(Alert).IsAssignableFrom(customFieldDefinition.EntityType))
                property = TypeDescriptor.GetProperties(typeof(Alert))[customFieldDefinition.KeyIdentifier];

            // Unknown keys, non-alert entities and a null definition all fall back to a plain memo
            // editor.
            if (property == null)
                return new MemoEdit();

            var repositoryItem = repositoryItemFactory.CreateRepositoryItem(property);
            BaseEdit control;

            //Create the control based on suggestions
            if (repositoryItem != null)
            {
                control = repositoryItem.CreateEditor();
                // The new editor copies its settings from the repository item it was created from.
                control.Properties.Assign(repositoryItem);
            }
            else
            {
                //This should be avoided if possible, but has occurred when IXLAVO.integriti implementation is being truncated due module support
                control = Activator.CreateInstance(controlsManager.GetSuggestedControl(property.PropertyType)) as BaseEdit;
                // This fallback editor starts with empty text instead of a default value.
                control.Text = "";
            }

            //For most, this will be null, but allows an font choice to be supplied by the parent control.
            //Is used when emphasing required fields for alerts
            if (font != null)
                control.Font = font;

            return control;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ctlSetAlertCustomField
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "ctlSetAlertCustomField";
            Size = new System.Drawing.Size(463, 78);
            ResumeLayout(false);
        }
        #endregion
    }
}
