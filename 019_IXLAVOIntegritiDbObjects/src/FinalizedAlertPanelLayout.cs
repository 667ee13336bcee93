/*
 * Declares a serializable DockPanelLayout subtype tagged with PanelType.FinalizedAlertView. It
 * adds two settable column properties: an integer time limit and a TimePeriods unit.
 */
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("FinalizedAlertPanelLayout", "FinalizedAlertPanelLayouts")]
    [Union]
    [TypeId(PanelType.FinalizedAlertView)]
    public class FinalizedAlertPanelLayout : DockPanelLayout
    {
        public FinalizedAlertPanelLayout() : base()
        {

        }

        /// <summary>
        /// Starts at 0 until set, and nothing here checks its range.
        /// </summary>
        [Column]
        public int TimeLimit { get; set; }

        [Column]
        public TimePeriods TimeUnit { get; set; }

    }
}
