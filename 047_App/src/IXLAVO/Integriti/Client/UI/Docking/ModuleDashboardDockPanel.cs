/*
 * Shows a dashboard for one LAN module in a managed dock panel, picking the dashboard control
 * class from the module's type and following the module focused in navigation. Setting
 * ModuleToEdit runs OnModuleToEditChanged, whether the value is set directly or comes from the
 * NavigationState focus event subscribed in CreatePanel. OnModuleToEditChanged swaps in a new
 * dashboard control only when the required class differs, and otherwise reloads the existing one.
 * OnPanelClosed unsubscribes from navigation before disposing the dashboard.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using App.Schematics;
using DevExpress.XtraBars.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
	public class ModuleDashboardDockPanel : ManagedDockPanel
	{
        private LANModuleBase m_moduleToEdit;

		protected override object Icon
		{
			get
			{
                if (ModuleToEdit == null)
                {
                    return null;
                }

                EntityInfo entityInfo = EntityInfo.Registry.GetTypeInfo(ModuleToEdit.GetType());
                if (entityInfo  == null)
				{
					return null;
				}
				return (object)entityInfo.IconSvg ?? entityInfo.SmallIconImage;
			}
		}

		[XmlIgnore]
		public ModuleDashboardControl DashboardControl
		{
			get;
			private set;
		}

        [XmlIgnore]
        public LANModuleBase ModuleToEdit
        {
            get
            {
                return m_moduleToEdit;
            }
            set
            {

                 // Once a module is shown, changes are ignored while the parent control is not
                 // visible to the user. The first assignment always passes this check.
                 if (m_moduleToEdit != null && ParentControl != null && !IXLAVO.UI.Misc.IsControlVisibleToUser(ParentControl))
                {
                    return;
                }
                // Selecting a module with the same identity again does nothing, so focusing it a
                // second time causes no reload.
                if (m_moduleToEdit != null && value != null && m_moduleToEdit.GetIdentity().Equals(value.GetIdentity()))
                {
                    return;
                }

                m_moduleToEdit = value;
                OnModuleToEditChanged();
            }
        }

        public ModuleDashboardDockPanel()
		{
		}

        private void OnModuleToEditChanged()
        {
            // A null module leaves the current dashboard and title unchanged.
            if (m_moduleToEdit == null)
            {
                return;
            }

            Type moduleDashType = typeof(ModuleDashboardControl); // default type

            // Module types not listed here keep the base ModuleDashboardControl.
            if (ModuleToEdit.ModuleType == ModuleType.ControlModule)
            {
                moduleDashType = typeof(ControllerDashboardControl);
            }
            else if (ModuleToEdit.ModuleType == ModuleType.LCDTerminal)
            {
                moduleDashType = typeof(LcdTerminalDashboardControl);
            }
            else if (ModuleToEdit.ModuleType == ModuleType.GraphicTerminal)
            {
                moduleDashType = typeof(GraphicTerminalDashboardControl);
            }
            else if (ModuleToEdit.ModuleType == ModuleType.Expander)
            {
                moduleDashType = typeof(ExpanderDashboardControl);
            }
            else if (ModuleToEdit.ModuleType == ModuleType.RFExpander)
            {
                moduleDashType = typeof(RfExpanderDashboardControl);
            }
            else if (ModuleToEdit.ModuleType == ModuleType.TwoDoorReader)
            {
                moduleDashType = typeof(TwoDoorDashboardControl);
            }
            else if (ModuleToEdit.ModuleType == ModuleType.IntelligentReader)
            {
                moduleDashType = typeof(IntelligentReaderDashboardControl);
            }

            // For example, moving from a control module to an expander removes and disposes the
            // ControllerDashboardControl and creates an ExpanderDashboardControl. Moving between
            // two expanders keeps the control and only calls LoadModule.
            if (DashboardControl != null && DashboardControl.GetType() != moduleDashType)
            {
                ParentControl.Controls.Remove(DashboardControl);
                DashboardControl.Dispose();
                DashboardControl = null;
            }

            if (DashboardControl == null)
            {
                // Each class chosen above needs a public parameterless constructor for
                // Activator.CreateInstance.
                DashboardControl = Activator.CreateInstance(moduleDashType) as ModuleDashboardControl;
                DashboardControl.Dock = DockStyle.Fill;
                DashboardControl.LoadModule(m_moduleToEdit.ID);
                ParentControl.Controls.Add(DashboardControl);
            }
            else
            {
                DashboardControl.LoadModule(m_moduleToEdit.ID);
            }
            SetPanelImage();
            Panel.Text = TS.TranslateFS("Module Editor Dashboard - {0}", m_moduleToEdit != null ? m_moduleToEdit.Name : "");
		}

		public override void CreatePanel()
		{
			base.CreatePanel();
			UpdatePanelTextAndHeader(TS.Translate("Module Editor Dashboard"));

            // Shows any module that was assigned before the panel was created.
            OnModuleToEditChanged();
            NavigationState.Instance.FocusChanged += Instance_FocussedItemChanged;
		}

        private void Instance_FocussedItemChanged(object sender, EventArgs e)
        {
            if(NavigationState.Instance.FocussedModule == null)
            {
                return;
            }

            // Loads the focused module by id and assigns it through the setter, so the setter's
            // visibility and identity checks apply.
            ModuleToEdit = ClientContext.ClientSession.DataServices.GetObjectById<LANModuleBase>(NavigationState.Instance.FocussedModule._ID);
        }

        protected override void OnPanelClosed()
        {
            // Unsubscribing first stops the navigation singleton from calling into this panel
            // after its dashboard is disposed.
            NavigationState.Instance.FocusChanged -= Instance_FocussedItemChanged;
            if (DashboardControl != null)
			{
				DashboardControl.Dispose();
				DashboardControl = null;
			}
			DisposePanel();
			RaiseClosed();
		}
	}
}
