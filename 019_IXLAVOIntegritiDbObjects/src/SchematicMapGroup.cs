#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity;
using IXLAVO.Util.Translation;
using System.Xml.Serialization;
using System.ServiceProcess;

using static IXLAVO.Util.Extensions;

using IXLAVO.ORM.Entity.Changes;

    using IXLAVO.Integriti.DbObjects.Schematics;


#endregion

#if CLIENT
#endif

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Schematic Map Group", "Schematic Map Groups")]
    [Table(Name = "SchematicMapGroup")]
    public class SchematicMapGroup : Schematic
    {
        [OneToMany, Composition]
        public List<RefSchematicMapGroup> SchematicMapGroupRefs { get; set; }

        public SchematicMapGroup()
        {
            SchematicMapGroupRefs = new List<RefSchematicMapGroup>();
        }

        [IRCategory("Map Tiles")]
        [IRDisplayName("Enable Map Tiles")]
        [IRDescription("")]
        [Column]
        public bool EnableMapTiles { get; set; }

        public override bool Equals(object obj)
        {
            var test = obj as SchematicMapGroup;
            if (test == null) return false;
            return ID.Equals(test.ID);
        }

        public override int GetHashCode() 
        {
            return ID.GetHashCode();
        }
    }

}
