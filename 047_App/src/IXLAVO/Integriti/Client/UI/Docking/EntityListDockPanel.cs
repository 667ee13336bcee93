/*
 * Shows a list of entities of one CLR Type in a docked panel and persists a grid layout per type.
 * Setting Type, directly or through TypeSerialized during deserialisation, and CreatePanel both
 * call ProcessListType, which does nothing until both Type and Panel exist. Once they do, it
 * applies item permissions, sets the title and icon from the entity registry, and restores any
 * layout saved for the current parent layout. OnListChanged keeps the title showing row and
 * selection counts, and OnPanelClosing writes the layout back.
 */
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class EntityListDockPanel : ListDockPanel
    {
        private App.Schematics.EntityInfo m_entityInfo;
        private void ProcessListType()
        {
            // Type may be set during deserialisation before the panel exists, which is why
            // CreatePanel calls this again.
            if (Type == null || Panel == null)
                return;

            if (m_listControl != null)
            {
                m_listControl.ApplyItemPermissions(new App.Grid.ListQuery(Type));
            }

            m_entityInfo = EntityInfo.Registry.GetTypeInfo(Type);
            if (m_entityInfo != null)
            {
                // The "Loading" title is later replaced by OnListChanged once the list reports
                // rows.
                UpdatePanelTextAndHeader(TS.TranslateFS("Loading {0}", m_entityInfo.PluralName), m_entityInfo.PluralName);
                SetPanelImage();
            }

            // Nothing can be restored without a current layout ID and a list control.
            if (ClientMetadataHolder.Instance.LayoutId == Guid.Empty || m_listControl == null)
                return;

            EntityListPanelLayout entityListLayout =
                    ClientContext.ClientSession.DataServices.CreateQuery<EntityListPanelLayout>()
                                    .Where(Filter.And(Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId), Filter.Equal("EntityType", Type.FullName)))
                                    .FirstResult();
            if (entityListLayout != null)
                RestoreLayoutFromXML(entityListLayout.PanelLayoutData);
        }

        public EntityListDockPanel() : base()
        {

        }

        protected override object Icon
        {
            get { return (object)m_entityInfo?.IconSvg ?? m_entityInfo?.SmallIconImage; }
        }

        private Type m_type;
        [XmlIgnore]
        public Type Type
        {
            get { return m_type; }
            set
            {
                // Assigning the same type again is ignored so the list is not reprocessed.
                if (m_type == value)
                    return;
                m_type = value;
                ProcessListType();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("Type")]
        public string TypeSerialized
        {
            get
            {
                if (Type == null)
                    return null;
                // The assembly-qualified name lets Type.GetType resolve types from other
                // assemblies on load; a name that cannot be resolved gives null, leaving Type
                // null.
                return Type.AssemblyQualifiedName;
            }
            set
            {
                if (value == null)
                {
                    Type = null;
                    return;
                }
                Type = Type.GetType(value);
            }
        }

        public override void CreatePanel()
        {
            base.CreatePanel();
            ProcessListType();
        }


        public override void ConfigureDocument()
        {
            base.ConfigureDocument();
        }

        protected override void OnListChanged()
        {
            if (Panel==null)
                return;
            StringBuilder sb = new StringBuilder();
            int itemCount = m_navigator.RowCount;
            int selectedCount = m_listControl.GridView.SelectedRowsCount;

            // Depends on m_entityInfo having been set by ProcessListType; with 1234 rows the title
            // reads "<plural name> (Showing 1,234)".
            sb.AppendFormat(TS.TranslateFS("{1} (Showing {0:#,0})", itemCount, m_entityInfo.PluralName));

            // With 3 rows selected this appends " (3 Selected)"; nothing is added when none are
            // selected.
            if (selectedCount > 0)
                sb.AppendFormat(TS.TranslateFS(" ({0:#,#} Selected)", selectedCount));

            Panel.Text = sb.ToString();
        }

        protected override void OnPanelClosing()
        {
            // If there is no RPC connection the layout is not saved and closing continues.
            try
            {
                Layout item = ClientMetadataHolder.Instance.GetLayout();
                if (item == null || Type == null)
                    return;

                // Reuses the saved record for this parent layout and type full name, or creates
                // one, so each pair keeps a single stored layout.
                var entityListPanelLayout = ClientContext.ClientSession.DataServices.CreateQuery<EntityListPanelLayout>()
                                                        .Where(Filter.And(Filter.Equal("ParentLayout", item), Filter.Equal("EntityType", Type.FullName)))
                                                        .FirstResult()
                                          ?? new EntityListPanelLayout() { EntityType = Type.FullName,ParentLayout=item };
                entityListPanelLayout.PanelLayoutData = this.SaveLayoutDataToXML();
                ClientContext.ClientSession.DataServices.SaveEntity(entityListPanelLayout);

            }
            catch (IXLAVO.RPC.NoRPCConnectionException)
            {
               
            }
        }
    }
}
