/*
 * Keeps a registry of entity mappings keyed by type and by type name, and turns those mappings
 * into a DDL schema of tables, columns, primary and foreign keys, triggers and indexes.
 * RegisterEntityType walks a type's inheritance chain and creates one EntityMapping per attributed
 * class, linking each one to the nearest attributed ancestor before it. GetSchema builds the
 * schema on its first call and caches it, so types registered after that are not reflected.
 * Generation runs in a fixed order: relation targets are resolved first, then entity tables are
 * added, then the foreign keys and indexes that look those tables up by name, and finally each
 * mapping resolves its inheritance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXLAVO.Util;
using System.Reflection;


using App.Persistence;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.ORM.Engine
{

    public class MappingManager
    {
        public MappingManager(DriverConfiguration driverConfig)
        {
            DriverConfig = driverConfig;
        }

        /// <summary>
        /// Its Helper converts each generic column type into the driver's own type in
        /// CreateDDLColumn.
        /// </summary>
        public DriverConfiguration DriverConfig { get; private set; }
        
        /// <summary>
        /// Set by GetSchema on its first call and never cleared in this class.
        /// </summary>
        private DDLSchema cachedSchema;

        private Dictionary<Type, EntityMapping> typeToMapping = new Dictionary<Type, EntityMapping>();
        /// <summary>
        /// Keyed by the bare type Name, so a second mapped type with the same Name in another
        /// namespace makes Dictionary.Add throw ArgumentException during registration.
        /// </summary>
        private Dictionary<String, EntityMapping> typeToMappingName = new Dictionary<string, EntityMapping>();

        
        /// <summary>
        /// The chain is walked with shared state: rootTableAttrib and rootMapping carry over from
        /// one attributed type to the next. A type with UnionAttribute passes only if a type with
        /// TableAttribute came before it in the chain.
        /// </summary>
        internal void RegisterEntityType(Type t)
        {
            EntityMapping rootMapping = null;
            TableAttribute rootTableAttrib = null;

            
            // Checked before anything is registered, so a rejected type leaves both dictionaries
            // untouched.
            if (!typeof(IEntity).IsAssignableFrom(t))
            {
                throw new MappingException(string.Format("Database Mapped Classes must implement {0}", typeof(IEntity)));
            }

            var allInheritedTypes = ReflectionHelper.GetInheritanceChain(t);

            foreach (Type curType in allInheritedTypes)
            {
                // inherit is false, so each type is judged only by the attributes declared on
                // itself.
                var curTypeClassMappingAttribs = (ClassMappingAttribute[])curType.GetCustomAttributes(typeof(ClassMappingAttribute), false);

                MappingValidator.ValidateClassMappingAttributes(curType, curTypeClassMappingAttribs);

                // Types without a class mapping attribute are skipped and do not change
                // rootMapping, so the next attributed type links to the last attributed ancestor.
                if (curTypeClassMappingAttribs.Length > 0)
                {
                    // Get the first class attribute only. It is an error to have more than one attribute attached to a type
                    var curTypeClassAttrib = curTypeClassMappingAttribs[0];

                    if (curTypeClassAttrib is TableAttribute)
                    {
                        var tableAttrib = (TableAttribute)curTypeClassAttrib;

                        // An unnamed table takes the class name, written back into the attribute
                        // instance itself.
                        if (MiscHelpers.IsNullOrEmpty(tableAttrib.Name))
                            tableAttrib.Name = curType.Name;

                        // Later types in the chain that lack their own TableAttribute, such as
                        // union types, receive this attribute.
                        rootTableAttrib = tableAttrib;
                    }
                    else if (curTypeClassAttrib is UnionAttribute)
                    {
                        if (rootTableAttrib == null)
                            throw new MappingException(string.Format("Type '{0}' cannot have a {1} because it does not inherit a type with a {2}", curType.Name, typeof(UnionAttribute).Name, typeof(TableAttribute).Name));
                    }

                    EntityMapping mapping;
                    // A type already registered, for example as the base of an earlier call, keeps
                    // its existing mapping and is not added to its parent's derived list a second
                    // time.
                    if (!typeToMapping.TryGetValue(curType, out mapping))
                    {
                        mapping = new EntityMapping(this, curType, rootTableAttrib, rootMapping);
                        
                        // Map the root
                        rootMapping?.AddDerivedType(mapping);

                        typeToMapping.Add(curType, mapping);
                        typeToMappingName.Add(curType.Name, mapping);
                    }

                    // The current mapping becomes the parent of the next attributed type in the
                    // chain.
                    rootMapping = mapping;
                }
            }
        }

        /// <summary>
        /// Throws MappingException for an unregistered type instead of returning null.
        /// </summary>
        internal EntityMapping GetEntityMapping(Type t)
        {
            EntityMapping mapping;
            if (!typeToMapping.TryGetValue(t, out mapping))
            {
                throw new MappingException(string.Format("The entity type '{0}' is not mapped", t));
            }

            return mapping;
        }

        /// <summary>
        /// Looks up by the short type Name, the same key RegisterEntityType stores.
        /// </summary>
        internal EntityMapping GetEntityMapping(String typeName)
        {
            EntityMapping mapping;
            if (!typeToMappingName.TryGetValue(typeName, out mapping))
            {
                throw new MappingException(string.Format("The entity type Name '{0}' is not mapped", typeName));
            }

            return mapping;
        }
        /// <summary>
        /// The first call triggers the whole generation; later calls return the same instance even
        /// if more types were registered since.
        /// </summary>
        internal DDLSchema GetSchema()
        {
            if (cachedSchema == null) 
                cachedSchema = GenerateDDLSchema();

            return cachedSchema;
        }

        // Builds the full database schema of tables, columns, indexes, triggers, constraints, and foreign key relationships
        DDLSchema GenerateDDLSchema()
        {
            //Point target table Primary Key
            SetupForeignKeyTargets();
            
            //Populate the tables in the DDL model
            DDLSchema schema = new DDLSchema();
            AddTablesToSchema(schema);
           
            AddRelationshipForeignKeys(schema);
            AddInheritanceForeignKeys(schema);

            AddIndexes(schema);
            
            ResolveInheritances();
            return schema;
        }

        /// <summary>
        /// Runs first so that relation details depending on the target, such as the default foreign
        /// column name set in OneToManyMapping, exist before AddRelationshipForeignKeys reads them.
        /// </summary>
        void SetupForeignKeyTargets()
        {
            //Point Target table's keys 
            foreach (var type_mapping in typeToMapping)
            {
                Type type = type_mapping.Key;
                EntityMapping mapping = type_mapping.Value;

                foreach (AssociationPropertyMapping relation in mapping.TableRelations)
                {
                    try
                    {
                        EntityMapping targetMapping;
                        if (!typeToMapping.TryGetValue(relation.TargetType, out targetMapping))
                        {
                            throw new MappingException(string.Format("Property has a {0} relationship to type '{1}' which is not part of this schema", relation.RelationType, relation.TargetType));
                        }

                        // Configure the target table
                        relation.SetTargetEntityMapping(targetMapping);
                    }
                    catch (Exception e)
                    {
                        // Any failure, including the unknown-target error above, is rethrown with
                        // the property and owning type names, keeping the original as
                        // InnerException.
                        throw new MappingException(string.Format("Error Mapping Property '{0}' of Type '{1}': {2}", relation.PropertyName, type, e.Message), e);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one DDLTable per mapping, with the primary key, the optional type column and
        /// every data column, plus row-version triggers.
        /// </summary>
        void AddTablesToSchema(DDLSchema schema)
        {
            foreach (var type_mapping in typeToMapping)
            {
                EntityMapping mapping = type_mapping.Value;

                DDLTable t;

                if (mapping.IsPartitiionTable)
                    t = new DLLPartitionTable(mapping.TableName, schema)
                    {
                        PartitionPrefix = mapping.PartitionPrefix,
                        PartitionParent = mapping.PartitionParent
                    };
                else
                    t = new DDLTable(mapping.TableName, schema);

                // The primary key column is added first and then fetched back by its name to build
                // the DDLPrimaryKey.
                DDLColumn primarykey = CreateDDLColumn(mapping.PrimaryKey, DriverConfig);
                t.AddColumn(primarykey);

                // Optionally include a type column
                if (type_mapping.Value.IsRoot && type_mapping.Value.HasDerivedTypes)
                {
                    DDLColumn typecolumn = CreateDDLColumn(type_mapping.Value.TypeIdMapping, DriverConfig);

                    t.AddColumn(typecolumn);

                    // A row-version column gets a trigger of type UpdateColumnRowVersion on this
                    // table.
                    if (typecolumn.ColumnType.IsRowVersion)
                        t.AddTrigger(new DDLTrigger(DDLTrigger.TriggerTypes.UpdateColumnRowVersion, t, null, typecolumn));
                }

                // Only root tables use the mapping's generator type; derived tables use Default,
                // matching the inheritance foreign key that ties their primary key to the
                // parent's.
                IdentityGeneratorType PrimaryKeyGeneratorType = mapping.IsRoot ? mapping.PrimaryKey.ColumnType.GeneratorType : IdentityGeneratorType.Default;

                t.PrimaryKey = new DDLPrimaryKey(t.GetColumn((string)mapping.PrimaryKey.Column), PrimaryKeyGeneratorType);

                foreach (PropertyMapping column in mapping.TableDataProperties)
                {
                    DDLColumn c = CreateDDLColumn(column, DriverConfig);

                    t.AddColumn(c);

                    if (c.ColumnType.IsRowVersion)
                        t.AddTrigger(new DDLTrigger(DDLTrigger.TriggerTypes.UpdateColumnRowVersion, t, null, c));
                }

                // Copied across so the DDL layer sees the mapping's NoDDLChecking flag.
                t.NoDDLChecking = mapping.NoDDLChecking;

                schema.AddOrMergeTable(t);
            }
        }
        
        /// <summary>
        /// Both the source and the target table are looked up by name, so every entity table must
        /// already be in the schema.
        /// </summary>
        void AddRelationshipForeignKeys(DDLSchema schema)
        {
            // Map Relatiosnhips - Requires the complete schema to exist because foreign key constraints are required
            foreach (var type_mapping in typeToMapping)
            {
                Type type = type_mapping.Key;
                EntityMapping mapping = type_mapping.Value;

                foreach (AssociationPropertyMapping relation in mapping.TableRelations)
                {
                    try
                    {
                        // The indexer cannot miss here within GenerateDDLSchema, because
                        // SetupForeignKeyTargets has already thrown for any unknown target.
                        EntityMapping targetMapping = typeToMapping[relation.TargetType];
                        DDLTable sourceTable = schema.GetTable(mapping.TableName);
                        DDLTable targetTable = schema.GetTable(targetMapping.TableName);
                        
                        DDLTable originalTableRef = null;  // The table where the column actually originates, used for reference in indexes

                        // One-to-one shares the primary key: the non-inverse side adds a foreign
                        // key from its own primary key to the target's primary key and adds no new
                        // column.
                        if (relation.RelationType == RelationType.OneToOne)
                        {
                            // Shared Keys are NOT supported with One-to-One because of the way we do the shared keys
                            if (relation.NotNull)
                            {
                                throw new NotImplementedException("Because of the shared ID scheme, NOT NULL isn't currently supported");
                            }

                            var oneToOneRelationship = (OneToOneMapping)relation;

                            if (!oneToOneRelationship.Inverse)
                            {
                                DDLForeignKey sourceForeignKey = new DDLForeignKey(sourceTable, sourceTable.PrimaryKeyColumn, targetTable, targetTable.PrimaryKeyColumn, CalculateFKCascadeType(oneToOneRelationship.CascadeDelete), CalculateFKCascadeType(oneToOneRelationship.CascadeUpdate));

                                sourceTable.AddForeignKey(sourceForeignKey);
                            }
                        }
                        else if (relation.RelationType == RelationType.ManyToOne)
                        {
                            // Many-to-one adds a local column to the source table, typed like the
                            // target's primary key.
                            var manyToOneRelation = (ManyToOneMapping) relation;

                            DDLColumn sourceTableColumn = new DDLColumn((string)manyToOneRelation.LocalColumn, targetTable.PrimaryKeyDBType, false) { NotNull = relation.NotNull };

                            DDLForeignKey.CascadeType cascadeDelete = CalculateFKCascadeType(manyToOneRelation.CascadeDelete);
                            DDLForeignKey.CascadeType cascadeUpdate = CalculateFKCascadeType(manyToOneRelation.CascadeUpdate);

                            // Hack for compositions
                            if (relation.IsComposition && relation.CascadeDelete == CascadeType.DefaultBehaviour && relation.CascadeUpdate == CascadeType.DefaultBehaviour)
                            {
                                // A composition left wholly at DefaultBehaviour gets no cascade on
                                // the foreign key; deletion is handled by the CompositionalDelete
                                // trigger added below instead.
                                cascadeUpdate = cascadeDelete = DDLForeignKey.CascadeType.None;
                            }

                            DDLForeignKey sourceForeignKey = new DDLForeignKey(sourceTable,
                                                                               sourceTableColumn,
                                                                               targetTable,
                                                                               targetTable.PrimaryKeyColumn,
                                                                               cascadeDelete,
                                                                               cascadeUpdate);

                            if (relation.IsComposition)
                            {
                                // Explicit Cascade or DefaultBehaviour on a composition adds a
                                // CompositionalDelete trigger on the source table, whatever
                                // cascade the foreign key itself got.
                                if (relation.CascadeDelete == CascadeType.Cascade || relation.CascadeDelete == CascadeType.DefaultBehaviour)
                                {
                                    sourceTable.AddTrigger(new DDLTrigger(DDLTrigger.TriggerTypes.CompositionalDelete, sourceTable, targetTable, sourceTableColumn));
                                }
                            }

                            // Specifying a column that must exist in the DB
                            sourceForeignKey.NotEnforced = manyToOneRelation.NotEnforced;

                            // Add to the original loading table
                            sourceTable.AddColumn(sourceTableColumn);
                            sourceTable.AddForeignKey(sourceForeignKey);
                            originalTableRef = sourceTable;
                        }
                        else if (relation.RelationType == RelationType.OneToMany)
                        {
                            // One-to-many reverses the direction: the foreign column goes into the
                            // target table and points back at the source's primary key, typed like
                            // that key.
                            var oneToManyRelation = (OneToManyMapping) relation;

                            DDLColumn targetForeignKeyColumn = new DDLColumn((string)oneToManyRelation.ForeignColumn, sourceTable.PrimaryKeyDBType, false) { NotNull = relation.NotNull };
                            DDLForeignKey targetForeignKey = new DDLForeignKey(targetTable, targetForeignKeyColumn, sourceTable, sourceTable.PrimaryKeyColumn, CalculateFKCascadeType(oneToManyRelation.CascadeDelete), CalculateFKCascadeType(oneToManyRelation.CascadeUpdate));

                            // Add to the relationship schema
                            targetTable.AddColumn(targetForeignKeyColumn);
                            targetTable.AddForeignKey(targetForeignKey);
                            originalTableRef = targetTable;
                        }
                        else if (relation.RelationType == RelationType.ManyToMany)
                        {
                            var manyToManyRelation = (ManyToManyMapping) relation;

                            if (schema.HasTable(manyToManyRelation.ReferenceTableName))
                            {
                                // We've created this intermediate table already in the schema, no need to recreate it
                                continue; // Goto the next iteration of the foreach loop
                            }

                            // The join table gets its own Guid key filled by newsequentialid(),
                            // separate from both sides' keys.
                            DDLTable referenceTable = new DDLTable(manyToManyRelation.ReferenceTableName, schema);

                            // Primary Key Column
                            DDLColumn rtPrimaryKeyColumn = new DDLColumn("ID", new DDLType(DbType.Guid, 0, 0), false);
                            rtPrimaryKeyColumn.DefaultValue = "newsequentialid()";
                            referenceTable.AddColumn(rtPrimaryKeyColumn);
                            referenceTable.PrimaryKey = new DDLPrimaryKey(rtPrimaryKeyColumn, IdentityGeneratorType.DBSequentialIdentifier);

                            // Columns, same type as source table
                            DDLColumn sourceForeignKeyColumn = new DDLColumn((string)manyToManyRelation.LocalColumn, sourceTable.PrimaryKeyDBType, false) { NotNull = relation.NotNull };
                            DDLColumn targetForeignKeyColumn = new DDLColumn((string)manyToManyRelation.ForeignColumn, targetTable.PrimaryKeyDBType, false) { NotNull = relation.NotNull };

                            // Foreign Key Constraints
                            DDLForeignKey sourceForeignKey = new DDLForeignKey(referenceTable, sourceForeignKeyColumn, sourceTable, sourceTable.PrimaryKeyColumn, CalculateFKCascadeType(manyToManyRelation.CascadeDelete), CalculateFKCascadeType(manyToManyRelation.CascadeUpdate));
                            DDLForeignKey targetForeignKey = new DDLForeignKey(referenceTable, targetForeignKeyColumn, targetTable, targetTable.PrimaryKeyColumn, CalculateFKCascadeType(manyToManyRelation.CascadeDelete), CalculateFKCascadeType(manyToManyRelation.CascadeUpdate));

                            // Add Columns to the reference table
                            referenceTable.AddColumn(sourceForeignKeyColumn);
                            referenceTable.AddColumn(targetForeignKeyColumn);

                            // Add the foreign key constraints to the reference table
                            referenceTable.AddForeignKey(sourceForeignKey);
                            referenceTable.AddForeignKey(targetForeignKey);

                            // Add an index on both of these columns that is unique - need to cover both possible joins
                            DDLIndex sourceIndex = new DDLIndex($"IX_{referenceTable.TableName}_{sourceForeignKeyColumn.ColumnName}_src", true);
                            sourceIndex.AddColumn(sourceForeignKeyColumn, SortOrder.Ascending, false);
                            sourceIndex.AddColumn(targetForeignKeyColumn, SortOrder.Ascending, false);
                            referenceTable.AddIndex(sourceIndex);

                            DDLIndex targetIndex = new DDLIndex($"IX_{referenceTable.TableName}_{targetForeignKeyColumn.ColumnName}_targ", false);
                            targetIndex.AddColumn(targetForeignKeyColumn, SortOrder.Ascending, false);
                            targetIndex.AddColumn(sourceForeignKeyColumn, SortOrder.Ascending, false);
                            referenceTable.AddIndex(targetIndex);

                            // AddTable is used because the HasTable check above already skipped
                            // any later relation naming the same join table.
                            schema.AddTable(referenceTable);
                            originalTableRef = referenceTable;
                        }

                        // Keyed.
                        var collectionRel = relation as AssociationMapping;

                        // If the collection requires a key than create a key column
                        if (collectionRel != null && collectionRel.RequiresCollectionKey)
                        {
                            // The key must map to a database type
                            DDLType keyType;

                            // The key column type comes from CollectionKeyType and must convert to
                            // a DDLType, otherwise mapping fails.
                            if (!DDLType.TryCreate(collectionRel.CollectionKeyType, out keyType))
                            {
                                throw new MappingException(string.Format("Collection Key Type '{0}' cannot be mapped to a database column type. Only basic types and strings are supported as dictionary keys", relation.PropertyType));
                            }

                            // The key column goes into the table that received this relation's
                            // column, e.g. the target table for one-to-many or the join table for
                            // many-to-many.
                            originalTableRef.AddColumn(new DDLColumn((string)collectionRel.KeyColumn, keyType, false));
                        }
                    }
                    catch (Exception e)
                    {
                        // Every error in this relation is rethrown with the property and owning
                        // type names, keeping the original as InnerException.
                        throw new MappingException(string.Format("Error Mapping Property '{0}' of Type '{1}': {2}", relation.PropertyName, type, e.Message), e);
                    }
                }
            } // End Relationship Mapping Loop
        }

        /// <summary>
        /// For each parent and derived mapping pair, adds a foreign key from the derived table's
        /// primary key to the parent's, cascading deletes and updates and marked ForInheritance.
        /// </summary>
        void AddInheritanceForeignKeys(DDLSchema schema)
        {
            // Add Foreign Keys to parent tables
            foreach (var mapping in typeToMapping.Values)
            {
                foreach (var derivedType in mapping.DerivedTypes)
                {
                    var curTable = schema.GetTable(derivedType.TableName);
                    var parentTable = schema.GetTable(mapping.TableName);

                    var curTableID = curTable.PrimaryKeyColumn;
                    var parentTableID = parentTable.PrimaryKeyColumn;

                    // When the derived and the parent mapping resolve to the same table, no
                    // self-referencing key is added.
                    if (!curTable.Equals(parentTable))
                    {
                        DDLForeignKey parentTableFK =
                            new DDLForeignKey(curTable, curTableID, parentTable, parentTableID, DDLForeignKey.CascadeType.Cascade, DDLForeignKey.CascadeType.Cascade)
                            {
                                ForInheritance = true
                            };

                        curTable.AddForeignKey(parentTableFK);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each mapping's index attributes into DDL indexes on its table, in attribute order.
        /// </summary>
        void AddIndexes(DDLSchema schema)
        {
            foreach (EntityMapping mapping in typeToMapping.Values)
            {
                DDLTable thisTable = schema.GetTable(mapping.TableName);  

                foreach (IndexAttribute indexAttribute in mapping.Indexes)
                {
                    DDLIndex index = new DDLIndex(indexAttribute.Name, indexAttribute.Unique);

                    foreach (IndexAttribute.IndexColumn indexcolumn in indexAttribute.PropertyIndexes)
                    {
                        // A leading ^ names a raw column that skips the property lookup, e.g.
                        // ^Customer_ID indexes column Customer_ID with no type attached.
                        if (indexcolumn.PropertyName.StartsWith("^"))
                            index.AddColumn(new DDLColumn(indexcolumn.PropertyName.Substring(1), null, false), indexcolumn.SortOrder, false);
                        else
                        {
                            // Otherwise the property's mapped column name is resolved to the
                            // column already in the table.
                            var c = mapping.GetProperty(indexcolumn.PropertyName);
                            index.AddColumn(thisTable.GetColumn((string)c.Column), indexcolumn.SortOrder, false);
                        }
                    }
                    
                    thisTable.AddIndex(index);
                }
            }
        }

        /// <summary>
        /// Runs last, after the DDL is built; the name-keyed dictionary holds the same mappings as
        /// typeToMapping.
        /// </summary>
        void ResolveInheritances()
        {
            foreach (EntityMapping mapping in typeToMappingName.Values)
                mapping.ResolveInheritance();
        }


        /// <summary>
        /// Maps ORM cascade settings to foreign key cascade kinds; SetNull becomes NullValue, and
        /// any unlisted value falls back to None.
        /// </summary>
        static DDLForeignKey.CascadeType CalculateFKCascadeType(CascadeType cparam)
        {
            switch (cparam)
            {
                case CascadeType.DefaultBehaviour:  // NoAction is the DDL default, and a server error, so use None
                case CascadeType.None: return DDLForeignKey.CascadeType.None;
                case CascadeType.Cascade: return DDLForeignKey.CascadeType.Cascade;
                case CascadeType.SetNull: return DDLForeignKey.CascadeType.NullValue;
                case CascadeType.SetDefault: return DDLForeignKey.CascadeType.SetDefault;
                default: return DDLForeignKey.CascadeType.None;
            }
        }

        static DDLColumn CreateDDLColumn(PropertyMapping column, DriverConfiguration driverConfig)
        {
            // The generic type built from DbType, length and precision is passed through the
            // driver helper before the column is created.
            return new DDLColumn((string)column.Column, driverConfig.Helper.GetDriverDDLType(new DDLType(column.ColumnType.DbType, column.ColumnType.FieldLength, column.ColumnType.Precission)), false)
            {
                IsIdentity = column.ColumnType.IsIdentity,
                NotNull = column.ColumnType.NotNull,
                DefaultValue = GetCorrectDefaultValue(column),
                Unique     = column.ColumnType.Unique,
                ColumnType = { IsRowVersion = column.ColumnType.IsRowVersion },
                IsSurrogate = column.ColumnType.IsSurrogate
            };
        }

        static string GetCorrectDefaultValue(PropertyMapping column)
        {
            if (column.ColumnType.DefaultValue != null)
                return column.ColumnType.DefaultValue;
            
            switch (column.ColumnType.GeneratorType)
            {
                case IdentityGeneratorType.DBSequentialIdentifier:
                    return "newsequentialid()";
                case IdentityGeneratorType.DBUniqueIdentifier:
                    return "NEWID()";
            }

            // Autogenerate only if absolutely needed
            if (column.ColumnType.AutoGenerateDefaultValue == AutoGenerateDefaultValueOption.Never || 
                (column is PrimaryKeyMapping && column.ColumnType.AutoGenerateDefaultValue != AutoGenerateDefaultValueOption.Always) ||
                (column.ColumnType.AutoGenerateDefaultValue == AutoGenerateDefaultValueOption.NotNullOnly && !column.ColumnType.NotNull))
            {
                // DefaultValue is null here (checked at the top), so Never, primary keys not set
                // to Always, and nullable columns under NotNullOnly all get null.
                return column.ColumnType.DefaultValue;
            }
            
            // OK, we need to auto-generate the default value. Do it.
            var ccs = column.PropertyType;

            // Enumerations
            if (typeof(Enum).IsAssignableFrom(ccs))
            {
                // An enum's default instance is its zero value, so this yields "0".
                return ((int)Activator.CreateInstance(ccs)).ToString();
            }
            // Specific value type handling
            
            if (typeof(Guid).Equals(ccs)) // UniqueIdentifier
            {
                // A Guid gets NEWID() only when it is a surrogate; otherwise it falls through to
                // the general value-type branch.
                if (column.ColumnType.IsSurrogate)
                    return "NEWID()";
            }
            // General value type or basic value handler.
            if (ccs.IsValueType)
                return Activator.CreateInstance(ccs).ToString();

            // Reference type handling
            if (typeof(string).IsAssignableFrom(ccs))
                return "";
            
            // String properties get an empty default above; any other reference type returns
            // DefaultValue, which is null here.
            return column.ColumnType.DefaultValue;
        }
    }
}
