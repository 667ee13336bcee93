/*
 * Declares a serializable DockPanelLayout subtype tagged with PanelType.IntercomPanel. It adds one
 * column, and its constructor only calls the base constructor.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Union]
    [EntityDisplayName("IntercomPanel", "IntercomPanels")]
    [TypeId(PanelType.IntercomPanel)]
    public class IntercomPanelLayout : DockPanelLayout
    {
        public IntercomPanelLayout() : base()
        {
        }

        /// <summary>
        /// This is a plain string, so it stays null until set and accepts any value.
        /// </summary>
        [Column]
        public string IntercomType { get; set; }
    }
}
