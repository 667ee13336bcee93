/*
 * An ORM-mapped row that stores, for one type name, a default permission value for each of view,
 * edit, create, delete and changing permissions. The Type property turns the stored name into a
 * runtime Type through DBObjectTypeInfo and caches the result until the name changes.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
    /// <summary>
    /// This table contains a listing of DBObject types, and their default permissions.
    /// </summary>
    [Index("SCIX_AclEntType_Site_V1", false, new string[] { "^ACLSite_ID", "ID", "TypeName", "View", "Edit", "Create", "Delete", "ChangePermissions" })]
    [Table()]
    public class ACLEntityType : DBObject
    {
        private int _ID;
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get { return _ID; } set { _ID = value; } }
        private string _TypeName;
        [Column(FieldLength = 128)] public string TypeName { get { return _TypeName; } set { _TypeName = value; } }
        private Type _Type;
        private string _TypeFromName;
        public Type Type
        {
            get
            {
                // The cache is keyed on the name used for the last lookup, so changing TypeName
                // forces a new lookup on the next read. While TypeName is still null, both fields
                // match and Type returns null without a lookup.
                if (_TypeFromName != TypeName)
                {
                    _Type = DBObjectTypeInfo.Get(TypeName ?? "").Type;
                    _TypeFromName = TypeName;
                }
                return _Type;
            }
        }

        public ACLEntityType() : base() { }
        // Only the short Name is stored, without its namespace, so Type later resolves by simple
        // name.
        public ACLEntityType(Type type) : this() { TypeName = type.Name; }

        private PermissionType _View = default;
        [Column(ColumnName = "pView")]
        public PermissionType View { get => _View; set => _View = value; }
        private PermissionType _Edit = default;
        [Column(ColumnName = "pEdit")]
        public PermissionType Edit { get => _Edit; set => _Edit = value; }
        private PermissionType _Create = default;
        [Column(ColumnName = "pCreate")]
        public PermissionType Create { get => _Create; set => _Create = value; }
        private PermissionType _Delete = default;
        [Column(ColumnName = "pDelete")]
        public PermissionType Delete { get => _Delete; set => _Delete = value; }
        private PermissionType _ChangePermissions = default;
        [Column(ColumnName = "pChangePermissions")]
        public PermissionType ChangePermissions { get => _ChangePermissions; set => _ChangePermissions = value; }
    }
}
