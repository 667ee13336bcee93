/*
 * Turns a single change token into an ordered batch of table statements. A delete token is
 * expanded into deletes for composition children and many-to-many link rows, followed by the
 * entity's own delete. An entity change is walked recursively: nested entity changes queue their
 * statements first, then the owning entity's statement. Reference properties write a foreign-key
 * column, one-to-many items rewrite the child rows' foreign keys, and many-to-many items insert,
 * update or delete rows in the join table.
 */
using System;
using System.Linq;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;

namespace App.Persistence {
    internal sealed class ChangeBatchBuilder {

        private MappingManager _Manager;

        public ChangeBatchBuilder(MappingManager manager) {
            _Manager = manager;
        }

        /// <summary>
        /// Tokens that are neither deletes nor entity changes produce an empty batch. Because the
        /// delete check runs first, a token that matches both types is handled as a deletion.
        /// </summary>
        public UpdateBatch BuildUpdateBatch(ChangeToken changeToken) {
            var updateBatch = new UpdateBatch(_Manager.GetSchema());
            if (changeToken is EntityDelete) {
                SetupDeletion((EntityDelete)changeToken, updateBatch);
            } else if (changeToken is EntityChange) {
                ProcessEntityChange((EntityChange)changeToken, updateBatch);
            }
            return updateBatch;
        }


        /// <summary>
        /// Dependent statements are queued ahead of the entity's own delete (added at the end), so
        /// child rows and join rows come before the parent row in the batch. Non-composition
        /// one-to-many children get no statement and keep their foreign key.
        /// </summary>
        private void SetupDeletion(EntityDelete deleteChange, UpdateBatch updateBatch) {

            var mapping = _Manager.GetEntityMapping(deleteChange.EntityTypeName);
            var id = deleteChange.Identity;
            var tableUpdate = mapping.CreateStatement(UpdateType.Delete, id);
            foreach (var prop in mapping.InheritedRelations) {
                // delete child collections that don't have associated references are compositions, e.g. could only belong to
                // this instance
                if (prop is OneToManyMapping) {
                    var collection = (OneToManyMapping)prop;
                    var targetMap = _Manager.GetEntityMapping(collection.TargetType);
                    if (collection.IsComposition) {
                        // deleting a composition type
                        var update = targetMap.CreateStatement(UpdateType.Delete, null);
                        // A delete created with a null identity is keyed only on the foreign
                        // column, so it matches every child row that belongs to this parent.
                        update.AddIdentityValue((string)collection.ForeignColumn, deleteChange.Identity);
                        updateBatch.AddStatement(update);
                    }
                } else if (prop is ManyToManyMapping) {
                    // The join table has no entity mapping, so the statement is built from the
                    // table name and keyed on this entity's column in the link table.
                    var update = new UpdateStatement(UpdateType.Delete, ((ManyToManyMapping)prop).ReferenceTableName);
                    update.AddIdentityValue((string)((ManyToManyMapping)prop).LocalColumn, deleteChange.Identity);
                    updateBatch.AddStatement(update);
                }
            }
            updateBatch.AddStatement(tableUpdate);
        }


