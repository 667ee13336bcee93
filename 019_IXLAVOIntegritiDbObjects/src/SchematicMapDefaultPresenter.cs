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

        [ManyToOne(ColumnName = "SchematicMapElementPresenter_ID", CascadeDelete = CascadeType.Cascade)]
        public SchematicMapElementPresenter Presenter { get; set; }
    }
}
