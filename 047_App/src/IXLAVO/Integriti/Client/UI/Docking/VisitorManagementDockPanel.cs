/*
 * Hosts a VisitorManagementView built from a VisitorManagementConfiguration that is chosen and
 * serialized by its ID. Setting Configuration, or creating the panel, runs ProcessConfiguration.
 * Once both the panel and the configuration exist, ProcessConfiguration replaces any existing view
 * with a new one. When the view loads, its layout is restored from a VisitorManagementPanelLayout
 * tied to the current client layout. Closing the panel writes that layout back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class VisitorManagementDockPanel : ManagedDockPanel
    {
        /// <summary>
        /// Holds the last configuration set or fetched. The Configuration getter does not read it;
        /// it loads the object again on every read.
        /// </summary>
        protected VisitorManagementConfiguration m_configuration;

        public VisitorManagementDockPanel()
        {

        }

        protected override object Icon => EntityInfo.Registry.GetTypeInfo(typeof(VisitorManagerVisit))?.IconForDisplay;

        [XmlIgnore]
        public VisitorManagementView VisitorManagementControl { get; private set; }

        public Guid VisitorManagementConfigurationID { get; set; }

        [XmlIgnore]
        public VisitorManagementConfiguration Configuration
        {
            get
            {
                if (VisitorManagementConfigurationID == Guid.Empty) return null;

                // Every read calls the data services, so ProcessConfiguration, which reads
                // Configuration several times, makes several fetches.
                m_configuration = ClientContext.ClientSession.DataServices.GetObjectById<VisitorManagementConfiguration>(VisitorManagementConfigurationID);

                return m_configuration;
            }
            set
            {
                // Assigning a configuration with the current ID is ignored. Null always passes: it
                // clears the ID to Guid.Empty, and ProcessConfiguration then returns early,
                // leaving any existing view in place.
                if (value != null && value.ID == VisitorManagementConfigurationID) return;

                m_configuration = value;
                VisitorManagementConfigurationID = m_configuration?.ID ?? Guid.Empty;
                ProcessConfiguration();
            }
        }

        public override void CreatePanel()
        {
            base.CreatePanel();

            Panel.AllowDrop = true;

            ProcessConfiguration();
        }

        private void ProcessConfiguration()
        {
            if (Panel == null || Configuration == null) return;

            if (VisitorManagementControl != null)
            {
                // The old view is removed and disposed before its replacement is added, so only
                // one view fills the panel.
                ParentControl.Controls.Remove(VisitorManagementControl);
                VisitorManagementControl.Dispose();
            }

            UpdatePanelTextAndHeader(Configuration.Name);

            VisitorManagementControl = new VisitorManagementView(Configuration);
            // Restoring the saved layout is deferred to the new view's Load event.
            VisitorManagementControl.Load += VisitorManagementControl_Load;
            VisitorManagementControl.Dock = DockStyle.Fill;
            ParentControl.Controls.Add(VisitorManagementControl);
        }

        protected override void OnPanelClosed()
        {
            if (VisitorManagementControl != null)
            {
                VisitorManagementControl.Dispose();
                VisitorManagementControl = null;
            }

            DisposePanel();
            RaiseClosed();
        }

        private void VisitorManagementControl_Load(object sender, EventArgs e)
        {
            if (ClientMetadataHolder.Instance.LayoutId == Guid.Empty) return;

            // Picks the first record whose ParentLayout ID equals the active LayoutId.
            var vmLayout = ClientContext.ClientSession.DataServices.ListAll<VisitorManagementPanelLayout>().FirstOrDefault(spl => spl.ParentLayout != null && spl.ParentLayout.ID == ClientMetadataHolder.Instance.LayoutId);
            if (vmLayout != null)
            {
                RestoreLayoutFromXML(vmLayout);
            }
        }

        protected override void OnPanelClosing()
        {
            try
            {
                var currentLayout = ClientMetadataHolder.Instance.GetLayout();
                if (currentLayout == null) return;

                // Looks up the record by the active LayoutId. When none matches, a new one is
                // created and tied to currentLayout.
                var panelLayout = ClientContext.ClientSession.DataServices.ListAll<VisitorManagementPanelLayout>()
                        .FirstOrDefault(spl =>
                            spl.ParentLayout != null && spl.ParentLayout.ID == ClientMetadataHolder.Instance.LayoutId);

                if (panelLayout == null)
                {
                    panelLayout = new VisitorManagementPanelLayout
                    {
                        ParentLayout = currentLayout
                    };
                }

                panelLayout.PanelLayoutData = SaveLayoutDataToXML();
                ClientContext.ClientSession.DataServices.SaveEntity(panelLayout);
            }
            catch (IXLAVO.RPC.NoRPCConnectionException) { }
        }

        public string SaveLayoutDataToXML()
        {
            // With no view, the stored layout becomes an empty string, which RestoreLayoutFromXML
            // later skips as blank.
            if (VisitorManagementControl == null)
                return string.Empty;

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml("<layoutData />");

            System.Xml.XmlNode layoutDataNode = doc.SelectSingleNode("layoutData");

            // Builds <layoutData><VisitorManagerLayout>…</VisitorManagerLayout></layoutData>, with
            // the view's layout XML stored as escaped text.
            System.Xml.XmlElement vmLayout = doc.CreateElement("VisitorManagerLayout");
            vmLayout.InnerText = VisitorManagementControl.LayoutXml;
            layoutDataNode.AppendChild(vmLayout);

            return doc.OuterXml;
        }

        public void RestoreLayoutFromXML(VisitorManagementPanelLayout layoutData)
        {
            // Blank stored data is skipped. The view must already exist, as it does when this runs
            // from the Load handler.
            if (string.IsNullOrWhiteSpace(layoutData.PanelLayoutData)) return;

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(layoutData.PanelLayoutData);

            System.Xml.XmlNode vmLayout = doc.SelectSingleNode("layoutData/VisitorManagerLayout");

            VisitorManagementControl.LayoutXml = vmLayout.InnerText;
        }
    }
}
