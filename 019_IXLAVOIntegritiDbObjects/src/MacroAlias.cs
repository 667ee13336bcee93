/*
 * Maps one named alias row that points at an Entity. The database generates its integer key, and
 * the alias stores its target as a many-to-one foreign key.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class MacroAlias : DBObject
    {
        private int _ID;
        private string _AliasName;
        private Entity _Entity;

        public MacroAlias() { }

        /// <summary>
        /// The database supplies this auto-number key, so a newly constructed alias holds 0 until
        /// something assigns it.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [IRDisplayName("Alias Name")]
        [Column]
        public string AliasName
        {
            get { return _AliasName; }
            set
            {
                // String inequality here compares values, not references.
                if (_AliasName != value)
                {
                    _AliasName = value;
                }
            }

        }

        [IRDisplayName("Entity")]
        [ManyToOne(ColumnName = "Entity_ID")]
        public Entity Entity
        {
            get { return _Entity; }
            set
            {
                if (_Entity != value)
                {
                    _Entity = value;
                }
            }

        }
    }
}