        /// <summary>
        /// Recursive: nested entity changes and collection items re-enter this method, so their
        /// statements land in the batch before the parent's statement.
        /// </summary>
        public void ProcessEntityChange(EntityChange changeToken, UpdateBatch updateBatch) {
            // Property values are passed in via an `as` cast, so a value that isn't an
            // EntityChange arrives as null and produces nothing here.
            if (changeToken == null) {
                return;
            }

            var id = changeToken.Identity;
            var mapping = _Manager.GetEntityMapping(changeToken.EntityTypeName);
            
            var update = mapping.CreateUpdateStatement(DetermineUpdateType(changeToken), changeToken);
            foreach (var change in changeToken.Changes) {
                try {
                    PropertyMapping propMapping;
                    // Changed properties that have no mapping are skipped silently.
                    if (!mapping.TryGetProperty(change.PropertyName, out propMapping)) {
                        continue;
                    }
                    // this will grab every value and child change -- regardless of if the child token is a new object or an update to that object.
                    // From here below, if we're operating on child collections of this update type, we'll check the UpdateType of the Child Token and
                    // build the logic appropriately (Insert or Update). For now, if we're updating a single child reference (not collection), then we'll do either
                    // an insert or update, it's all one statement. 
                    ProcessEntityChange(change.Value as EntityChange, updateBatch);

                    if (propMapping is ManyToOneMapping) {
                        var refMap = (ManyToOneMapping)propMapping;
                        UpdateReference(change, update, refMap, updateBatch);
                    } else if(propMapping is OneToManyMapping) {

                        var collectionMap = (OneToManyMapping)propMapping;
                        // A one-to-many value that is not a CollectionChange fails this cast, and
                        // the failure is wrapped below.
                        UpdateForeignKeyItems((CollectionChange)change.Value, id, collectionMap, updateBatch);
         
                    } else if (propMapping is ManyToManyMapping) {
                        var m2mMap = (ManyToManyMapping)propMapping;
                        UpdateManyToManyItems((CollectionChange)change.Value, id, m2mMap, updateBatch);
                    }
                } catch (Exception e) {
                    // Failures are rethrown with the property, type and identity. Nested failures
                    // are wrapped again at each level, so the innermost cause sits at the bottom
                    // of the chain.
                    throw new InvalidChangeTokenException(string.Format("Could not process change of Property '{0}' of Type '{1}' with ID of '{2}'", change.PropertyName, changeToken.EntityTypeName, changeToken.Identity), e);
                }
            }

            // A statement with no column values is dropped. Because this line runs after the
            // recursion, the outermost call sets PrimaryStatement last whenever it has changes;
            // otherwise the value from the last nested entity stays.
            if (update.HasChanges) {
                updateBatch.AddStatement(update);
                updateBatch.PrimaryStatement = update;
            }
        }

        /// <summary>
        /// A null reference value resolves to a null identity, so the foreign-key column is written
        /// as null and the reference is cleared.
        /// </summary>
        private static void UpdateReference(PropertyValue change, UpdateStatement update, ManyToOneMapping refMap, UpdateBatch updateBatch) { 
            var id = GetChangeTokenIdentity(change.Value);
            update.AddColumnValue((string)refMap.LocalColumn, id);
        }

        private void UpdateForeignKeyItems(CollectionChange collection, object key, OneToManyMapping collectionMap, UpdateBatch updateBatch) { 

            // Items are processed in descending order of their change-type enum value rather than
            // in the order they were recorded.
            foreach (var change in collection.Changes.OrderByDescending(ch => ch.ChangeType)) {
                var targetMap = _Manager.GetEntityMapping(((EntityChangeBase)change.Value).EntityTypeName);

                ProcessEntityChange(change.Value as EntityChange, updateBatch);
                var id = GetChangeTokenIdentity(change.Value);
                UpdateStatement update = null;
                switch (change.ChangeType) {
                    // Adding an item updates the child's row so that its foreign column points at
                    // the parent key. The collection key is also written when the mapping needs
                    // one.
                    case CollectionChangeType.Add:
                        update = targetMap.CreateStatement(UpdateType.Update, id);
                        update.AddColumnValue((string)collectionMap.ForeignColumn, key);
                        if (collectionMap.RequiresCollectionKey) {
                            update.AddColumnValue((string)collectionMap.KeyColumn, change.Key);
                        }
                        break;
                    // Without a key column, or without a key, a change or reorder needs no
                    // statement, and update stays null.
                    case CollectionChangeType.Changed:
                    case CollectionChangeType.Reordered:
                        if (collectionMap.RequiresCollectionKey && change.Key != null) {
                            update = targetMap.CreateStatement(UpdateType.Update, id);
                            update.AddColumnValue((string)collectionMap.KeyColumn, change.Key);
                        }
                        break;
                    case CollectionChangeType.Removed:

                        // A composition child cannot exist without its parent, so it is deleted.
                        // Other children are kept and only unlinked by nulling their foreign
                        // column.
                        if (collectionMap.IsComposition) {
                            update = targetMap.CreateStatement(UpdateType.Delete, id);
                        } else {
                            update = targetMap.CreateStatement(UpdateType.Update, id);
                            update.AddColumnValue((string)collectionMap.ForeignColumn, null);

                        }
                        break;
                    default:
                        break;
                }
                if (update != null) {
                    updateBatch.AddStatement(update);
                }
            }
        }

