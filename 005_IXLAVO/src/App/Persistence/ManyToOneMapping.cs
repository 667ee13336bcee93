using System;
using System.Reflection;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;

namespace App.Persistence {
    /// <summary>
    /// Maps a single reference to a foreign-key column on the owning entity's table.
    /// </summary>
    internal class ManyToOneMapping : AssociationPropertyMapping {

        

        internal ManyToOneMapping(EntityMapping entityMapping, ORMPropertyInfo property)
            : base(entityMapping, property) {
            var refInfo = AttributeHelper.GetFirstCustomAttribute<ManyToOneAttribute>(property.PropertyInfo, true);

            LocalColumn = new Column(TableName, refInfo.LocalColumnName);
            NotEnforced = refInfo.NotEnforced;

            // A many-to-one property must not be a collection type.
            if (CollectionType != CollectionType.None) {
                throw new MappingException(string.Format("Property with a relation type of {0} cannot be collection types", RelationType));
            }
        }


        public override Column Column {
            get { return LocalColumn; }
        }


        internal Column LocalColumn { get; private set; }

        /// <summary>
        /// If the Reference is 'NotEnforced' is will flag child inserts to happen after base inserts, thus it's foreign key is nullable
        /// </summary>
        public bool NotEnforced {get; private set; }

        internal override void ApplySelect(SelectQuery select) {
            select.AddColumn((string)LocalColumn, LocalColumn.Alias);
        }

        // NOTE, we do not build joins, we only build a single query for the entity
        // and if the reference has a conflict on 'Id' we could cause that entity to be problematic
        // so we allow the user to override the column for the reference in their mapping
        internal override void SetTargetEntityMapping(EntityMapping mapping) {
            // A missing column name defaults to the property name plus "_ID", e.g. property Owner
            // gives Owner_ID.
            if (MiscHelpers.IsNullOrEmpty(LocalColumn.ColumnName)) {
                LocalColumn.ColumnName = string.Format("{0}_ID", PropertyName);
            }

            base.SetTargetEntityMapping(mapping);
        }
    }

    /// <summary>
    /// Maps a collection through a separate link table holding a local and a foreign column.
    /// </summary>
    internal class ManyToManyMapping : AssociationMapping {

       
        internal ManyToManyMapping(EntityMapping entityMapping, ORMPropertyInfo property)
            : base(entityMapping, property) {

            var refInfo = AttributeHelper.GetFirstCustomAttribute<ManyToManyAttribute>(property.PropertyInfo, true);

            this.ReferenceTableName = refInfo.RefTableName;
            _ownerType = entityMapping.EntityType;
            // Columns are created before the table name is checked, so an empty RefTableName still
            // reaches the MappingException below.
            LocalColumn = new Column(ReferenceTableName, refInfo.LocalColumnName);
            ForeignColumn = new Column(ReferenceTableName, refInfo.ForeignColumnName);
            

            // if there's not a reference table name specified, fail
            if (MiscHelpers.IsNullOrEmpty(refInfo.RefTableName)) {
                throw new MappingException(string.Format("No RefTableName was supplied for the for the {0} relationship with Type '{1}'", RelationType, TargetType));
            }
            if (CollectionType == CollectionType.None) {
                throw new MappingException(string.Format("Property with a relation type of {0} must be a collection", RelationType));
            }
        }

        

        internal Column LocalColumn { get; private set; }
        internal Column ForeignColumn { get; private set; }
        internal string ReferenceTableName { get; private set; }
        private readonly Type _ownerType;


        internal override void SetTargetEntityMapping(EntityMapping mapping) {
            if (MiscHelpers.IsNullOrEmpty(LocalColumn.ColumnName)) {
                LocalColumn.ColumnName = string.Format("{0}_ID", _ownerType.Name);
            }
            if (MiscHelpers.IsNullOrEmpty(ForeignColumn.ColumnName)) {
                // The foreign column defaults to the target type name plus "_ID", e.g. target type
                // Tag gives Tag_ID.
                ForeignColumn.ColumnName = string.Format("{0}_ID", mapping.EntityType.Name);
            }

            // The ordering key lives on the link table, not on the target entity's table.
            KeyColumn.TableName = ReferenceTableName;
            base.SetTargetEntityMapping(mapping);
        }
    }

}
