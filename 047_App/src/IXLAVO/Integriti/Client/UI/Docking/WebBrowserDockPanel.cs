/*
 * Hosts a BrowserControl in a dockable panel and points it at BrowserUrl. The URL can be set
 * before or after CreatePanel. ProcessUrl applies it only once the control exists and the URL is
 * non-empty, and CreatePanel calls ProcessUrl again after adding the control.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class WebBrowserDockPanel : ManagedDockPanel
    {
        private string m_browserUrl;

        public WebBrowserDockPanel()
        {

        }

        protected override object Icon => ImageResources.DBEdit_Webpage_16x16;

        [XmlIgnore]
        public BrowserControl BrowserControl { get; private set; }

        public string BrowserUrl
        {
            get => m_browserUrl;
            set
            {
                m_browserUrl = value;
                ProcessUrl();
            }
        }

        private void ProcessUrl()
        {
            // An empty URL leaves the current page unchanged rather than clearing it.
            if (string.IsNullOrEmpty(BrowserUrl) || BrowserControl == null) return;

            BrowserControl.Url = BrowserUrl;
        }

        public override void CreatePanel()
        {
            base.CreatePanel();

            UpdatePanelTextAndHeader("Browser".Translate());

            // If the browser control cannot be created, the user is shown a message and the
            // exception is rethrown, so the panel is never given a control.
            try
            {
                BrowserControl = new BrowserControl();
            }
            catch (Exception)
            {
                MessageBox.Show("Could Not Load Browser Control. Please See the Log File for more Details.".Translate(), "Could Not Load Browser.".Translate());
                throw;
            }

            BrowserControl.Dock = DockStyle.Fill;
            ParentControl.Controls.Add(BrowserControl);

            ProcessUrl();
        }

        protected override void OnPanelClosed()
        {
            if (BrowserControl != null)
            {
                BrowserControl.Dispose();
                BrowserControl = null;
            }

            DisposePanel();
            RaiseClosed();
        }
    }
}
