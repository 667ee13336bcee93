/*
 * Hosts a schematic map viewer in a dockable panel and saves its dock layout for each client
 * layout. SchematicID identifies the schematic. The Schematic getter looks it up through the data
 * services and caches it, and the older MapId form holds a numeric id that is matched against
 * OldID and then replaced by the schematic's own identifier. ProcessMap creates the
 * SchematicMapControl on first use and points it at the schematic; it runs from CreatePanel and
 * whenever Schematic is assigned, including through the viewer's SchematicSelected event. When the
 * viewer loads it restores a saved SchematicsPanelLayout for the current layout id, and when the
 * panel is closing it writes that layout back.
 */
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.UI;
using IXLAVO.Util;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class SchematicsMapDockPanel : ManagedDockPanel
    {
        /// <summary>
        /// Cache for the Schematic getter. It counts as valid only while its identity equals
        /// SchematicID.
        /// </summary>
        protected Schematic m_schematic;

        protected override object Icon
        {
            get
            {
                App.Schematics.EntityInfo info = Schematic != null ? EntityInfo.Registry.GetTypeInfo(Schematic.GetType()) : null;
                return (object)info?.IconSvg ?? info?.SmallIconImage;
            }
        }

        [XmlIgnore]
        public SchematicMapControl MapViewerControl { get; private set; }
        public override bool HasDefaultPanel { get { return true; } }
        /// <summary>
        /// Reading gives 0 unless SchematicID holds a long. Setting it stores a SchematicMap
        /// identifier whose ID is that number, and the Schematic getter resolves it later.
        /// </summary>
        public long MapId
        {
            get
            {
                return (SchematicID?.ID as long?) ?? 0;
            }

            set
            {
                SchematicID = new TypedIdentifier(typeof(SchematicMap), value);
            }
        }

        /// <summary>
        /// Under the XmlSerializer ShouldSerialize convention, false keeps MapId out of the output.
        /// MapId is still read when the XML has it, and SchematicID carries the identity on save.
        /// </summary>
        public bool ShouldSerializeMapId()
        {
            return false;
        }

        public TypedIdentifier SchematicID { get; set; }

        [XmlIgnore]
        public Schematic Schematic
        {
            get
            {
                if (SchematicID == null) return null;
                // Looks the schematic up again when nothing is cached or when SchematicID has been
                // changed to point somewhere else.
                if (m_schematic == null || !SchematicID.Equals(new TypedIdentifier(m_schematic)))
                {
                    // Numeric-id case. With MapId = 42 this queries the first SchematicMap whose
                    // OldID is 42. If one is found, SchematicID becomes its real identifier so
                    // later reads hit the cache. If none is found, m_schematic stays null and
                    // every read queries again.
                    if (SchematicID.Type == typeof(SchematicMap) && SchematicID.ID is long)
                    {
                        long id = (long)SchematicID.ID;
                        QueryableORMData<SchematicMap> data = ClientContext.ClientSession.DataServices.Query<SchematicMap>();
                        m_schematic = data.FirstOrDefault(sm => sm.OldID == id);
                        if (m_schematic != null) SchematicID = new TypedIdentifier(m_schematic);
                    }
                    else
                        m_schematic = ClientContext.ClientSession.DataServices.GetObject(SchematicID.Type, SchematicID.ID) as Schematic;
                }
                return m_schematic;
            }

            set
            {
                // Assigning a schematic with the same identity as the cached one returns early and
                // avoids reloading the viewer. A null value does not return early here.
                if (value != null && value.GetIdentity().Equals(m_schematic?.GetIdentity())) return;
                m_schematic = value;
                SchematicID = new TypedIdentifier(m_schematic);
                ProcessMap();
            }
        }

        private void UpdateHeaderFromMap()
        {
            UpdatePanelTextAndHeader(MapViewerControl?.CurrentSchematic?.Name);
        }

        /// <summary>
        /// Uses the base count until the viewer exists.
        /// </summary>
        public override long AlertCount => MapViewerControl?.CountAlarms() ?? base.AlertCount;

        public SchematicsMapDockPanel() : base()
        {

        }

        public override void CreatePanel()
        {
            base.CreatePanel();
            Panel.AllowDrop = true;
            ProcessMap();
        }

        private void ProcessMap()
        {
            // Before CreatePanel there is no Panel, so this returns early, and CreatePanel calls
            // it again.
            if (Panel == null || Schematic == null) return;
            UpdatePanelTextAndHeader(Schematic.Name);

            // The control and its handlers are created only once; later calls just point
            // CurrentSchematic at the new schematic.
            if (MapViewerControl == null)
            {
                MapViewerControl = new SchematicMapControl();
                MapViewerControl.MapChanged += Viewer_ViewerMapChanged;
                MapViewerControl.SchematicSelected += MapViewerControl_SwitchToMap;
                MapViewerControl.Load += MapViewerControl_Load;
                MapViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
                ParentControl.Controls.Add(MapViewerControl);
            }

            MapViewerControl.CurrentSchematic = Schematic;
        }

        public void ZoomToItem(TypedIdentifier db, uint percentageOnMap)
        {
            // RunWhenReady postpones the zoom until the viewer is ready. If no viewer exists the
            // call does nothing.
            MapViewerControl?.RunWhenReady(() => MapViewerControl.ZoomToItem(db, percentageOnMap));
        }

        public void ResetZoom(bool animate = true)
        {
            MapViewerControl?.RunWhenReady(() => MapViewerControl.ResetMapZoom(animate));
        }

        /// <summary>
        /// Going through the Schematic setter updates the identifier, the header and the viewer
        /// together.
        /// </summary>
        private void MapViewerControl_SwitchToMap(object sender, IXLAVO.Util.EventArgs<Schematic> e)
        {
            Schematic = e.Data;
        }

        private void Viewer_ViewerMapChanged(object sender, EventArgs e)
        {
            // Uses Invoke so the header is updated on the panel's thread.
            Panel.Invoke(new System.Windows.Forms.MethodInvoker(UpdateHeaderFromMap));
        }

        protected override void OnPanelClosed()
        {
            if (MapViewerControl != null)
            {
                MapViewerControl.MapChanged -= Viewer_ViewerMapChanged;
                MapViewerControl.SchematicSelected -= MapViewerControl_SwitchToMap;
                MapViewerControl.Load -= MapViewerControl_Load;
                MapViewerControl.Dispose();
                MapViewerControl = null;
            }
            DisposePanel();
            RaiseClosed();
        }

        private void MapViewerControl_Load(object sender, EventArgs e)
        {
            // Guid.Empty means there is no current layout to restore from.
            if (ClientMetadataHolder.Instance.LayoutId == Guid.Empty)
                return;
            SchematicsPanelLayout layout = ClientContext.ClientSession.DataServices.Query<SchematicsPanelLayout>()
                .FirstOrDefault(spl => spl.ParentLayout != null && spl.ParentLayout.ID == ClientMetadataHolder.Instance.LayoutId);
            if (layout != null)
            {
                RestoreLayoutFromXML(layout);
            }
        }

        protected override void OnPanelClosing()
        {
            // If the RPC connection is lost while closing, the exception is swallowed so the panel
            // still closes, but the layout is not saved.
            try
            {
                Layout l = ClientMetadataHolder.Instance.GetLayout();
                if (l == null || MapViewerControl == null) return;


                SchematicsPanelLayout layout = ClientContext.ClientSession.DataServices.Query<SchematicsPanelLayout>()
                    .FirstOrDefault(spl => spl.ParentLayout != null && spl.ParentLayout.ID == ClientMetadataHolder.Instance.LayoutId);
                // Keeps one SchematicsPanelLayout per parent layout, reusing the stored one or
                // creating a new one.
                if (layout == null) layout = new SchematicsPanelLayout() { ParentLayout = l };
                //store the layout to something and add it to a panel settings object
                layout.PanelLayoutData = SaveLayoutDataToXML();
                // LayersControlVisible holds the viewer's AutoHide value, and RestoreLayoutFromXML
                // sets AutoHide from it again.
                layout.LayersControlVisible = MapViewerControl.AutoHide;

                ClientContext.ClientSession.DataServices.SaveEntity(layout);
            }
            catch (IXLAVO.RPC.NoRPCConnectionException)
            { }
        }

        /// <summary>
        /// Stores the viewer's layout XML as escaped text inside layoutData/DockPanelLayout, which
        /// RestoreLayoutFromXML reads back through InnerText. Requires MapViewerControl to exist.
        /// </summary>
        public string SaveLayoutDataToXML()
        {

            XmlDocument xLayout = new XmlDocument();
            xLayout.LoadXml("<layoutData />");
            XmlNode layoutNode = xLayout.SelectSingleNode("layoutData");

            XmlElement xml;

            xml = xLayout.CreateElement("DockPanelLayout");
            xml.InnerText = MapViewerControl.LayoutXml;
            layoutNode.AppendChild(xml);

            return xLayout.OuterXml;
        }

        public void RestoreLayoutFromXML(SchematicsPanelLayout layoutData)
        {
            XmlDocument xLayout = new XmlDocument();
            xLayout.LoadXml(layoutData.PanelLayoutData);

            XmlNode xmlVar = xLayout.SelectSingleNode("layoutData/DockPanelLayout");
            MapViewerControl.LayoutXml = xmlVar.InnerText;

            // Setting AutoHide waits until the viewer is ready.
            MapViewerControl.RunWhenReady(() => MapViewerControl.AutoHide = layoutData.LayersControlVisible);
        }
    }
}
