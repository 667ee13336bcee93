using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Lists the stored media of one type and lets the user pick one; SelectedItem holds the pick
    /// once the form closes with OK.
    /// </summary>
    public class ChooseMediaForm : XtraForm
    {
        private readonly ListBoxControl list = new ListBoxControl { Dock = DockStyle.Fill };
        private readonly SimpleButton okButton = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly SimpleButton cancelButton = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public ChooseMediaForm(ResourceBase.Types type)
        {
            Text = TS.TranslateFS("Choose {0}", type);
            Width = 400;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            list.DoubleClick += (s, e) => { if (list.SelectedItem != null) { DialogResult = DialogResult.OK; Close(); } };
            foreach (ResourceBase media in ClientContext.ClientSession.DataServices.ListAll<MediaFileData>().Where(m => m.Type == type))
                list.Items.Add(media);
        }

        public ResourceBase SelectedItem => list.SelectedItem as ResourceBase;
    }
}
