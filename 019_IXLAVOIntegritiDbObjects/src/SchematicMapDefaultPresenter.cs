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
    [Table]
    public class SchematicMapDefaultPresenter : DBObject
    {

        [PrimaryKey]
        public Guid ID { get; set; }

        public SchematicMapDefaultPresenter()
        {
            ID = Guid.NewGuid();
        }

        [Column]
        public string DBObjectTypeName { get; set; }

        [ManyToOne(ColumnName = "SchematicMapElementPresenter_ID", CascadeDelete = CascadeType.Entities)]
        public SchematicMapElementPresenter Presenter { get; set; }
    }
}
