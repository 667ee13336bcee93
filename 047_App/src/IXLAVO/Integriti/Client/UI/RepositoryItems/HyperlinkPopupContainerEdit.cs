using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// A popup container editor that shows its value as a link (RepositoryItemHyperlinkPopupContainerEdit):
    /// the start key or a click (single or double, as the item says) raises OpenLink and, unless
    /// CanShowBrowser says no, starts the link.
    /// </summary>
    public class HyperlinkPopupContainerEdit : PopupContainerEdit
    {
        static HyperlinkPopupContainerEdit()
        {
            RepositoryItemHyperlinkPopupContainerEdit.Register();
        }

        public HyperlinkPopupContainerEdit()
        {
            MaskBox.Cursor = Cursors.Hand;
            MaskBox.Click += (s, e) => { if (Properties.SingleClick) ShowBrowser(EditValue); };
            MaskBox.DoubleClick += (s, e) => { if (!Properties.SingleClick) ShowBrowser(EditValue); };
            MaskBox.KeyDown += (s, e) => { if (Properties.StartKey != null && e.KeyData == Properties.StartKey.Key) { ShowBrowser(EditValue); e.Handled = true; } };
        }

        [Browsable(false)]
        public override string EditorTypeName => RepositoryItemHyperlinkPopupContainerEdit.EDITOR_NAME;

        public new RepositoryItemHyperlinkPopupContainerEdit Properties => (RepositoryItemHyperlinkPopupContainerEdit)base.Properties;

        public event OpenLinkEventHandler OpenLink { add => Properties.OpenLink += value; remove => Properties.OpenLink -= value; }

        /// <summary>Whether the link is started after OpenLink: not when a handler took it or the value is empty.</summary>
        protected virtual bool CanShowBrowser(OpenLinkEventArgs e) => !e.Handled && e.EditValue != null && e.EditValue.ToString().Length > 0;

        public virtual void ShowBrowser(object linkValue)
        {
            var e = new OpenLinkEventArgs(linkValue);
            Properties.RaiseOpenLink(e);
            if (!CanShowBrowser(e))
                return;
            try
            {
                Process.Start(new ProcessStartInfo(e.EditValue.ToString()) { WindowStyle = Properties.BrowserWindowStyle });
            }
            catch (Exception)
            {
            }
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox != null && Properties != null)
            {
                MaskBox.Font = new Font(MaskBox.Font, FontStyle.Underline);
                MaskBox.ForeColor = Properties.GetLinkColor();
            }
        }
    }
}
