using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.Linq;

using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;

using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;

using IXLAVO.Util;
using IXLAVO.Util.FastAccessors;


namespace App.Persistence
{
    /// <summary>
    /// Class to generate an object used to serialize the changes made to an object   
    /// that may be applied to another.
    /// </summary>
    /// <remarks>
    /// A change token contains the information necessary to transform the 
    /// state of an object from one state to another like a memento.
    /// Unlike a memento a change token is compact because it only contains the
    /// changed state of the object; this makes it suitable for sending over the
    /// wire to remoting endpoints as opposed to memento serialized via the .NET framework.
    /// </remarks>
    internal static class ChangeTokenFactory
    {
        /// <summary>
        /// Generates a change token which represents the differences between two entities of the same type.
        /// Two entities of the same type must have identical identities in order for the comparison to be permissible;
        /// if this is not the case a <see cref="IXLAVO.ORM.Entity.EntityTrackingException">EntityTrackingException</see> is thrown.
        /// </summary>
        /// <param name="memento">The state of the entity prior to changes.</param>
        /// <param name="current">The current state of the entity.</param>
        /// <param name="factory">The surrogate identity manager used while generating the token.</param>
        /// <returns>A change token represening the changes made to one entity to bring it to the state of another.</returns>
        internal static ChangeToken CreateChangeToken(EntityMemento memento, IChangeTrackable current, SurrogateIdentityManager factory)
        {
            // MarkVisited is called before any other work, so an entity reached again through a
            // reference cycle or a shared child becomes a reference instead of being walked a
            // second time.
            if (factory.MarkVisited(current))
            {
                // We expected this to never happen if
                // tracking were implemented correctly
                return GenerateReference(current, factory);
            }

            // With no stored state to compare against, the current object is diffed against a
            // freshly constructed instance, so every property differing from its default is
            // emitted.
            if (current.IsNew() || factory.IgnoreMementoValue)
            {
                // Make a memento containing the default values of all properties
                IChangeTrackable e = (IChangeTrackable)Activator.CreateInstance(current.GetType());

                // The replacement memento is built from the default instance, so its type always
                // matches and the identity check below is skipped for this case.
                memento = new EntityMemento(e.GetType(), e.GetIdentity());
                memento.StoreTrackedProperties(e);
            }

            // Entity type must be the same
            Type tType = current.GetType();
            // Only the exact runtime type is accepted; a memento taken of a base type or a
            // subclass is rejected rather than partly compared.
            if (!tType.Equals(memento.Type))
            {
                throw new EntityTrackingException("Cannot generate a change token for a change from type '{0}' to '{1}'. Change tokens can only be generated for two entities of the same type",
                                                  memento.Type.Name, current.GetType().Name);
            }

            // Entity primary keys must be the same (if the interceptor is not overridden)
            if (!factory.IgnoreMementoValue && !current.IsNew() && !memento.Identity.Equals(current.GetIdentity()))
            {
                // The identity check runs only for persisted entities, because a new entity may
                // still be assigned its key after the memento was taken.
                throw new EntityTrackingException("Cannot generate a change token for entity of type '{0}' because it's identity changed from '{1}' to '{2}'",
                                                    tType.Name, memento.Identity, current.GetIdentity());
            }
            
            // We can only compare memento's of the same type
            current.ValidateBeforeSave();
            // Validation runs before any change is recorded, so an invalid entity throws before a
            // partial token is built.
            object id = GetIdentity(current, factory);

            // A new entity with an empty key is identified by a surrogate here, so other tokens in
            // the same graph can refer to it before it has a real key.
            EntityChange change = new EntityChange(tType, id);

            // Create is set even if no property differs, which makes HasChanges true and keeps an
            // all-default new entity in the output.
            if (current.IsNew() || factory.IgnoreMementoValue)
            {
                // Set the create flag to indicate this change token signifies an entity that 
                // was created yet has not been persisted
                change.Create = true;
            }

            // Get public properties and compile a change token for each, indexers excepted:
            // they take an argument, so they have no single value to compare.
            // The public properties are gauranteed to comprise the "full"
            // public state of the entity; any protected, or private fields
            // which may constitute entity state are encapsulated via
            // the property/accessor methods; by using change tokens we comply 
            // with encapsulation because the client only sent a serialized set 
            // of changes that opaque fields which make up the entity's state. 
            foreach (PropertyInfo pInfo in ReflectionHelper.GetNonHiddenPropertyInfos(tType, BindingFlags.Public | BindingFlags.Instance))
            {
                if (pInfo.GetIndexParameters().Length > 0) continue;
                IPropertyAccessor t_getter = PropertyAccessorFactory.Instance.Create(pInfo);

                // The primary key is emitted when mementos are ignored even if it is not tracked,
                // because the receiving side needs it to locate or create the row.
                bool isPrimaryKey = (current is IEntity && IsPrimaryKeyProperty(tType, pInfo));
                if ((isPrimaryKey && factory.IgnoreMementoValue) || current.IsPropertyChangeTracked(pInfo))
                {
                    // Both items should never be null because TrackingBase
                    // initializes our lists, dictionaries, strings, and any
                    // other objects we throw in there
                    bool isPropertyValueComposite = (current is IEntity && IsPropertyComposite(tType, pInfo));
                    // When mementos are ignored, non-key properties are compared against null, so
                    // every tracked non-key value is emitted.
                    object mementoValue = (!isPrimaryKey && factory.IgnoreMementoValue) ? null : memento.GetStoredValue(pInfo);
                    object curValue = t_getter.GetValue(current);

                    // A null current value is handled here, so the branches below can assume a
                    // non-null current value.
                    if (curValue == null || curValue.GetType().IsValueType || curValue is string)
                    {
                        // For value objects we clone the instance
                        if ((!isPrimaryKey && factory.IgnoreMementoValue) || !IXLAVO.Util.Misc.NullSafeEquals(mementoValue, curValue))
                        {
                            // Value types and strings are stored in the token as they are; a
                            // cleared reference is emitted as a null value.
                            change.AddPropertyChange(pInfo.Name, curValue);
                        }
                    }
                    else if (pInfo.PropertyType.IsArray && pInfo.PropertyType.GetElementType().IsValueType)
                    {
                        // A PropertyValueChange can be done to change an array
                        if (!IXLAVO.Util.Misc.NullSafeEquals(mementoValue, curValue))
                        {
                            // Arrays differ by reference whenever they are distinct instances, so
                            // the elements are compared one by one to avoid emitting unchanged
                            // contents.
                            Array mementoValues = mementoValue as Array; 
                            Array values = curValue as Array;
                            
                            // A missing stored array or a length change replaces the whole array
                            // rather than describing element edits.
                            if (mementoValues == null || mementoValues.Length != values.Length)
                            {
                                change.AddPropertyChange(pInfo.Name, curValue);
                            }
                            else 
                            {
                                IEnumerator mementoValueEnum = mementoValues.GetEnumerator();
                                IEnumerator valueEnum = values.GetEnumerator();
                                 
                                while (mementoValueEnum.MoveNext() && valueEnum.MoveNext())
                                {
                                    // Elements are value types, so the current element is boxed
                                    // and never null; the first mismatch emits the whole array
                                    // once.
                                    if (!mementoValueEnum.Current.Equals(valueEnum.Current))
                                    {
                                        change.AddPropertyChange(pInfo.Name, curValue);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (mementoValue is IList || curValue is IList)
                    {
                        // The branch is entered when either side is a list; a null on one side is
                        // treated as an empty list inside the list overload.
                        CollectionChange collChange = GenerateCollectionChangeToken(mementoValue as IList, curValue as IList, pInfo, tType, factory);

                        if (collChange.HasChanges)
                        {
                            change.AddPropertyChange(pInfo.Name, collChange);
                        }
                    }
                    else if (mementoValue is IDictionary && curValue is IDictionary)
                    {
                        // Both sides must be dictionaries; a dictionary replaced by null falls
                        // through to the later branches.
                        CollectionChange collChange = GenerateCollectionChangeToken(mementoValue as IDictionary, curValue as IDictionary, pInfo, tType, factory);
                        
                        if (collChange.HasChanges)
                        {
                            change.AddPropertyChange(pInfo.Name, collChange);
                        }
                    }
                    else if (typeof(IChangeTrackable).IsAssignableFrom(pInfo.PropertyType)) 
                    {
                        // For compositions generate a change token for the contained object if it has changes
                         
                        IChangeTrackable origValue = GetEntityValue(mementoValue, pInfo, tType);
                        // A property typed as trackable but holding a non-trackable object throws
                        // here instead of being silently skipped.
                        IChangeTrackable curEntityValue =  GetEntityValue(curValue, pInfo, tType);

                        // Validation to ensure the entity is not taking a copy and making it a child or 
                        // copy and making it new to a different scope which would cause edit conflicts
                        if (isPropertyValueComposite && 
                             !curEntityValue.IsNew() && 
                             !AreEntitiesEqual(origValue, curEntityValue))
                        {
                            // A persisted composite child whose identity differs from the stored
                            // one would be owned by two parents, so it must be deep-copied
                            // instead.
                            throw new EntityTrackingException("Cannot set Property '{0}' of Type '{1}' to a value which may be associated with another entity. A deep copy of the object should be used if a compositionally related object needs to be copied from one entity to another",
                                 pInfo.Name, tType.Name);
                        }

                        // Composite children are always walked; a new associated object is also
                        // walked so its state travels with the token.
                        if (isPropertyValueComposite ||
                                 (curEntityValue.IsNew() && !AreEntitiesEqual(origValue, curEntityValue)))
                        {
                            // An empty sub-token is dropped, so an unchanged composite child adds
                            // nothing to the parent.
                            ChangeToken subChange = GenerateChangeToken(curEntityValue, factory, isPropertyValueComposite);
                            if (subChange.HasChanges)
                            {
                                change.AddPropertyChange(pInfo.Name, subChange);
                            }
                        } 
                        else if (!AreEntitiesEqual(origValue, curEntityValue))
                        {
                            // A changed association to a persisted entity sends only a reference,
                            // never that entity's state.
                            change.AddPropertyChange(pInfo.Name, GenerateReference(curEntityValue, factory));
                        }
                    }
                }
            }

            return change;
        }

        /// <summary>
        /// Generate a change token which represents the differences between a memento which contains
        /// a dictionary and a dictionary itself.
        /// </summary>
        /// <param name="mementoValue">The dictionary to compare to the "current" dictionary.</param>
        /// <param name="current">The current dictionary to compare to the memento.</param>
        /// <param name="pInfo">The property information for the property corresponding 
        ///                     to the memento dictionary and the "current" dictionary.</param>
        /// <param name="tType">The entity type.</param>
        /// <returns>A <see cref="CollectionChange">CollectionChange</see> which represents the set of changes made to make
        ///          the memento dictionary equal to the "current" dictionary.</returns>
        private static CollectionChange GenerateCollectionChangeToken(IDictionary mementoValue, IDictionary current, PropertyInfo pInfo, Type tType, SurrogateIdentityManager factory)
        {
            // This is a composite if the property is a child list or composite 'many to many'
            bool curValComposition = IsPropertyComposite(tType, pInfo);
            // In the dictionary case, entries are matched by key; the entity identities inside the
            // values are not compared across keys.
            CollectionChange collChange = new CollectionChange();

            foreach (DictionaryEntry entry in current)
            {
                // Values are assumed to be non-null; a null value would fail on the IsNew call
                // below.
                IChangeTrackable curChildValue = GetEntityValue(entry.Value, pInfo, tType);
                IChangeTrackable mChildValue = mementoValue.Contains(entry.Key) ? GetEntityValue(mementoValue[entry.Key], pInfo, tType) : null;

                // A key absent from the stored dictionary is an addition: new entities carry their
                // state, persisted ones only a reference.
                if (!mementoValue.Contains(entry.Key))
                {
                    if (curChildValue.IsNew())
                    {
                        ChangeToken changeToken = GenerateChangeToken(curChildValue, factory, curValComposition);
                        collChange.AddChange(new CollectionItemChange(CollectionChangeType.Add, entry.Key, changeToken));
                    }
                    else
                    {
                        collChange.AddChange(new CollectionItemChange(CollectionChangeType.Add, entry.Key, 
                                                       GenerateReference(curChildValue, factory)));
                    }
                }
                else if (AreEntitiesEqual(mChildValue, curChildValue) && curValComposition)
                {
                    // In a composition, an entry whose value keeps the same identity is walked for
                    // nested edits, and is recorded only if it changed.
                    ChangeToken subChange = GenerateChangeToken(curChildValue, factory, curValComposition);
                    
                    if (subChange.HasChanges)
                    {
                        collChange.AddChange(new CollectionItemChange(CollectionChangeType.Changed, entry.Key, subChange));
                    }
                }
                else if (!AreEntitiesEqual(mChildValue, curChildValue) && !curValComposition)
                {
                    // If this is a non-composite list where one is different then the reference just changed,
                    // if one of the values is null the references are different
                    collChange.AddChange(new CollectionItemChange(CollectionChangeType.Changed, entry.Key, 
                                                   GenerateReference(curChildValue, factory)));
                }
                else if (curValComposition)
                {
                    // In a composition, a key now holding a different child removes the old child
                    // and adds the new one under the same key.
                    if (mChildValue != null)
                    {
                        collChange.AddChange(new CollectionItemChange(CollectionChangeType.Removed, entry.Key, new EntityDelete(mChildValue)));
                    }
                    collChange.AddChange(new CollectionItemChange(CollectionChangeType.Add, entry.Key,
                                                   GenerateChangeToken(curChildValue, factory, curValComposition)));
                }
            }

            // Removals are found in a second pass, after all additions and changes, so they follow
            // those changes in the token.
            foreach (DictionaryEntry entry in mementoValue)
            {
                IChangeTrackable mChildValue = GetEntityValue(entry.Value, pInfo, tType);

                if (!current.Contains(entry.Key))
                {
                    // The child must have been removed, this is not allowed
                    // for a composition
                    collChange.AddChange(new CollectionItemChange(CollectionChangeType.Removed, entry.Key, new EntityDelete(mChildValue)));
                }
            }

            return collChange;
        }

        /// <summary>
        /// Generates a change token which represents the differences between a memento which contains
        /// a list and a a list.
        /// </summary>
        /// <remarks>If the property is a composite the list will generate changes, if the property is not composite the list will generate a change
        ///          which adds or removes key associations.</remarks>
        /// <param name="mementoValue">The list from the memento to comare to the current list.</param>
        /// <param name="current">The current list to compare to the memento list.</param>
        /// <param name="pInfo">The property information for the property corresponding 
        ///                     to the memento list and the "current" list.</param>
        /// <param name="tType">The entity type.</param>
        /// <returns>A <see cref="CollectionChange">CollectionChange</see> which represents the set of changes made to make
        ///          the memento list equal to the "current" list.</returns>
        private static CollectionChange GenerateCollectionChangeToken(IList mementoValue, IList current, PropertyInfo pInfo, Type tType, SurrogateIdentityManager factory)
        {
            // A null stored list is treated as empty, so every current item counts as added.
            if (mementoValue == null)
            {
                mementoValue = new ArrayList();
            }

            // Unlike IsPropertyComposite, this lookup keeps the mapping info for IsKeyedCollection
            // and RelationType below.
            ORMPropertyInfo propInfo = ORMTypeInfo.Get(tType).GetPropertyInfo(pInfo.Name);
            bool curValComposition = propInfo.IsComposition;

            CollectionChange collChange = new CollectionChange();
            Dictionary<object, (IChangeTrackable, int)> mementoValues = new Dictionary<object, (IChangeTrackable, int)>();
            int q = 0;
            foreach (object obj in mementoValue)
            {
                IChangeTrackable mChildValue = GetEntityValue(obj, pInfo, tType);
                // Stored items are indexed by identity together with their old position; duplicate
                // identities in the stored list throw from Add.
                mementoValues.Add(mChildValue.GetIdentity(), (mChildValue, q++));
            }
            Dictionary<object, IChangeTrackable> values = new Dictionary<object, IChangeTrackable>();
            // The position starts at -1 and is incremented first, so it equals the current item's
            // zero-based position in every branch.
            int i = -1;
            foreach (object obj in current)
            {
                i++;
                IChangeTrackable curChildValue = GetEntityValue(obj, pInfo, tType);
                object key;

                // A new entity with an empty key gets its surrogate, so several unsaved items with
                // the same default key still get distinct keys.
                key = GetIdentity(curChildValue, factory);
                
                try
                {
                    // A duplicate key in the current list is reported as a tracking error that
                    // names the property, not as a bare dictionary exception.
                    values.Add(key, curChildValue);
                } 
                catch (Exception ex)
                {
                    throw new EntityTrackingException("Exception collecting list entries for property '{0}' of Type '{1}': {2}",
                         pInfo.Name, tType, ex.Message);
                }
                // This lookup uses the surrogate key, so a new item whose key is a surrogate is
                // normally not found in the stored list.
                bool valueExists = mementoValues.TryGetValue(key, out (IChangeTrackable, int) oitem);

                if (curValComposition && 
                    !curChildValue.IsNew() && 
                    !valueExists)
                {
                    // A persisted item that was not in the stored composite list belongs to
                    // another owner and has to be deep-copied.
                    throw new EntityTrackingException("Cannot set Property '{0}' of Type '{1}' to a value which may be associated with another entity. A deep copy of the object should be used if a compositionally related object needs to be copied from one entity to another",
                        pInfo.Name, tType);
                }

                if (curValComposition && 
                    valueExists && 
                    !curChildValue.IsNew())
                {
                    ChangeToken subChange = GenerateChangeToken(curChildValue, factory, curValComposition);
                    // In this branch, key2 stays null unless the list is keyed and the item moved;
                    // a plain change with a null key locates the item by identity alone.
                    object key2 = null;

                    int oldIndex = oitem.Item2;
                    // If the index is different now, and this is a keyed collection. make a note of the now position
                    if (oldIndex != i && propInfo.IsKeyedCollection)
                    {
                        // Example: an item stored at position 0 and now at position 2 in a keyed
                        // collection is recorded with key 2.
                        key2 = i;
                    }

                    if (subChange.HasChanges)
                    {
                        collChange.AddChange(new CollectionItemChange(CollectionChangeType.Changed, key2, subChange));
                    }
                    else if (key2 != null)
                    {
                        // A moved item with no edits is still recorded as a reorder, so the new
                        // position is kept even though the entity itself did not change.
                        collChange.AddChange(new CollectionItemChange(CollectionChangeType.Reordered, i, subChange));
                    }
                }
                else if (curChildValue.IsNew() && !valueExists)
                {
                    // A new item whose token reports no changes is left out of the list's changes.
                    ChangeToken changeToken = GenerateChangeToken(curChildValue, factory, curValComposition);
                    if (changeToken.HasChanges)
                    {
                        collChange.AddChange(new CollectionItemChange(CollectionChangeType.Add, i, changeToken));
                    }
                }
                else if (!curChildValue.IsNew() && !curValComposition && !valueExists)
                {
                    // A persisted entity added to a non-composite list only needs a reference at
                    // its new position.
                    collChange.AddChange(new CollectionItemChange(CollectionChangeType.Add, i, 
                                             GenerateReference(curChildValue, factory)));
                } 
                else if (propInfo.RelationType == RelationType.ManyToMany && 
                         !curChildValue.IsNew() && 
                         valueExists)
                {
                    // Get the index of the memento value
                    int oldIndex = oitem.Item2;
                    // If the index is different and this is a keyed collection, add a change marking the new position of this item
                    if (oldIndex != i && propInfo.IsKeyedCollection)
                    {
                        // Many-to-many items are otherwise recorded only when they move in a keyed
                        // collection; a token is still generated for the reorder entry.
                        ChangeToken subChange = GenerateChangeToken(curChildValue, factory, curValComposition);
                        collChange.AddChange(new CollectionItemChange(CollectionChangeType.Reordered, i, subChange));
                    }
                }
            }

            // Check for deleted items that would need to be marked as deleted
            foreach (KeyValuePair<object, (IChangeTrackable, int)> kvp in mementoValues)
            {
                if (!values.ContainsKey(kvp.Key))
                {
                    // A missing stored item is deleted with a null position, since it no longer
                    // has a place in the current list.
                    collChange.AddChange(new CollectionItemChange(CollectionChangeType.Removed, null, new EntityDelete(kvp.Value.Item1)));
                }
            }

            return collChange;
        }

        /// <summary>
        /// Checks if the current property represents the primary key column for the contained entity.
        /// </summary>
        /// <param name="type">The type of the property which could be a primary key.</param>
        /// <param name="curPropInfo">The property info of the property.</param>
        /// <returns>True if the property represents a primary key, false if it does not.</returns>
        private static bool IsPrimaryKeyProperty(Type type, PropertyInfo curPropInfo)
        {
            ORMPropertyInfo info = ORMTypeInfo.Get(type).GetPropertyInfo(curPropInfo.Name);
            // A property the mapping does not know about is treated as not being a key.
            return (info != null && info.IsPrimaryKey);
        }

        /// <summary>
        /// Checks if the property is a composite relationship or an association.
        /// </summary>
        /// <param name="type">The type that this is a property on.</param>
        /// <param name="curPropInfo">The property to check.</param>
        /// <returns>True if the property is a composite, false otherwise..</returns>
        private static bool IsPropertyComposite(Type type, PropertyInfo curPropInfo)
        {
            // Unlike IsPrimaryKeyProperty, the property must be mapped; a missing mapping throws a
            // NullReferenceException here.
            return ORMTypeInfo.Get(type).GetPropertyInfo(curPropInfo.Name).IsComposition;
        }

        private static IChangeTrackable GetEntityValue(object val, PropertyInfo pInfo, Type tType)
        {
            // Null passes through as null, so callers can compare a cleared reference against the
            // stored one.
            if (val == null) return null;

            IChangeTrackable entity = val as IChangeTrackable;
            if (entity == null)
            {
                throw new EntityTrackingException("The object of Type '{0}' referenced by property '{1}' of Type '{2}' must implement {3}",
                   (val != null ? val.GetType().Name : "null"), pInfo.Name, tType.Name, typeof(IChangeTrackable).Name);
            }
            return entity;
        }

        /// <summary>
        /// Generate a change token to represent an entity.
        /// </summary>
        /// <param name="current">The entity which contains information changes are made to.</param>
        /// <param name="forceCompositionSerialization">True to serialize the changes of the entity itself;
        ///                                             false to serialize only its identity and
        ///                                             a reference to its controller.</param>
        /// <param name="factory">The surrogate identity manager instance</param>
        /// <returns>A change token which represents the entity.</returns>
        private static ChangeToken GenerateChangeToken(IChangeTrackable current, SurrogateIdentityManager factory, bool forceCompositionSerialization)
        {
            // An entity already emitted in this token is referenced rather than serialized again,
            // which ends recursion on cycles.
            if (factory.IsVisited(current))
            {
                // The entity is already part of this change token,
                // so only a reference to it is needed.
                return GenerateReference(current, factory);
            }

            // For non-composite relations, only the key and controller are sent, not the entity's
            // other edits.
            if (!forceCompositionSerialization)
            {
                // Build a change holding the identity of the entity
                // and a reference to its controller, if it has one.
                ORMTypeInfo typeInfo = ORMTypeInfo.Get(current.GetType());
                EntityChange change = new EntityChange(current);
                change.AddPropertyChange(typeInfo.PrimaryKey.PropertyName, current.GetIdentity());

                if (typeInfo.HasProperty("Controller"))
                {
                    IChangeTrackable controller = typeInfo.GetPropertyInfo("Controller").GetValue(current) as IChangeTrackable;
                    if (controller != null)
                    {
                        change.AddPropertyChange("Controller", new ReferenceChange(controller));
                    }
                }

                // Set the Create flag to true so this change always
                // causes a new row to be created.
                change.Create = true;
                // The flags tell the receiving side that this entity came from a reference and
                // carries only identifying data.
                change.CreatedByReference = true;
                return change;
            }

            // Composite children produce their own full token through the entity, and the entity
            // may call back into this factory.
            return current.GetChange(factory);
        }

        /// <summary>
        /// Generate a change token representing a reference to the necessary information to resolve a reference
        /// on the given entity.
        /// </summary>
        /// <param name="current">The entity to generate a reference for.</param>
        /// <param name="factory">The surrogate identity manager instance</param>
        /// <returns></returns>
        private static ReferenceChange GenerateReference(IChangeTrackable current, SurrogateIdentityManager factory)
        {
            SurrogateIdentity sId = factory.GetSurrogate(current);

            // A surrogate exists only for entities that were given one while this token was built;
            // otherwise the reference uses the entity's real type and identity.
            if (sId == null)
            {
                return new ReferenceChange(current);
            }
            else
            {
                return new ReferenceChange(current.GetType(), (object)sId);
            }
        }

        /// <summary>
        /// Checks if the provided identity is empty - meaning that its the default value
        /// for its type.
        /// </summary>
        /// <param name="current">The entity whose identity will be checked as empty or not.</param>
        /// <returns></returns>
        static bool IsIdentityEmpty(IChangeTrackable current)
        {
            // A null entity counts as not empty, so GetIdentity never requests a surrogate for it.
            if (current == null)
                return false;

            object identity = current.GetIdentity();
            if (identity == null)
            {
                return true;
            }
            else if (identity is Guid)
            {
                return ((Guid)identity).Equals(Guid.Empty);
            }
            else if (identity is string)
            {
                // Strings type default a "" key
                return ((string)identity).Equals("");
            }
            else
            {
                // Most likely a numeric
                return !Convert.ToBoolean(identity);
            }
        }

        /// <summary>
        /// Get the correct identity for an entity when generating change tokens,
        /// tokens generated for a new entity will return a surrogate identity (if possible) instead of any temporary ids.
        /// </summary>
        /// <param name="entity">The entity to get the identity of used in change token generation.</param>
        /// <param name="factory">The surrogate identity manager instance</param>
        /// <returns></returns>
        private static object GetIdentity(IChangeTrackable entity, SurrogateIdentityManager factory)
        {
            object key;
            
            // Only entities that are new and have a default key get a surrogate; a new entity with
            // an assigned key keeps that key.
            if (entity.IsNew() && IsIdentityEmpty(entity))
            {
                // This uses the manager to convert the key to a surrogate identity
                key = factory.GetOrAddSurrogate(entity);
            }
            else
            {
                key = entity.GetIdentity();
            }

            return key;
        }

        /// <summary>
        /// Checks if two entities are equal based on type and identity,
        /// handling null checks for both.
        /// </summary>
        /// <param name="entity">The first entity to compare</param>
        /// <param name="other">The second entity to compare</param>
        /// <returns></returns>
        private static bool AreEntitiesEqual(IChangeTrackable entity, IChangeTrackable other)
        {
            if (Object.ReferenceEquals(entity, other))
            {
                return true;
            }
            else if (entity == null || other == null)
            {
                return false;
            }
            else
            {
                // Equality uses identity only, without the type; the left entity's identity must
                // not be null.
                return entity.GetIdentity().Equals(other.GetIdentity());
            }
        }
    }
}
