using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Layout for a list of entities; EntityType may hold several type names separated by commas.
    /// </summary>
    [Serializable]
    [EntityDisplayName("EntityListPanel", "EntityListPanels")]
	[TypeId(PanelType.EntityList)]
    [Union]
    public class EntityListPanelLayout : DockPanelLayout
    {

        /// <summary>
        /// Parameterless constructor kept so the record can be created when loaded or deserialized.
        /// </summary>
        public EntityListPanelLayout()
        {

        }
        /// <summary>
        /// Entities that this panel can show
        /// Pass in comma separated strings to show more then 1 entity type
        /// </summary>
        [Column]
        public string EntityType { get; set; }

    }
}
