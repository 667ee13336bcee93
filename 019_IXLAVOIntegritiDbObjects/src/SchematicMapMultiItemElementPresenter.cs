#region Using Directives

using System.Linq;
using System.Xml;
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
using System.Drawing;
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
using IXLAVO.Common.Geo;


#endregion

#if CLIENT
using System.Windows.Media;
using Color = System.Windows.Media.Color;
#endif

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Multi-Item Element Presenter", "Multi-Item Element Presenters")]

    [IXLAVO.ORM.Mapping.TypeId(SchematicPresenterType.MultiItemElementPresenter)]
    [IXLAVO.ORM.Mapping.Union()]
    public class SchematicMapMultiItemElementPresenter : SchematicBaseElementPresenter
    {

        [Column(FieldType = System.Data.DbType.Xml)]
        public string EntityTypes { get; set; }
    }
}
