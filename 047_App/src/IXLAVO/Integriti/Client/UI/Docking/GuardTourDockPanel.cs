/*
 * Hosts a guard tour view inside a managed dock panel, linking it to an optional tour definition
 * and a day limit, and saves its grid layout against the current client layout. CreatePanel builds
 * the view, pushes the stored day limit, definition and extra filter into it, then restores any
 * saved grid layout. OnPanelClosing writes the layout back before OnPanelClosed disposes the view.
 * The definition is serialized as a type-plus-identity pair and reloaded through the data services
 * when deserialized. The panel title tracks the view's shown tour count through the view's
 * ListChanged event.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using App.Schematics;
using DevExpress.XtraBars.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
	public class GuardTourDockPanel : ManagedDockPanel
	{
		private EntityInfo m_entityInfo;

		/// <summary>
		/// Day limit kept while the view does not exist; CreatePanel copies it into the view's
		/// DayCounter.
		/// </summary>
		private int m_dayLimit;

		[XmlIgnore]
		public GuardTourDefinition AssociatedTourDefinition { get; set; }

		/// <summary>
		/// Serialized form of AssociatedTourDefinition: only its runtime type and identity are
		/// written, and the setter reloads the object from the data services. A null value or a
		/// missing type clears the definition.
		/// </summary>
		[XmlElement("AssociatedTourDefinition")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		public TypedIdentifier AssociatedTourDefinitionSerialized
		{
			get
			{
				if (AssociatedTourDefinition == null)
				{
					return null;
				}
				return new TypedIdentifier(AssociatedTourDefinition.GetType(), AssociatedTourDefinition.GetIdentity());
			}
			set
			{
				if (value == null || value.Type == null)
				{
					AssociatedTourDefinition = null;
					return;
				}
				AssociatedTourDefinition = ClientContext.ClientSession.DataServices.GetObject(value.Type, value.ID) as GuardTourDefinition;
			}
		}

		protected override object Icon
		{
			get
			{
				if (m_entityInfo == null)
				{
                    return null;
				}
				return (object)m_entityInfo.IconSvg ?? m_entityInfo.SmallIconImage;
			}
		}

		public int DayLimit
		{
			get
			{
				// Reads the view's live DayCounter once the view exists, and the stored value
				// otherwise.
				return GuardTourViewControl?.DayCounter ?? m_dayLimit;
			}
			set
			{
				m_dayLimit = value;
				if (GuardTourViewControl != null)
				{
					GuardTourViewControl.DayCounter = m_dayLimit;
				}
			}
		}

		[XmlIgnore]
		public GuardTourView GuardTourViewControl { get; private set; }

		public GuardTourDockPanel()
		{
		}

		public override void CreatePanel()
		{
			// Icon returns null until this lookup has run.
			m_entityInfo = EntityInfo.Registry.GetTypeInfo(typeof(GuardTourInstance));
			base.CreatePanel();
			GuardTourViewControl = new GuardTourView();
			GuardTourViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
			GuardTourViewControl.ListChanged += GuardTourViewControl_ListChanged;
			GuardTourViewControl.DayCounter = m_dayLimit;
			ParentControl.Controls.Add(GuardTourViewControl);
			UpdatePanelTextAndHeader(GetBasePanelText());
			Panel.AllowDrop = true;
			GuardTourViewControl.SetDefinition(AssociatedTourDefinition);
			GuardTourViewControl.ExternalFilter = GetExtraCriteria();
			if (ClientMetadataHolder.Instance.LayoutId != Guid.Empty)
			{
				// Takes the first saved guard tour layout whose ParentLayout matches the current
				// layout id. If none is found, the view keeps its default grid.
				GuardTourPanelLayout guardTourPanelLayout = ClientContext.ClientSession.DataServices.CreateQuery<GuardTourPanelLayout>().Where(Filter.And(Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId))).FirstResult();
				if (guardTourPanelLayout != null)
				{
					RestoreLayoutFromXML(guardTourPanelLayout.PanelLayoutData);
				}
			}
		}

        public override void RefreshVisibility()
        {
			// Both visibility methods dereference the view, so they are only valid between
			// CreatePanel and OnPanelClosed.
			GuardTourViewControl.StartSubscribingForTours();
		}

        public override void UpdateVisibility(bool bIsVisible)
        {
            GuardTourViewControl.SubscribeAndRefresh(bIsVisible);
        }

        protected virtual string GetBasePanelText()
		{
			if (AssociatedTourDefinition == null)
			{
				return TS.Translate("Guard Tour Viewer");
			}
			return TS.TranslateFS("Guard Tour Viewer ({0})", AssociatedTourDefinition.Name);
		}

		/// <summary>
		/// Returns null here; derived panels can override it to supply the filter that CreatePanel
		/// hands to the view as ExternalFilter.
		/// </summary>
		protected virtual FilterExpression GetExtraCriteria()
		{
			return null;
		}

		protected override void OnPanelClosed()
		{
			if (GuardTourViewControl != null)
			{
				GuardTourViewControl.Dispose();
				// Clearing the property makes DayLimit fall back to its stored value after close,
				// and stops the ListChanged handler from reading the view.
				GuardTourViewControl = null;
			}
			DisposePanel();
			RaiseClosed();
		}

		protected override void OnPanelClosing()
		{
			// Finds or creates the GuardTourPanelLayout record for this layout and stores the
			// current grid XML in it. A lost RPC connection is swallowed, so the panel still
			// closes without saving.
			try
			{
				IXLAVO.Integriti.DbObjects.Layout layout = ClientMetadataHolder.Instance.GetLayout();
				if (layout != null)
				{
					GuardTourPanelLayout guardTourPanelLayout = ClientContext.ClientSession.DataServices.CreateQuery<GuardTourPanelLayout>().Where(Filter.And(Filter.Equal("ParentLayout", layout))).FirstResult();
					if (guardTourPanelLayout == null)
					{
						guardTourPanelLayout = new GuardTourPanelLayout
						{
							ParentLayout = layout
						};
					}
					guardTourPanelLayout.PanelLayoutData = SaveLayoutDataToXML();
					ClientContext.ClientSession.DataServices.SaveEntity(guardTourPanelLayout);
				}
			}
			catch (IXLAVO.RPC.NoRPCConnectionException)
			{
			}
		}

		/// <summary>
		/// Wraps the grid layout as the text of a GridLayout element under layoutData, so the
		/// nested XML is escaped rather than parsed. RestoreLayoutFromXML reads the same path.
		/// </summary>
		public string SaveLayoutDataToXML()
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml("<layoutData />");
			XmlNode xmlNode = xmlDocument.SelectSingleNode("layoutData");
			XmlElement element = xmlDocument.CreateElement("GridLayout");
			element.InnerText = GuardTourViewControl.LayoutXml;
			xmlNode.AppendChild(element);
			return xmlDocument.OuterXml;
		}

		public void RestoreLayoutFromXML(string layoutData)
		{
			XmlDocument document2 = new XmlDocument();
			document2.LoadXml(layoutData);
			XmlNode xmlNode2 = document2.SelectSingleNode("layoutData/GridLayout");
			// A document without a GridLayout element leaves the current grid untouched; malformed
			// XML makes LoadXml throw.
			if (xmlNode2 != null)
			{
				GuardTourViewControl.LayoutXml = xmlNode2.InnerText;
			}
		}

		private void GuardTourViewControl_ListChanged(object sender, System.EventArgs e)
		{
			if (Panel != null)
			{
				// For example, a definition named North with 3 shown tours gives, before
				// translation, "Guard Tour Viewer (North): Showing 3 Tours".
				Panel.Text = TS.TranslateFS("{0}: Showing {1} Tours", GetBasePanelText(), GuardTourViewControl.ShownTourCount);
			}
		}

		public override void UpdateActiveDisplayTheme()
		{
			GuardTourViewControl.UpdateActiveDisplayTheme();
		}
	}
}
