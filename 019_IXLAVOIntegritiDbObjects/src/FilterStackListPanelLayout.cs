/*
 * Gives filter stack list panels a layout type: a DockPanelLayout subclass tagged with
 * PanelType.FilterStackList that adds one long column, FilterID, which holds 0 until a filter is
 * set.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Union]
    [TypeId(PanelType.FilterStackList)]
    [EntityDisplayName("FilterStackListPanelLayout", "FilterStackListPanelLayouts")]
    public class FilterStackListPanelLayout : DockPanelLayout
    {
        public FilterStackListPanelLayout()
        {

        }

        /// <summary>
        /// ID of the filter to show
        /// </summary>
        [Column]
        public long FilterID { get; set; }
    }
}
