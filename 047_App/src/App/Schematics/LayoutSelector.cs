using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Lets the operator pick one of the given dock layouts to load (023's DefaultLayoutPicker, 054's
    /// LayoutSelector); the chosen layout, or null when cancelled.
    /// </summary>
    public class LayoutSelector : XtraForm
    {
        private readonly ListBox lstLayouts = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public LayoutSelector(IEnumerable<Layout> layouts)
        {
            Text = TS.Translate("Load Layout");
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 300;
            lstLayouts.Items.AddRange(layouts.Cast<object>().ToArray());
            var btnOk = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(lstLayouts);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            lstLayouts.DoubleClick += (sender, e) => { if (SelectedLayout != null) DialogResult = DialogResult.OK; };
        }

        public Layout SelectedLayout => lstLayouts.SelectedItem as Layout;

        public static Layout Show(IEnumerable<Layout> layouts)
        {
            using (var dialog = new LayoutSelector(layouts))
            {
                if (dialog.ShowDialog(ClientMetadataHolder.IsInitialized ? ClientMetadataHolder.Instance.MainForm : null) != DialogResult.OK)
                    return null;
                return dialog.SelectedLayout;
            }
        }
    }

    /// <summary>
    /// "Save As New" of the layout ribbon group (023's SystemLayoutCommand, 054's LayoutViewerLauncher):
    /// the current dock layout saved under a name the operator gives, as a system layout when the
    /// operator may create them, else as a personal layout.
    /// </summary>
    public static class LayoutSaver
    {
        public static Layout SaveAsNew()
        {
            string name;
            using (var dialog = new global::Singletons.InputDialog { Text = TS.Translate("Save Layout As") })
            {
                if (dialog.ShowDialog() != DialogResult.OK || string.IsNullOrWhiteSpace(dialog.Value))
                    return null;
                name = dialog.Value;
            }
            var session = ClientContext.ClientSession;
            Layout layout;
            if (session.Permissions.TypePermissionsSummary.ForType(typeof(SystemLayout)).Create)
                layout = new SystemLayout { Name = name, ApplicationType = session.ApplicationType };
            else
                layout = new PersonalLayout { Name = name, ApplicationType = session.ApplicationType, Operator = session.CurrentOperator };
            // SaveLayout fills the layout from the window; one that has no ID yet is stored here.
            ClientMetadataHolder.Instance.SaveLayout(layout);
            if (layout.ID == Guid.Empty)
                session.DataServices.SaveEntity(layout);
            return layout;
        }
    }
}
