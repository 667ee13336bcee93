using System;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Layout for an entity list limited to one type; FilteredType restricts items to that type or
    /// its subtypes.
    /// </summary>
    [Serializable]
    [EntityDisplayName("FilteredEntityListPanel", "FilteredEntityListPanels")]
	[TypeId(PanelType.FilteredEntityList)]
    [Union]
    public class FilteredEntityListPanelLayout : DockPanelLayout
    {
        
        public FilteredEntityListPanelLayout()
        {

        }

        /// <summary>
        /// Only displays entities of this type or subtypes from the filter
        /// </summary>
        [Column]
        public string FilteredType { get; set; }
       
    }
}
