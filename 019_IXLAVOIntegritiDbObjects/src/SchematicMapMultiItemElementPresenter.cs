#region Using Directives

using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity;
using IXLAVO.Util.Translation;
using System.Drawing;
using System.ServiceProcess;

using static IXLAVO.Util.Extensions;

using IXLAVO.ORM.Entity.Changes;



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
