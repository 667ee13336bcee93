/*
 * Hosts an intercom system control in a managed dock panel for one integrated device chosen by id,
 * and saves the control's grid layout per client layout and intercom type. CreatePanel builds the
 * control. Only when a device id is set does it bind the control to that device, title the panel
 * from the control's display text and restore a matching saved layout. OnPanelClosing stores the
 * grid layout back before OnPanelClosed disposes the control. The control's Updated event keeps
 * the panel title in step with its display text.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using App.Schematics;
using DevExpress.XtraBars.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
	public class IntercomDockPanel : ManagedDockPanel
	{
		/// <summary>
		/// Integrated device shown by this panel. Guid.Empty means none, which makes CreatePanel
		/// skip binding, titling and layout restore.
		/// </summary>
		private Guid m_integratedDeviceId;

		[XmlIgnore]
		public IntercomSystemControl IntercomSystemControl { get; private set; }

		public Guid IntegratedDeviceId
		{
			get
			{
				return m_integratedDeviceId;
			}
			set
			{
				if (m_integratedDeviceId != value)
				{
					m_integratedDeviceId = value;
				}
			}
		}

		protected override object Icon
		{
			get
			{

                // The icon comes from the intercom point device entity type, not from the bound
                // device's own type.
                EntityInfo entityInfo = EntityInfo.Registry.GetTypeInfo(typeof(IntercomPointDevice));
				if (entityInfo == null)
				{
					return null;
				}
				return (object)entityInfo.IconSvg ?? entityInfo.SmallIconImage;
			}
		}

		public IntercomDockPanel()
		{
		}

		public override void CreatePanel()
		{
			base.CreatePanel();
			IntercomSystemControl = new IntercomSystemControl();
			IntercomSystemControl.Dock = System.Windows.Forms.DockStyle.Fill;
			IntercomSystemControl.Updated += IntercomSystemControl_IntercomQueueChanged;
			ParentControl.Controls.Add(IntercomSystemControl);
			Panel.AllowDrop = true;
			if (IntegratedDeviceId == Guid.Empty || IntercomSystemControl == null)
			{
				return;
			}
			IntercomSystemControl.SetIntercomSystem(IntegratedDeviceId);
			UpdatePanelTextAndHeader(IntercomSystemControl.DisplayText, null);
			if (ClientMetadataHolder.Instance.LayoutId != Guid.Empty)
			{
                // Saved layouts are keyed by parent layout and by the device's runtime type full
                // name, so devices of the same type share one grid layout within a client layout.
                IntegratedDevice integratedDevice =  ClientContext.ClientSession.DataServices.CreateQuery<IntegratedDevice>().Where(Filter.Equal("ID",IntegratedDeviceId)).FirstResult();
                IntercomPanelLayout intercomPanelLayout = ClientContext.ClientSession.DataServices.CreateQuery<IntercomPanelLayout>().Where(Filter.And(Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId),
																																				Filter.Equal("IntercomType",integratedDevice.GetType().FullName))).FirstResult();
				if (intercomPanelLayout != null)
				{
					RestoreLayoutFromXML(intercomPanelLayout.PanelLayoutData);
				}
			}
		}

		private void IntercomSystemControl_IntercomQueueChanged(object sender, System.EventArgs e)
		{
			// Sets the title to the control's current display text each time the control reports
			// an update.
			Panel.Text = IntercomSystemControl.DisplayText;
		}

		protected override void OnPanelClosed()
		{
			if (IntercomSystemControl != null)
			{
				IntercomSystemControl.Dispose();
				IntercomSystemControl = null;
			}
			DisposePanel();
			RaiseClosed();
		}

		protected override void OnPanelClosing()
		{
			// Nothing is saved once the control is gone.
			if (IntercomSystemControl == null)
			{
				return;
			}
			// A lost RPC connection is swallowed, so closing continues without saving.
			try
			{
				Layout layout = ClientMetadataHolder.Instance.GetLayout();
				// Without a current layout or a device id, no record is looked up or written.
				if (layout != null && !(m_integratedDeviceId == Guid.Empty))
				{
                    IntegratedDevice integratedDevice = ClientContext.ClientSession.DataServices.CreateQuery<IntegratedDevice>().Where(Filter.Equal("ID", IntegratedDeviceId)).FirstResult();
                    IntercomPanelLayout intercomPanelLayout = ClientContext.ClientSession.DataServices.CreateQuery<IntercomPanelLayout>().Where(Filter.And(Filter.Equal("ParentLayout", layout),
																																					Filter.Equal("IntercomType", integratedDevice.GetType().FullName))).FirstResult();
					if (intercomPanelLayout == null)
					{
						// A new record gets the same type key that CreatePanel queries by, so the
						// next opening finds it.
						intercomPanelLayout = new IntercomPanelLayout();
						intercomPanelLayout.IntercomType = integratedDevice.GetType().FullName;
						intercomPanelLayout.ParentLayout = layout;
					}
					intercomPanelLayout.PanelLayoutData = SaveLayoutDataToXML();
					ClientContext.ClientSession.DataServices.SaveEntity(intercomPanelLayout);
				}
			}
			catch (IXLAVO.RPC.NoRPCConnectionException)
			{
			}
		}

		/// <summary>
		/// Builds the same layoutData/GridLayout shape that RestoreLayoutFromXML reads; the grid
		/// XML is stored as escaped text.
		/// </summary>
		public string SaveLayoutDataToXML()
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml("<layoutData />");
			XmlNode xmlNode = xmlDocument.SelectSingleNode("layoutData");
			XmlElement element = xmlDocument.CreateElement("GridLayout");
			element.InnerText = IntercomSystemControl.GridLayout;
			xmlNode.AppendChild(element);
			return xmlDocument.OuterXml;
		}

		public void RestoreLayoutFromXML(string layoutData)
		{
			XmlDocument document2 = new XmlDocument();
			document2.LoadXml(layoutData);
			XmlNode xmlNode2 = document2.SelectSingleNode("layoutData/GridLayout");
			// A missing GridLayout element leaves the control's layout as it is.
			if (xmlNode2 != null)
			{
				IntercomSystemControl.GridLayout = xmlNode2.InnerText;
			}
		}
	}
}
