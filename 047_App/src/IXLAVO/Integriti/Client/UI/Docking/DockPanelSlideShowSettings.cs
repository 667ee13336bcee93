/*
 * Stores slide-show options in a form XmlSerializer can write: the enabled and dwell-on-alerts
 * flags, the ordered list of panel ids, and the interval, which is excluded as a TimeSpan and
 * written instead as text through TimeBetweenPanelChangesXml.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class DockPanelSlideShowSettings
    {
        public DockPanelSlideShowSettings()
        {
            PanelsToSwitch = new List<Guid>();
        }

        public bool Enabled { get; set; }
        public bool DwellOnAlerts { get; set; }
        [XmlIgnore]
        public TimeSpan TimeBetweenPanelChanges { get; set; }
        public List<Guid> PanelsToSwitch { get; set; }

        [XmlElement("TimeBetweenPanelChanges")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string TimeBetweenPanelChangesXml
        {
            get { return TimeBetweenPanelChanges.ToString(); }
            set
            {
                TimeSpan timeout;
                // Text that does not parse keeps the current interval, which is zero on a new
                // instance; "00:00:30" gives 30 seconds.
                if (TimeSpan.TryParse(value, out timeout))
                    TimeBetweenPanelChanges = timeout;
            }
        }
    }
}
