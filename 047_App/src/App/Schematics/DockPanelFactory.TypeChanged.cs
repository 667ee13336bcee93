using System;
using System.Linq;
using DevExpress.XtraBars.Docking;
using IXLAVO.Integriti.Client.UI.Docking;

namespace App.Schematics
{
    public partial class DockPanelFactory
    {
        /// <summary>
        /// Reloads the rows of every open entity list and filtered list that shows the type (or a
        /// base type of it); the flags do not change what is reloaded.
        /// </summary>
        public void NotifyTypeChanged(Type type, bool added, bool removed)
        {
            foreach (var panel in Manager.Panels.OfType<DockPanel>().Select(p => p.Tag).OfType<ListDockPanel>())
            {
                Type panelType = (panel as EntityListDockPanel)?.Type ?? (panel as FilteredEntityListDockPanel)?.EntityType;
                if (panelType != null && panelType.IsAssignableFrom(type))
                    panel.RefreshVisibility();
            }
        }
    }
}