        private void UpdateManyToManyItems(CollectionChange collection, object key, ManyToManyMapping m2mMap, UpdateBatch updateBatch) {

            var refTable = m2mMap.ReferenceTableName;
            var localColumn = (string)m2mMap.LocalColumn;
            var foreignColumn = (string)m2mMap.ForeignColumn;

            foreach (var change in collection.Changes) {
                ProcessEntityChange(change.Value as EntityChange, updateBatch);
                var id = GetChangeTokenIdentity(change.Value);

                UpdateStatement update = null;
                switch (change.ChangeType) {
                    // Both columns are set as values and also used as the identity, so the join
                    // row is found by the owner and target pair. InsertOrUpdate therefore reuses
                    // an existing link row instead of adding a second one.
                    case CollectionChangeType.Add:
                        update = new UpdateStatement(UpdateType.InsertOrUpdate, refTable);
                        update.AddColumnValue(localColumn, key);
                        update.AddColumnValue(foreignColumn, id);
                        update.AddIdentityValue(localColumn, key);
                        update.AddIdentityValue(foreignColumn, id);
                        if (m2mMap.RequiresCollectionKey) {
                            update.AddColumnValue((string)m2mMap.KeyColumn, change.Key);
                        }
                        break;
                    case CollectionChangeType.Changed:
                    case CollectionChangeType.Reordered:
                        // Only the ordering key is stored on the link row. The row is located by
                        // the owner and target pair.
                        if (m2mMap.RequiresCollectionKey && change.Key != null) {
                            update = new UpdateStatement(UpdateType.Update, refTable);
                            update.AddIdentityValue(localColumn, key);
                            update.AddIdentityValue(foreignColumn, id);
                            update.AddColumnValue((string)m2mMap.KeyColumn, change.Key);
                        }
                        break;
                    // Removing an item deletes only the link row and leaves the target entity's
                    // row in place.
                    case CollectionChangeType.Removed:
                        update = new UpdateStatement(UpdateType.Delete, refTable);
                        update.AddIdentityValue(localColumn, key);
                        update.AddIdentityValue(foreignColumn, id);
                        break;
                    default:
                        break;
                }
                if (update != null) {
                    updateBatch.AddStatement(update);
                }
            }
        }


        /// <summary>
        /// A surrogate identity is checked first, so it always gives InsertNew even when Create is
        /// set. For example, Create set with a natural identity gives InsertOrUpdate, and neither
        /// gives Update.
        /// </summary>
        private static UpdateType DetermineUpdateType(EntityChange changeToken) {
            if (changeToken.Identity is SurrogateIdentity) {
                return UpdateType.InsertNew;
            } else if (changeToken.Create) {
                return UpdateType.InsertOrUpdate;
            }
            return UpdateType.Update;
        }

        /// <summary>
        /// Given a change value will resolve the unique identifier as the natural object associated as
        /// the dependency or as a surrogate variable
        /// </summary>
        /// <param name="changeValue"></param>
        /// <returns></returns>
        private static object GetChangeTokenIdentity(object changeValue) {
            if (changeValue == null) {
                return null;
            }
            var change = changeValue as EntityChangeBase;
            if (change != null) {
                return change.Identity;
            }
            // Inside the property loop of ProcessEntityChange, this exception is wrapped in an
            // InvalidChangeTokenException.
            throw new InvalidCastException(string.Format("Got value '{0}' instead of a nested change token", changeValue));
        }

    }
}
