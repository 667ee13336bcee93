#region Using Directives

using System;
using System.Xml.Serialization;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity;
using IXLAVO.Util.Translation;
using System.ServiceProcess;

using static IXLAVO.Util.Extensions;

using IXLAVO.ORM.Entity.Changes;



#endregion

#if CLIENT
#endif

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Map Objects for defining layers on the map.
    /// </summary>
    [Table]
    [EntityDisplayName("Schematic Map Layer", "Schematic Map Layers")]
    public class SchematicMapLayer : IntegritiObject
    {

        [PrimaryKey]
        public Guid ID { get; set; }

        public SchematicMapLayer()
        {
            ID = Guid.NewGuid();
        }
    }
}
