/*
 * Describes a one-to-many collection property whose foreign key column sits in the target entity's
 * table. The constructor takes the column name and cascade rules from the property's attribute,
 * and SetTargetEntityMapping later completes the column's name and table once the target mapping
 * is known.
 */
using System;

namespace App.Persistence
{
    internal class OneToManyMapping : AssociationMapping
    {
        private IXLAVO.ORM.Query.Column foreignColumn;

        internal OneToManyMapping(IXLAVO.ORM.Engine.EntityMapping ownerMapping, IXLAVO.ORM.Engine.ORMPropertyInfo propertyInfo)
            : base(ownerMapping, propertyInfo)
        {
            var h = IXLAVO.Util.AttributeHelper.GetFirstCustomAttribute<IXLAVO.ORM.Mapping.OneToManyAttribute>(propertyInfo.PropertyInfo, true);
            // The column's table is left null here and is filled in by SetTargetEntityMapping.
            ForeignColumn = new IXLAVO.ORM.Query.Column(null, h.ForeignColumnName);
            if (CollectionType == IXLAVO.ORM.Mapping.CollectionType.None)
            {
                throw new IXLAVO.ORM.Mapping.MappingException(string.Format("Property with a relation type of {0} must be a collection", RelationType));
            }

            // Applies to compositions only; a cascade chosen explicitly in the attribute is not
            // overridden.
            if (IsComposition)
            {
                // Convert DefaultBehaviour to cascade
                if (h.CascadeDelete == IXLAVO.ORM.Mapping.CascadeType.DefaultBehaviour)
                    CascadeDelete = IXLAVO.ORM.Mapping.CascadeType.Cascade;

                if (h.CascadeUpdate == IXLAVO.ORM.Mapping.CascadeType.DefaultBehaviour)
                    CascadeUpdate = IXLAVO.ORM.Mapping.CascadeType.Cascade;
            }
        }

        internal IXLAVO.ORM.Query.Column ForeignColumn
        {
            get { return foreignColumn; }
            private set { foreignColumn = value; }
        }

        internal override void SetTargetEntityMapping(IXLAVO.ORM.Engine.EntityMapping targetMapping)
        {
            // With no name from the attribute, the name is built from TableName, e.g. Order gives
            // Order_ID.
            if (String.IsNullOrEmpty(ForeignColumn.ColumnName))
            {
                ForeignColumn.ColumnName = string.Format("{0}_ID", TableName);
            }

            // Both columns belong to the target table, and both are set before the base call runs.
            ForeignColumn.TableName = targetMapping.TableName;
            KeyColumn.TableName = targetMapping.TableName;

            base.SetTargetEntityMapping(targetMapping);
        }
    }
}
