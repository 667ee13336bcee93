/*
 * Lets the user edit an RF expander in a property grid. Properties marked for hex display get a
 * button editor, and that button's dialog fills in a captured sensor ID. The constructor wires the
 * grid's editor request and the button's click handler, so both rely on InitializeComponent having
 * created the shared IdButtonEdit first.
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
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.UI;
using IXLAVO.Util;
using IXLAVO.Integriti.Client;

namespace App.Schematics
{
    public class EditRfExpander : ControllerEditor
    {
        private System.ComponentModel.IContainer components;

        public DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit IdButtonEdit;

        public EditRfExpander()
        {
            // This call must come first because it creates IdButtonEdit and lays out the grid;
            // subscribing before it would dereference a null editor.
            InitializeComponent();
            propertyGrid.CustomRepositoryEditor += OnCustomRepositoryEditor;
            IdButtonEdit.ButtonClick += IdButtonEdit_ButtonClick;
        }

        void OnCustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            // Resolves the row's field on the selected object's runtime type, so SelectedObject
            // must be non-null whenever the grid asks for an editor.
            var propertyDescriptor = ReflectionHelper.GetPropertyDescriptor(propertyGrid.SelectedObject.GetType(), e.RowProperties.FieldName);

            if (propertyDescriptor != null)
            {
                DisplayFormatInOutAttribute formatAttribute = propertyDescriptor.Attributes.OfType<DisplayFormatInOutAttribute>().FirstOrDefault();
                if (formatAttribute != null)
                {
                    if (formatAttribute != null && formatAttribute.DataFormatString == "Numeric X")
                    {
                        IdButtonEdit.DisplayFormat.FormatType = FormatType.Numeric;
                        // Eight uppercase hex digits with zero padding, so 255 displays as
                        // 000000FF.
                        IdButtonEdit.DisplayFormat.FormatString = "X8";

                        if (formatAttribute.ApplyFormatInEditMode)
                        {
                            IdButtonEdit.EditFormat.FormatType = FormatType.Numeric;
                            // Edit mode drops the padding, so the same 255 is edited as FF.
                            IdButtonEdit.EditFormat.FormatString = "X";
                        }

                        // A regex mask limits typing to one or more hex digits of either case.
                        if (formatAttribute.EditInputFormat == "AlphaNumeric")
                        {
                            (IdButtonEdit as RepositoryItemTextEdit).Mask.EditMask = "[0-9A-Fa-f]+";
                            (IdButtonEdit as RepositoryItemTextEdit).Mask.MaskType = MaskType.RegEx;
                        }

                        // Marking the event handled makes the grid use the shared button editor
                        // for this row; other rows keep the default editor.
                        e.Handled = true;
                        e.RepositoryItem = IdButtonEdit;
                    }
                }
            }
        }

        private void IdButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (CredentialAcquireForm f = new CredentialAcquireForm())
            {
                f.ReviewType = ReviewBase.ReviewTypes.RFZone;
                f.HelpText = TS.Translate("Activate RF sensor to record ID");
                f.ToDoText = TS.Translate("Double Click on record to select ID");
                f.Text = TS.Translate("Sensor ID Picker");
                // Only OK writes the captured credential into the row being edited; cancelling
                // leaves the value as it was.
                if (DialogResult.OK == f.ShowDialog())
                {
                   propertyGrid.EditingValue = f.Credential;
                }
            }

        }

        #region Dispose

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.IdButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.IdButtonEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Location = new System.Drawing.Point(333, 31);
            this.propertyGrid.SelectedObjects = new object[0];
            this.propertyGrid.Size = new System.Drawing.Size(499, 512);
            // 
            // m_HexButtonEdit
            // 
            this.IdButtonEdit.AutoHeight = false;
            this.IdButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.IdButtonEdit.Name = "m_HexButtonEdit";
            // 
            // EditRFExpander
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "EditRFExpander";
            this.Size = new System.Drawing.Size(847, 558);
            ((System.ComponentModel.ISupportInitialize)(this.IdButtonEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
