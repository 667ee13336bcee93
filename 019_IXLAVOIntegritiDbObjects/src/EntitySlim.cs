/*
 * An abstract base maps entity rows to the "Entity" table through ORM attributes on its
 * properties, with plain field-backed accessors. ID is the primary key and Name a column, while
 * State, Controller and Site link to other mapped objects.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [Table(Name = "Entity")]
    public abstract class EntitySlim : DBObject
    {
        protected EntitySlim() : base() { }

        private long _id;
        [PrimaryKey]
        public long ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        [Column]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private EntityState _state;
        /// <summary>
        /// Marked Inverse and, unlike the ManyToOne links below, names no column.
        /// </summary>
        [OneToOne(Inverse = true)]
        public EntityState State
        {
            get { return _state; }
            set { _state = value; }
        }

        private ControllerBase _cntlr = null;
        /// <summary>
        /// The link is held in the Controller_ID column, with both delete and update set to
        /// cascade.
        /// </summary>
        [ManyToOne(ColumnName = "Controller_ID",
            CascadeDelete = CascadeType.Cascade,
            CascadeUpdate = CascadeType.Cascade)]
        public ControllerBase Controller
        {
            get { return _cntlr; }
            set { _cntlr = value; }
        }

        private SiteKeyword _site = null;
        /// <summary>
        /// Stored in Site_ID, not delay-loaded, and shown wherever the seven OR-combined VisLevel
        /// flags apply; virtual, so subclasses may override it.
        /// </summary>
        [ManyToOne(ColumnName = "Site_ID")]
        [DelayLoad(false)]
        [Visibility(VisLevel.InWebInterface |
                    VisLevel.ImportKey |
                    VisLevel.InGrid | 
                    VisLevel.InPropertyGrid |
                    VisLevel.InMultiSelect| 
                    VisLevel.ImportExport | 
                    VisLevel.Filter)
         ]
        public virtual SiteKeyword Site
        {
            get { return _site; }
            set { _site = value; }
        }
    }
}
