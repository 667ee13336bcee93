using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraBars.Docking;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Cycles the dock panels listed in the settings on a timer, or with DwellOnAlerts shows the
    /// one with the most alerts.
    /// </summary>
    public class DockPanelSlideShowController
    {
        private NonReEntrantTimer m_timer;
        private IXLAVO.Integriti.Client.UI.Docking.DockPanelSlideShowSettings m_settings;

        private Guid m_currentPanelId = Guid.Empty;
        private List<IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel> m_panels = new List<IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel>();

        public DockPanelSlideShowController()
        {
            // Created with period -1 so no tick fires until Start sets a real interval.
            m_timer = new NonReEntrantTimer(OnTimerTick, "DockPanel Slide Show", null, -1);
        }

        public IXLAVO.Integriti.Client.UI.Docking.DockPanelSlideShowSettings Settings
        {
            get { return m_settings ?? (m_settings = new IXLAVO.Integriti.Client.UI.Docking.DockPanelSlideShowSettings()); }
            set
            {
                // Stop before swapping settings so no tick runs against the old panel list while
                // the new one is built.
                Stop();
                m_settings = value;
                Start();
            }
        }

        private void Start()
        {
            // A zero interval, or a slide show that is not enabled, leaves the timer stopped.
            int interval = (int)Settings.TimeBetweenPanelChanges.TotalMilliseconds;

            if (!Settings.Enabled || interval == 0)
                return;

            var matchingPanels = (from dockPanel in ClientMetadataHolder.Instance.Manager.Panels.OfType<DockPanel>()
                     where dockPanel.Tag is IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel
                            && Settings.PanelsToSwitch.Contains(dockPanel.ID)
                     select (IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel)dockPanel.Tag).ToList();

            // Sort by position in PanelsToSwitch so the cycle follows the configured order rather
            // than the manager's order.
            m_panels = (from managedPanel in matchingPanels
                                                    orderby Settings.PanelsToSwitch.IndexOf(managedPanel.PanelId) // indexof -1 is gonna be small
                                                    select managedPanel).ToList();

            m_timer.ChangePeriod(interval);
        }

        private void Stop()
        {
            m_timer.ChangePeriod(-1);
        }

        private void OnTimerTick(object state)
        {
            if (!Settings.Enabled)
                return;

            // Find the panel with the highest number of alerts, if the panel has more than 0 then display it
            // If "DwellOnAlerts" is not checked, or there are no alerts then switch to the next panel in the list
            if (Settings.DwellOnAlerts)
            {
                // Starting at zero means a panel needs at least one alert to win; ties keep the
                // earlier panel in the list.
                long highestCount = 0;
                IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel highestCountPanel = null;
                foreach (var candidate in m_panels)
                {
                    var count = candidate.AlertCount;
                    if (count <= highestCount)
                        continue;

                    highestCount = count;
                    highestCountPanel = candidate;
                }

                // With no alerts anywhere, fall through to the normal round-robin step.
                if (highestCountPanel != null)
                {
                    // Recording the dwelt-on panel makes the next plain step continue from it, not
                    // from the old position.
                    m_currentPanelId = highestCountPanel.PanelId;

                    ClientMetadataHolder.Instance.MainForm.BeginInvoke(new MethodInvoker(() =>
                    {
                        highestCountPanel.ShowPanel();
                    }));

                    return;
                }
            }

            // Default to the first listed panel, so after the last entry (or an unknown current
            // id) the cycle wraps; with an empty list this is Guid.Empty and nothing is shown.
            Guid panelIdToDisplay = Settings.PanelsToSwitch.FirstOrDefault();

            if (m_currentPanelId != Guid.Empty && Settings.PanelsToSwitch.Contains(m_currentPanelId))
            {
                var idx = Settings.PanelsToSwitch.IndexOf(m_currentPanelId);

                //bounds check
                if (idx >= 0 && idx + 1 < Settings.PanelsToSwitch.Count)
                    panelIdToDisplay = Settings.PanelsToSwitch[idx + 1];
            }

            // The id advances even when no live panel matches, so a closed panel is skipped on the
            // following tick.
            m_currentPanelId = panelIdToDisplay;

            var panel = m_panels.FirstOrDefault(managedPanel => managedPanel.PanelId == panelIdToDisplay);

            if (panel != null)
            {
                // Invoke on the main form since we are changing the active panel, which requires that we are
                // on a GUI thread.
                // Note: we do not perform this operation synchronously since we don't care right away, and
                // it prevents deadlocks
                ClientMetadataHolder.Instance.MainForm.BeginInvoke(new MethodInvoker(() =>
                {
                    panel.ShowPanel();
                }));
            }
        }
    }
}
