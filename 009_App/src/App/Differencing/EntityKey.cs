/*
 * Wraps one Entity as a DiffKey with two notions of sameness. CompareTo gives a strict ordering by
 * entity type, then by controller and address or by module coordinates, and through the DiffKey
 * base it also drives Equals. ComputeHashCode uses only fields that this ordering checks. Matches
 * is the looser test driven by a match mode: it requires the same entity type and then defers to
 * IsSameKey.
 */
using IXLAVO.Integriti.DbObjects;
using static App.Differencing.ExportLoader.MatchMode;

namespace App.Differencing
{
    /// <summary>
    /// This is a container for entities that takes certain properties into consideration to distinguish their uniqueness
    /// The properties are determined by the match mode
    ///     None             : entity IDs are compared
    ///     ByAddress        : Address
    ///     ByNameAndAddress : Name, or Address when neither entity has a name
    /// 
    /// Controller entities must be on the same controller, otherwise both entities must be global.
    /// 
    /// </summary>
    public sealed class EntityKey : DiffKey

    {
        protected Entity entity;

        public EntityKey( Entity source )
        {
            entity = source;
        }

        /// <summary>
        /// The placement check runs before the mode switch, so it applies in every mode, including
        /// None, where only IDs are compared; an unknown mode yields false.
        /// </summary>
        public static bool IsSameKey( Entity first, Entity second, ExportLoader.MatchMode mode )
        {
            if ( first is IControllerEntity firstController && second is IControllerEntity secondController )
            {
                if ( firstController.ControllerID != secondController.ControllerID )
                    return false;
            }
            else if ( !( first is GlobalEntity ) || !( second is GlobalEntity ) )
                return false;
            
            switch ( mode )
            {
                case None:
                    return first.ID == second.ID;

                case ByAddress:
                    return first.Address.Equals( second.Address );

                case ByNameAndAddress:
                    {
                        // An unnamed first entity falls back to its address, but only when the
                        // second is unnamed too; a named entity never matches an unnamed one.
                        if ( string.IsNullOrWhiteSpace( first.Name ) )
                        {
                            return string.IsNullOrWhiteSpace( second.Name ) && first.Address.Equals( second.Address );
                        }

                        if ( string.IsNullOrWhiteSpace( second.Name ) )
                            return false;

                        // With both named, addresses are ignored and names compare ordinally
                        // without case, so "Door 1" matches "DOOR 1".
                        return string.Equals( first.Name, second.Name, System.StringComparison.OrdinalIgnoreCase );

                    }

                default:
                    return false;
            }

        }

        public Entity Entity
        {
            get { return entity; }
            private set { entity = value; }
        }

        public IXLAVO.ORM.DBObject DbObject
        {
            get { return entity; }
        }

        public EntityType EntityType
        {
            get { return Entity.getEntityType(); }
        }

        public override
               int CompareTo( DiffKey other )
        {
            EntityKey n = other as EntityKey;
            if ( n != null )
            {
                // Entity type is the primary sort key, and the enum difference is returned as is
                // when the types differ.
                int nResult = EntityType - n.EntityType;
                if ( nResult == 0 )
                {
                    // Within one type, global entities order by address alone and controller
                    // entities by controller ID then address; for example, controller 3 against
                    // controller 5 returns -2 without looking at addresses.
                    if ( Entity is GlobalEntity && n.Entity is GlobalEntity )
                    {
                        return Entity.Address.CompareTo( n.Entity.Address );
                    }
                    else if ( Entity is ControllerEntity cont1 && n.Entity is ControllerEntity cont2 )
                    {
                        nResult = cont1.ControllerID - cont2.ControllerID;
                        if ( nResult == 0 )
                        {
                            return Entity.Address.CompareTo( n.Entity.Address );
                        }
                    }
                    else if ( Entity is ModuleEntity moduleEntityOne && n.Entity is ModuleEntity moduleEntityTwo )
                    {
                        // Module entities order by controller ID, module type, module number, then
                        // point number, returning the first nonzero difference; for example, equal
                        // controller and type with module numbers 2 and 1 gives 1.
                        nResult = moduleEntityOne.ControllerID - moduleEntityTwo.ControllerID;
                        if ( nResult != 0 )
                            return nResult;
                        nResult = moduleEntityOne.ModuleType - moduleEntityTwo.ModuleType;
                        if ( nResult != 0 )
                            return nResult;
                        nResult = moduleEntityOne.ModuleNumber - moduleEntityTwo.ModuleNumber;
                        if ( nResult != 0 )
                            return nResult;
                        return moduleEntityOne.PointNumber - moduleEntityTwo.PointNumber;
                    }
                    else if (Entity is GlobalEntity)
                    {
                        // Same type but different kinds of entity: a global entity on this side
                        // sorts after the other key, and every other mix returns -1.
                        nResult = 1;
                    }
                    else
                    {
                        nResult = -1;
                    }
                }
                return nResult;
            }

            // A non-EntityKey argument, including null, sorts after this key.
            return -1;
        }


        public override bool Matches( DiffKey other, ExportLoader.MatchMode mode )
        {
            EntityKey otherKey = other as EntityKey;
            // Null or differently typed keys never match; otherwise IsSameKey decides under the
            // given mode.
            return otherKey != null && EntityType == otherKey.EntityType ? IsSameKey( Entity, otherKey.Entity, mode ) : false;
        }



        /// <summary>
        /// The hash comes from the entity type and controller ID, which CompareTo also checks, so
        /// two keys that compare equal always hash the same.
        /// </summary>
        protected override int ComputeHashCode()
        {
            // Global entities hash on their type alone, while controller and module entities also
            // mix in their controller ID with a multiply-and-add step.
            int hash = -1566986794 + EntityType.GetHashCode();
            if ( Entity is ControllerEntity controllerEntity )
                hash = hash * -1521134295 + controllerEntity.ControllerID.GetHashCode();
            else if ( Entity is ModuleEntity moduleEntity )
                hash = hash * -1521134295 + moduleEntity.ControllerID.GetHashCode();
            return hash;
        }
    }
}
