#region Using Directives

using System;
using System.Xml.Serialization;
using IXLAVO.Common;
using IXLAVO.Util;
using IXLAVO.Util.Objects;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Querying;
using IXLAVO.Integriti.Access.DbObjects.TestEnums;
using IXLAVO.Util.Translation;
using System.ServiceProcess;

using IXLAVO.Util.Extensions;
using IXLAVO.Util.Attributes;

using IXLAVO.ORM.Querying.Dynamic;
using IXLAVO.Integriti.Config.DbObjects;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.OAuth;
using IXLAVO.ORM.WebClient;
using IXLAVO.Common.Extensions;

using IXLAVO.Common.Addressable;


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
