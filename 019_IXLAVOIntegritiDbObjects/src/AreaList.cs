using System;
using System.Collections;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [EntityDisplayName("Area List", "Area Lists")]
    [TypeId(EntityType.AreaList)]
    public class AreaList : GlobalEntity, IListEntity
    {
        public AreaList() { }

        public AreaList(int number)
        {
            Number = number;
        }

        protected override EntityType EntityType
        {
            get { return EntityType.AreaList; }
        }

        public IList Items
        {
            get { return Areas; }
        }

        public Type ItemType
        {
            get { return typeof(Area); }
        }

        [Visibility(VisLevel.ImportExport | VisLevel.InWebInterface | VisLevel.Filter)]
        [ManyToMany("RefAreaList", LocalColumnName = "AreaList_ID")]
        [IRDisplayName("Areas")]
        public List<Area> Areas { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            Areas = new List<Area>();
        }
    }
}
