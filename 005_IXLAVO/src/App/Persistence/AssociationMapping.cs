/*
 * Maps a collection-valued property that carries an AssociationAttribute, taking the order flag
 * and key column name from that attribute when constructed. A dictionary, or a list whose order is
 * persisted, needs a key column. The constructor infers that key's type, and
 * SetTargetEntityMapping later fills in a default key column name before deferring to the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using IXLAVO.Util;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;

namespace App.Persistence
{
    internal class AssociationMapping : AssociationPropertyMapping
    {
        internal AssociationMapping( EntityMapping entity, ORMPropertyInfo propertyAccessor )
            : base( entity, propertyAccessor)
        {
            var association = AttributeHelper.GetFirstCustomAttribute<AssociationAttribute>(propertyAccessor.PropertyInfo,true);
            this.PersistListOrder = association.PreserveOrder;
            this.KeyColumn = new Column( association.KeyColumnName );

            // CollectionKeyType is only resolved when a key is needed; otherwise it stays null.
            if ( RequiresCollectionKey )
            {
                CollectionKeyType = GetKeyType( m_propertyAccessor.PropertyInfo.PropertyType );
            }

        }
        public bool PersistListOrder { get; private set; }

        public bool RequiresCollectionKey
        {
            get
            {
                // A Dictionary always needs a key. A List needs one only when PreserveOrder was
                // set; an unordered List gives false.
                return CollectionType == CollectionType.Dictionary || ( CollectionType == CollectionType.List && PersistListOrder );
            }
        }

        public TypeMapping CollectionKeyType { get; private set; }

        public Column KeyColumn { get; private set; }

        internal override void SetTargetEntityMapping( EntityMapping entityMapping )
        {
            // A property "Items" with no key column name set gets the column "Items_Key".
            if ( RequiresCollectionKey && MiscHelpers.IsNullOrEmpty(KeyColumn.ColumnName) )
            {
                KeyColumn.ColumnName = string.Format("{0}_Key", this.PropertyName );
            }
            base.SetTargetEntityMapping( entityMapping );
        }

        private static TypeMapping GetKeyType( Type sourcePropertyType )
        {
            if (typeof(IList).IsAssignableFrom(sourcePropertyType))
            {
                // Lists are keyed by an int position.
                return new TypeMapping( typeof( int ), true );
            }
            else
            {
                // Index 0 picks the first generic argument of IDictionary<,>, so
                // Dictionary<string, Order> gives string.
                Type t = MiscHelpers.GetGenericTypeArgument( sourcePropertyType, typeof(IDictionary<,>) , 0);

                if ( t != null )
                {
                    return new TypeMapping( t, true );
                }
                else
                {
                    // Any type implementing neither IList nor IDictionary<,> ends here with a
                    // MappingException.
                    throw new MappingException( string.Format( "Unable to infer collection key type from '{0}'. The type does not implement IDictionary<,>",
                        sourcePropertyType.Name
                        ) );
                }
            }
        }
    }
}
