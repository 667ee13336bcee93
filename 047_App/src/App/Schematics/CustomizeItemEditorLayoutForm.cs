using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Shows the editor registered for an entity type with its layout open for customisation;
    /// OK stores the customised layout in the given editor layout, Cancel leaves it as it was.
    /// </summary>
    public class CustomizeItemEditorLayoutForm : XtraForm
    {
        private readonly SimpleButton okButton = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly SimpleButton cancelButton = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        private CustomizeItemEditorLayoutForm(Control editor, string title)
        {
            Text = TS.TranslateFS("Customize {0} Layout", title);
            StartPosition = FormStartPosition.CenterParent;
            Size = editor.Size;
            Height += 32;
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            editor.Dock = DockStyle.Fill;
            Controls.Add(editor);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public static void ShowEditor(Type objectType, EntityEditorLayout layout)
        {
            var info = EntityInfo.ForType(objectType);
            if (!(Activator.CreateInstance(info.EditorType) is ILayoutEditor editor))
                return;
            if (!string.IsNullOrEmpty(layout.LayoutData))
                editor.LoadLayout(layout.LayoutData);
            editor.SetCustomizationAllowed(true);
            using (var form = new CustomizeItemEditorLayoutForm((Control)editor, info.DisplayName))
            {
                form.Shown += (s, e) => editor.ToggleCustomizationForm();
                if (form.ShowDialog() == DialogResult.OK)
                    layout.LayoutData = editor.SaveLayout();
            }
        }
    }
}
