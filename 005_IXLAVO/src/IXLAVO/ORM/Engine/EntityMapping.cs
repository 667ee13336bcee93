/*
 * Builds and holds the ORM mapping for one entity type: its table, primary key, type id column,
 * mapped properties, indexes, partition settings and criteria interceptors, all read from
 * attributes on the type. The constructor maps only what the type itself declares.
 * ResolveInheritance must then run, after every AddDerivedType call, to link the mapping into its
 * inheritance tree: it fixes the base-first lineage, the select column list, the accepted type ids
 * and the type id lookup. Once resolved, the mapping builds select, stub and update statements
 * that join the lineage's tables, and turns reader rows back into entities or stubs of the
 * concrete subclass named by the row's type id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Logging;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using InterceptCriteriaAttribute = IXLAVO.ORM.Mapping.InterceptCriteriaAttribute;
namespace IXLAVO.ORM.Engine;
using App.Persistence;

public class EntityMapping
{
   /// <summary>
   /// Direct subclasses only, registered through AddDerivedType; deeper levels are reached by
   /// recursing through each child's own list.
   /// </summary>
   readonly List<EntityMapping> _derivedTypes = new List<EntityMapping>();
   readonly List<InterceptCriteriaAttribute> _interceptors = new List<InterceptCriteriaAttribute>();
   readonly List<IndexAttribute> _indexes = new List<IndexAttribute>();
   /// <summary>
   /// Type ids a query over this mapping accepts when its table is shared with the parent: this
   /// type's own id plus those of every non-abstract descendant. It is filled by
   /// ResolveInheritance.
   /// </summary>
   readonly List<int> _inheritedEntityTypeIds = new List<int>();
   /// <summary>
   /// Keyed by property name and holding only what this type declares, including the primary key.
   /// TryGetProperty walks up through _parent to find inherited properties.
   /// </summary>
   readonly Dictionary<string, PropertyMapping> _propertyMappings = new Dictionary<string, PropertyMapping>();
   readonly List<PropertyMapping> _tableDataProperties = new List<PropertyMapping>();
   readonly List<PropertyMapping> _tableJoinedMappings = new List<PropertyMapping>();
   readonly List<PropertyMapping> _tableRelations = new List<PropertyMapping>();
   /// <summary>
   /// Mappings whose HandlesOnPersist is set; on every update they get the whole change set through
   /// ApplyChangeToUpdate.
   /// </summary>
   readonly List<PropertyMapping> _uniqueMappings = new List<PropertyMapping>();
   /// <summary>
   /// Replaced in ResolveInheritance by the primary key followed by every query-used mapping of the
   /// lineage and, unless _queryFilters is set, of all descendants.
   /// </summary>
   List<PropertyMapping> _selectMappings = new List<PropertyMapping>();
   MappingManager _mappingManager;
   ORMTypeInfo _ormTypeInfo;
   EntityMapping _parent;
   /// <summary>
   /// Set when the type carries DelayLoadDerivedPropertiesAttribute. Selects then skip descendant
   /// tables and columns, and loaded entities are marked as stubs.
   /// </summary>
   bool _queryFilters;
   /// <summary>
   /// Maps an Int32 type id to the concrete mapping for that id. It is filled on the root by
   /// CreateTypeIdEntityMappingLookup and shared with every descendant that has children of its
   /// own.
   /// </summary>
   Dictionary<object, EntityMapping> _entityMappingLookup = new Dictionary<object, EntityMapping>();

   /// <summary>
   /// The order of the steps matters: the type id mapping reads _parent's type id column, so the
   /// parent has to be constructed first. The primary key enters _propertyMappings before the data
   /// properties are mapped. Index names are checked in MapEntityProperties, so the indexes must be
   /// read before it runs.
   /// </summary>
   public EntityMapping(MappingManager mappingManager, Type entityType, TableAttribute table, EntityMapping baseEntity)
   {
      _mappingManager = mappingManager;
      if (entityType.GetCustomAttributes(typeof(DelayLoadDerivedPropertiesAttribute), false).Count() > 0)
      {
         _queryFilters = true;
      }
      EntityType = entityType;
      _ormTypeInfo = ORMTypeInfo.Get(EntityType);
      TableName = table.Name;
      NoDDLChecking = table.NoDDLChecking;
      // For a partition table, the prefix is read from a new instance of the attribute's provider
      // type. That type has to implement IPartitionPrefix and have a constructor Activator can
      // call with no arguments.
      if (table is PartitionTableAttribute)
      {
         IsPartitiionTable     = true;
         PartitionParent       = ((PartitionTableAttribute)table).ParentTable;
         PartitionPrefix       = ((IPartitionPrefix)Activator.CreateInstance(((PartitionTableAttribute)table).PartitionPrefixProvider)).GetPrefix;
      }
      else{
         IsPartitiionTable = false;
         PartitionParent = string.Empty;
         PartitionPrefix = string.Empty;
      }
      
      _parent = baseEntity;
      InitializeTypeIdMapping();
      InitializePrimaryKeyMapping();
      MapDataProperties();
      InitializeOrmInterceptorType(entityType);
      _indexes = new List<IndexAttribute>((IndexAttribute[])entityType.GetCustomAttributes(typeof(IndexAttribute), false));
      MapEntityProperties();
   }

   internal Type EntityType {get;private set;}

   internal string TableName {get;private set;}
   internal bool NoDDLChecking { get; private set; }
   internal string PartitionParent {get; private set;}
   internal string PartitionPrefix {get; private set;}

   internal object TypeId { get; private set; }

   internal PrimaryKeyMapping PrimaryKey { get; private set; }

   internal TypeIdPropertyMapping TypeIdMapping { get; private set; }

   internal bool IsAbstract
   {
      get { return EntityType.IsAbstract; }
   }

   internal bool HasDerivedTypes { get { return _derivedTypes.Count > 0; } }
   internal bool IsRoot { get { return _parent == null; } }
   
   /// <summary>
   /// True when the parent maps to the same table. Rows of several types then share one table, and
   /// AddInheritanceJoins must filter them on the type id column.
   /// </summary>
   bool HasInheritedTables { get { return _parent != null && _parent.TableName == TableName; } }

   internal bool IsPartitiionTable { get; private set; }

   /// <summary>
   /// Gets all mappings for Columns that contain data for this Entity Type's table.
   /// </summary>
   internal List<PropertyMapping> TableDataProperties
   {
      get { return _tableDataProperties; }
   }

   /// <summary>
   /// Gets all mappings for Columns that contain references to other Entity Types.
   ///
   /// Derived type relations are not included in the list
   /// </summary>
   internal List<PropertyMapping> TableRelations
   {
      get { return _tableRelations; }
   }

   internal List<IndexAttribute> Indexes { get { return _indexes; } }

   /// <summary>
   /// Gets all of the mapped Entity Types that are part of the inheritance hierarchy.
   /// </summary>
   /// <remarks>Includes this EntityType as the last type in the list</remarks>
   internal List<EntityMapping> InheritedEntities { get; private set; }

   internal List<string> InheritedTables { get; private set; }

   /// <summary>
   /// Gets all of the mappings for the EntityType's inheritance lineage.
   /// </summary>
   /// <remarks>This will not include the PrimaryKey or DerivedPropertyMappings</remarks>
   internal List<PropertyMapping> InheritedRelations
   {
      // Walks InheritedEntities base first, so the base type's relations come before the relations
      // of its subclasses.
      get
      {
         var relations = new List<PropertyMapping>();
         foreach (var entity in InheritedEntities)
             relations.AddRange(entity.TableRelations);
         return relations;
      }
   }

   public IList<EntityMapping> DerivedTypes => _derivedTypes.AsReadOnly();

   /// <summary>
   /// Picks the first subtype of the interceptor type that implements the interface for the
   /// configured database, MSSQL or PostgreSQL, and creates an instance of it. For any other
   /// database type, or when no subtype matches, the attribute's Interceptor is not assigned.
   /// </summary>
   void AddInterceptor(InterceptCriteriaAttribute interceptCriteriaAttribute)
   {
      List<Type> types = ReflectionHelper.GetDerivedTypes(interceptCriteriaAttribute.InterceptorType);

      Type interceptorType = null;
      switch (_mappingManager.DriverConfig.DBType)
      {
         case DriverConfiguration.ProvideType.MSSQL:
            interceptorType = types.FirstOrDefault(x => typeof (IMssqlInterceptor).IsAssignableFrom(x));
            break;
         case DriverConfiguration.ProvideType.ePostgreSQL:
            interceptorType = types.FirstOrDefault(x => typeof(IPostgresqlInterceptor).IsAssignableFrom(x));
            break;
      }
      
      if (interceptorType != null)
         interceptCriteriaAttribute.Interceptor = (ICriteriaInterceptor) Activator.CreateInstance(interceptorType);
   }
   /// <summary>
   /// Own interceptors come first, taken only from attributes declared on this type with
   /// ApplyToSubclasses off. Attributes with ApplyToSubclasses set follow, found with inherit on,
   /// so a base class's attribute reaches its subclasses. This order counts, because
   /// TransformFilter and TransformSort use the first interceptor that returns a result.
   /// </summary>
   private void InitializeOrmInterceptorType(Type entityType)
   {
      IEnumerable<InterceptCriteriaAttribute> localInterceptors = from x in entityType.GetCustomAttributes (typeof(InterceptCriteriaAttribute), false).OfType<InterceptCriteriaAttribute>()
                                                                  where x.ApplyToSubclasses == false
                                                                  select x;
      foreach (InterceptCriteriaAttribute interceptCriteriaAttribute in localInterceptors)
      {
         AddInterceptor(interceptCriteriaAttribute);
         _interceptors.Add(interceptCriteriaAttribute);
      }

      IEnumerable<InterceptCriteriaAttribute> inheritedInterceptors = from x in entityType.GetCustomAttributes (typeof(InterceptCriteriaAttribute), true).OfType<InterceptCriteriaAttribute>()
                                                                      where x.ApplyToSubclasses
                                                                      select x;
      
      foreach (var interceptCriteriaAttribute in inheritedInterceptors)
      {
         AddInterceptor(interceptCriteriaAttribute);
         _interceptors.Add(interceptCriteriaAttribute);
      }
   }

   /// <summary>
   /// TypeId stays null when the attribute is missing. A root takes its column name from the
   /// attribute, or "TypeID" without one. A subclass reuses the parent's column, so every type in a
   /// hierarchy writes the same discriminator column.
   /// </summary>
   private void InitializeTypeIdMapping()
   {
      TypeIdAttribute typeIdAttr = AttributeHelper.GetFirstCustomAttribute<TypeIdAttribute>(EntityType, false);
      if (typeIdAttr != null)
         TypeId = typeIdAttr.Value;
        
      if (_parent != null)
         TypeIdMapping = new TypeIdPropertyMapping(this, _parent.TypeIdMapping.Column);
      else
         TypeIdMapping = new TypeIdPropertyMapping(this, new IXLAVO.ORM.Query.Column(typeIdAttr != null ? typeIdAttr.ColumnName : "TypeID"));
   }

   /// <summary>
   /// The validator runs before props[0] is read. The mapping is built from the first property
   /// marked as primary key and linked to the parent's key, if there is a parent.
   /// </summary>
   private void InitializePrimaryKeyMapping()
   {
      List<PropertyInfo> props = MappingReflector.GetFilteredProperties(EntityType, p => p.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).Length > 0);
      MappingValidator.ValidatePrimaryKey(EntityType, props.ToArray());
      PrimaryKeyMapping parentKey = _parent?.PrimaryKey;
       
      PrimaryKey = _mappingManager.DriverConfig.Helper.GetEntityMapper().CreatePrimaryKeyMapping(this, _ormTypeInfo.GetPropertyInfo(props[0].Name), parentKey);
      _propertyMappings.Add(PrimaryKey.PropertyName, PrimaryKey);
   }

   private void MapDataProperties()
   {
      // Only properties with a PropertyMappingAttribute declared directly on them are mapped. A
      // single mapping can go into several lists: data columns, relations, unique handling on
      // persist, and stub columns.
      foreach (PropertyInfo propertyInfo in MappingReflector.GetMappedProperties(EntityType))
      {
         try
         {
            if (Attribute.GetCustomAttributes(propertyInfo, typeof(PropertyMappingAttribute), false).Length == 0)
                continue;
            
            var ormPropertyInfo = _ormTypeInfo.GetPropertyInfo(propertyInfo.Name);

            PropertyMapping propertyMapping = CreatePropertyMapping(this, ormPropertyInfo);
            
            // Dictionary.Add throws on a name that is already present, for example a primary key
            // property that also carries a mapping attribute. The catch below rethrows it as a
            // MappingException naming the property and the type.
            _propertyMappings.Add(propertyInfo.Name, propertyMapping);

            if (propertyMapping is ColumnMapping)
                TableDataProperties.Add(propertyMapping);
         
            if (propertyMapping is AssociationPropertyMapping)
                TableRelations.Add(propertyMapping);
         
            if (propertyMapping.HandlesOnPersist)
                _uniqueMappings.Add(propertyMapping);
         
            if (propertyMapping.LoadWithStub)
                _tableJoinedMappings.Add(propertyMapping);
         }
         catch (Exception e)
         {
            throw new MappingException(string.Format("Error Mapping Property '{0}' of Type '{1}': {2}", propertyInfo.Name, EntityType.Name, e.Message), e);
         }
      }
   }
      
   
   void MapEntityProperties()
   {
      // A concrete subclass has to declare a TypeId, because rows of its type can only be told
      // apart by the type id column.
      if (_parent != null && !IsAbstract && TypeId == null)
         throw new MappingException(string.Format("Unable to create mapping for Entity Type'{0}' as it is an inherited entity and does not have a {1}", EntityType, typeof (TypeIdAttribute).Name));
      var validators = new Dictionary<Type, ManyToOneMapping>();
      // Rejects two ManyToOne relations to the same target type when both leave the column name
      // empty. For example, Order.Buyer and Order.Seller, both pointing to Person with no source
      // column, would both get the same generated column, so the second one throws.
      foreach (AssociationPropertyMapping relationMapping in TableRelations)
      {
         try
         {
            var typeIdRelation = relationMapping as ManyToOneMapping;
            if (typeIdRelation != null && MiscHelpers.IsNullOrEmpty(typeIdRelation.LocalColumn.ColumnName))
            {
               ManyToOneMapping previousMapper;
               if (validators.TryGetValue(relationMapping.TargetType, out previousMapper))
                  throw new MappingException(string.Format("Cannot have a {0} relationship with an auto-generated " +
                                                           "column name because property '{1}' is already mapped to the " +
                                                           "same type. You must explicitly set the SourceColumnName of " +
                                                           "the {2} to allow more than one {0} relationship referencing " +
                                                           "the same type", 
                                                           relationMapping.RelationType,
                                                           previousMapper.PropertyName,
                                                           typeof (IXLAVO.ORM.Mapping.AssociationAttribute).Name));
               validators.Add(relationMapping.TargetType, typeIdRelation);
            }
         }
         catch (Exception e)
         {
            throw new MappingException(string.Format("Error Mapping Property '{0}' of Type '{1}': {2}", relationMapping.PropertyName, EntityType.Name, e.Message), e);
         }
      }

      foreach (var index in Indexes)
      {
         try
         {
            foreach (var propertyIndex in index.PropertyIndexes)
            {
               // Names that start with "^" are not looked up. Every other name has to resolve to a
               // mapped property of this type or one of its ancestors, or GetProperty throws.
               if (!propertyIndex.PropertyName.StartsWith("^"))
                   GetProperty(propertyIndex.PropertyName);
            }
         }
         catch (Exception e)
         {
            throw new MappingException(string.Format("Error Mapping Index '{0}' of Type '{1}': {2}", index.Name, EntityType.Name, e.Message), e);
         }
      }
   }

   /// <summary>
   /// It needs the whole tree to be built, because it reads _parent and _derivedTypes. Each entity
   /// in the hierarchy has to call it after every AddDerivedType call is done.
   /// </summary>
   internal void ResolveInheritance()
   {
      var inheritedEntities = new List<EntityMapping>();
      EntityMapping mapping;
      for (mapping = this; mapping != null; mapping = mapping._parent)
         inheritedEntities.Add(mapping);

      //we want the base entity first, so reverse the list
      inheritedEntities.Reverse();
      InheritedEntities = inheritedEntities;

      // Each distinct table of the lineage is kept once, in base-first order. For example, Animal
      // and Dog both in "Animals" with Puppy in "Puppies" gives [Animals, Puppies].
      var inheritedTables = new List<string>();
      foreach (var entityMapping in InheritedEntities)
      {
         if (!inheritedTables.Contains(entityMapping.TableName))
            inheritedTables.Add(entityMapping.TableName);
      }

      InheritedTables = inheritedTables;

      InitializePropertyMappings();

      // The type id filter is needed only when other types can appear in the same rows, either
      // through descendants or through a table shared with the parent.
      if (_derivedTypes.Count > 0 || HasInheritedTables)
      {
         //add this EntityMapping's TypeId
         if (TypeId != null)
            _inheritedEntityTypeIds.Add(Convert.ToInt32(TypeId));
         _inheritedEntityTypeIds.AddRange(GetRootAndAllDerivedTypes()
                                             .Where(x => x.TypeId != null && !x.IsAbstract)
                                             .Select(x => Convert.ToInt32(x.TypeId))
                                             .ToList());
      }

      if (_parent != null || _derivedTypes.Count > 0)
      {
         if (!EntityType.IsAbstract && TypeId == null)
            throw new MappingException(string.Format("Cannot create mapping for Entity Type'{0}' as it is part of an inheritance relationship and does not have a {1}", EntityType, typeof (TypeIdAttribute).Name));
      }

      // Only the root of a hierarchy with subclasses builds the lookup, and
      // CreateTypeIdEntityMappingLookup passes it down to the inner nodes.
      if (_parent == null && _derivedTypes.Count > 0)
         CreateTypeIdEntityMappingLookup();
   }

   /// <summary>
   /// Keys are boxed Int32 values, and matching uses object equality, so the type id read from a
   /// reader has to be an Int32 too. For example, Animal(1) with Dog(2), and Puppy(3) under Dog,
   /// gives {1, 2, 3}, and Dog gets the same dictionary. A repeated id among non-abstract types
   /// throws.
   /// </summary>
   private void CreateTypeIdEntityMappingLookup()
   {
      var entityMappingLookup = new Dictionary<object, EntityMapping>();
      if (!IsAbstract)
         entityMappingLookup.Add(Convert.ToInt32(TypeId), this);
      foreach (var entity in GetRootAndAllDerivedTypes())
      {
         if (!entity.IsAbstract)
         {
            EntityMapping previousMapping;
            if (entityMappingLookup.TryGetValue(Convert.ToInt32(entity.TypeId), out previousMapping))
               throw new MappingException(string.Format("Cannot create mapping for Entity Type '{0}' as it's {1} value '{2}' is the same as '{3}' which is part of the same inheritance hierarchy", entity.EntityType, typeof (TypeIdAttribute).Name, entity.TypeId, previousMapping.EntityType));
            entityMappingLookup.Add(Convert.ToInt32(entity.TypeId), entity);
         }
         if (entity.HasDerivedTypes)
            entity._entityMappingLookup = entityMappingLookup;
      }

      _entityMappingLookup = entityMappingLookup;
   }

   /// <summary>
   /// Initializes a property list containing only the PrimaryKeyMapping and inherited PropertyMappings
   /// </summary>
   private void InitializePropertyMappings()
   {
      // The primary key goes first, then the query-used mappings of each type in the lineage, base
      // first. Without _queryFilters, the mappings of every descendant follow, so one select can
      // fill any concrete subclass.
      var propertyMappings = new List<PropertyMapping>();
      propertyMappings.Add(PrimaryKey);//add PrimaryKey first

      foreach (var entity in InheritedEntities)
      {
         foreach (var propertyMapping in entity._propertyMappings.Values.Where(pm => pm.IsUsedInSQLQueries))
            propertyMappings.Add(propertyMapping);
      }
      if (!_queryFilters)
      {
         foreach (var entity in GetRootAndAllDerivedTypes())
         {
            foreach (var propertyMapping in entity._propertyMappings.Values.Where(pm => pm.IsUsedInSQLQueries))
               propertyMappings.Add(propertyMapping);
         }
      }
      
      _selectMappings = propertyMappings;
   }

   internal void AddDerivedType(EntityMapping derivedTypeMapping)
   {
      _derivedTypes.Add(derivedTypeMapping);
   }

   internal PropertyMapping GetProperty(string propertyName)
   {
      PropertyMapping propertyMapping;
      if (TryGetProperty(propertyName, out propertyMapping))
         return propertyMapping;
      throw new MappingException(string.Format("The property '{0}' is not an ORM Property in type '{1}'. Make sure the property exists", propertyName, EntityType));
   }

   /// <summary>
   /// Walks from this type up through its parents and stops at the first level that has the name,
   /// so a subclass's mapping hides a base mapping of the same name. A stored null ends the search
   /// with false.
   /// </summary>
   internal bool TryGetProperty(string propertyName, out PropertyMapping propertyMapping)
   {
      for (EntityMapping mapping = this; mapping != null; mapping = mapping._parent)
      {
         if (mapping._propertyMappings.TryGetValue(propertyName, out propertyMapping))
            return propertyMapping != null;
      }
      propertyMapping = null;
      return false;
   }

   /// <summary>
   /// The base table goes in FROM. Each later table in the lineage is inner joined on the previous
   /// entity's key column equal to its own. A table already joined is skipped, so levels that share
   /// one table add no join.
   /// </summary>
   internal void AddInheritanceJoins(SelectQuery query)
   {
      var inheritedEntities = InheritedEntities;
      query.Tables.Add(inheritedEntities[0].TableName);
      var addedTables = new HashSet<string>();
      addedTables.Add(inheritedEntities[0].TableName);
      EntityMapping inheritanceParent = null;
      foreach (var inheritedEntity in inheritedEntities)
      {
         if (inheritanceParent != null && !addedTables.Contains(inheritedEntity.TableName))
         {
            query.Joins.Add(new JoinParameters(JoinType.Inner, inheritedEntity.TableName, Filter.PropertyEquals(inheritanceParent.PrimaryKey.Column, inheritedEntity.PrimaryKey.Column)));
            addedTables.Add(inheritedEntity.TableName);
         }
         inheritanceParent = inheritedEntity;
      }

      // The rows of a shared table also hold other types, so only the ids collected in
      // _inheritedEntityTypeIds are kept.
      if (HasInheritedTables)
      {
         query.FilterExpression = Filter.AndIfNotEmpty(query.FilterExpression, Filter.AnyOf(TypeIdMapping.Column, _inheritedEntityTypeIds)); 
      }
   }

   /// <summary>
   /// Yields every descendant depth first, each child before its own subtree. This mapping itself
   /// is never yielded.
   /// </summary>
   IEnumerable<EntityMapping> GetRootAndAllDerivedTypes()
   {
      foreach (var derivedType in _derivedTypes)
      {
         yield return derivedType;
         foreach (var subType in derivedType.GetRootAndAllDerivedTypes())
            yield return subType;
      }
   }

   /// <summary>
   /// Left outer joins each descendant table that is not joined yet, on the key of the level just
   /// above it. Rows of other subclasses then still come back, with nulls in those columns.
   /// </summary>
   void AddDerivedTypeJoins(HashSet<string> addedTables, SelectQuery query)
   {
      foreach (var derivedType in _derivedTypes)
      {
         if (!addedTables.Contains(derivedType.TableName))
         {
            query.Joins.Add(new JoinParameters(JoinType.LeftOuter, derivedType.TableName, Filter.PropertyEquals(PrimaryKey.Column, derivedType.PrimaryKey.Column)));
            addedTables.Add(derivedType.TableName);
         }

         derivedType.AddDerivedTypeJoins(addedTables, query);
      }
   }

   /// <summary>
   /// Without subclasses this mapping is the answer. Otherwise the "_TypeID" column of the row
   /// picks the concrete mapping, and an id missing from the lookup throws.
   /// </summary>
   EntityMapping GetMappingByTypeId(IDataReader reader)
   {
      EntityMapping mapping = this;
      if (_derivedTypes.Count > 0)
      {
         object typeId = reader.GetValue(reader.GetOrdinal("_TypeID"));
         if (!_entityMappingLookup.TryGetValue(typeId, out mapping))
            throw new MappingException(string.Format("Unable to construct concrete subclass of entity type '{0}' because the TypeId '{1}' is not mapped", EntityType, typeId));
      }
      return mapping;
   }
   
   /// <summary>
   /// Create the SelectQuery for this EntityMapping
   /// </summary>
   internal SelectQuery CreateSelectQuery()
   {
      // Lineage tables come first, then descendant tables unless _queryFilters is set. The type id
      // column is selected only when subclasses exist, because GetMappingByTypeId reads it only
      // then.
      var query = new SelectQuery();
      AddInheritanceJoins(query);

      if (!_queryFilters)
      {
         AddDerivedTypeJoins(new HashSet<string>(query.Tables), query);
      }
      query.AddColumn(PrimaryKey.Column, PrimaryKey.Column.Alias);
      if (_derivedTypes.Count > 0)
         TypeIdMapping.ApplySelect(query);

      foreach(PropertyMapping mapping in _selectMappings)
         mapping.ApplySelect(query);

      return query;
   }

   /// <summary>
   /// Create the stub SelectQuery for this EntityMapping
   /// </summary>
   internal SelectQuery CreateStubQuery()
   {
      // Selects the key, the type id when subclasses exist, and the stub columns of this type, its
      // lineage and its descendants. Union removes duplicates, because this type also appears in
      // InheritedEntities.
      SelectQuery query = new SelectQuery();
      AddInheritanceJoins(query);
      
      query.AddColumn(PrimaryKey.Column, PrimaryKey.Column.Alias);
      if (_derivedTypes.Count > 0)
         TypeIdMapping.ApplySelect(query);

      foreach (var propertyMapping in _tableJoinedMappings
                                     .Union(InheritedEntities.SelectMany(p => p._tableJoinedMappings))
                                     .Union(GetRootAndAllDerivedTypes().SelectMany(p => p._tableJoinedMappings)))
      {
         query.AddColumn(propertyMapping.Column);
      }
																  
      // A descendant table is joined only when that descendant has stub columns and the table is
      // not already part of the lineage joins.
      var joinedTables = new HashSet<string>(InheritedTables);
      foreach (var derivedType in GetRootAndAllDerivedTypes().Where(p => p._tableJoinedMappings.Count > 0))
         if (joinedTables.Add(derivedType.TableName))
            query.Joins.Add(new JoinParameters(JoinType.LeftOuter, derivedType.TableName, Filter.PropertyEquals(PrimaryKey.Column, derivedType.PrimaryKey.Column)));

      return query;
   }
   
   internal object CreateInstance()
   {
      return _ormTypeInfo.CreateInstance();
   }

   /// <summary>
   /// The row's type id picks which concrete class is created. A passed instance is filled as it
   /// is, without a new identity. A fresh one gets its loaded flags reset and its identity set from
   /// the key alias.
   /// </summary>
   internal IEntity LoadEntity(IDataReader reader, object instance = null)
   {
      EntityMapping targetMapping = GetMappingByTypeId(reader);

      IEntity entity = instance as IEntity;
      if (entity == null)
      {
         entity = (IEntity)targetMapping.CreateInstance();
         entity.GetChanges2().ResetLoadedFlags();
         using (new SetEntityLoading(entity))
         {
            entity.SetIdentity(reader.GetValue(reader.GetOrdinal(PrimaryKey.Column.Alias)));
         }
      }

      using (new SetEntityLoading(entity))
      {
         foreach (PropertyMapping dataMapping in _selectMappings)
         {
            PropertyMapping targetPropertyMapping;
            // A column is read only when the concrete mapping resolves the name to this exact
            // mapping. For example, if a Dog row comes through an Animal select, the columns of a
            // sibling Cat are skipped, because a lookup from Dog walks only Dog and Animal.
            if (targetMapping.TryGetProperty(dataMapping.PropertyName, out targetPropertyMapping) && targetPropertyMapping.Equals(dataMapping))
               dataMapping.ReadEntityValue(entity, reader);
         }
      }
      
      // With _queryFilters the descendant columns were never selected, so the entity is only
      // marked as a stub.
      if(_queryFilters)
         entity.GetChanges2().State = EntityTracker.EntityState.Stub;
      else 
         entity.GetChanges2().State = EntityTracker.EntityState.Loaded;

      return entity;
   }

   /// <summary>
   /// Generically loads data from the DataReader based on aliases and types knowledge that is known 
   /// by the EntityMapping
   /// </summary>
   internal EntityStub LoadStub(IDataReader reader)
   {
      // The stub gets the concrete type and key, then takes the stub columns of each level from
      // that type up to the root. A DBNull becomes the default value of the property type.
      EntityMapping targetMapping = GetMappingByTypeId(reader);
      EntityStub entityImage;

      try
      {
         entityImage = new EntityStub(targetMapping.EntityType, reader.GetValue(reader.GetOrdinal(PrimaryKey.Column.Alias)));
      }
      catch (IndexOutOfRangeException ex)
      {
         Log.WriteException(LogLevel.Error, ex, "Primary Key alias: " + PrimaryKey.Column.Alias + "\n " + PrimaryKey.Column.ColumnName);
         Log.Write(LogLevel.Debug, "Primary Key Table Name: {0}.", PrimaryKey.Column.TableName);
         throw;
      }
      for (EntityMapping mapping = targetMapping; mapping != null; mapping = mapping._parent)
      {
         foreach (PropertyMapping dataMapping in mapping._tableJoinedMappings)
         {
            try
            {
               int ordinal = reader.GetOrdinal(dataMapping.Column.Alias);
               object value = !reader.IsDBNull(ordinal) ? reader.GetValue(ordinal) : MiscHelpers.GetDefaultValue(dataMapping.PropertyType);
               entityImage.SetStubValue(dataMapping.PropertyName, value);
            }
            catch (IndexOutOfRangeException ex)
            {
               Log.WriteException(LogLevel.Error, ex, "Property alias: " + dataMapping.Column.Alias + "\n " + dataMapping.Column.ColumnName);
               Log.Write(LogLevel.Debug, "Property class: {2}, Table Name: {0}. DB Number of columns: {1}. ", dataMapping.Column.TableName, reader.FieldCount, dataMapping.GetType().Name);
               throw;
            }
         }
      }

      return entityImage;
   }

   internal UpdateStatement CreateUpdateStatement(UpdateType updateType, EntityChange entityChange)
   {
      if (IsAbstract)
         throw new MappingException(string.Format("Unable to persist changes to entity type '{0}' because it is abstract", EntityType));
      object identity = entityChange.Identity;
      //InsertOrUpdate for a PK-assigned entity should
      //be converted to Update if the PK has been set to a CLR value
      if (updateType == UpdateType.InsertOrUpdate && PrimaryKey.IsAutoGenerated && !(identity is SurrogateIdentity))
         updateType = UpdateType.Update;
      UpdateStatement statement = CreateStatement(updateType, identity);
      foreach (PropertyValue propertyValue in entityChange.Changes)
      {
         PropertyMapping propertyMapping;
         if (TryGetProperty(propertyValue.PropertyName, out propertyMapping))
         {
            if (updateType != UpdateType.Update || propertyMapping != PrimaryKey || !PrimaryKey.IsAutoGenerated)
               propertyMapping.ApplyValueToUpdate(statement, propertyValue.Value);
         }
      }

      // Unique handlers from this type and all its ancestors each see the whole change set.
      var uniqueMappings = new List<PropertyMapping>();
      for (var mapping = this; mapping != null; mapping = mapping._parent)
         uniqueMappings.AddRange(mapping._uniqueMappings);

      foreach (PropertyMapping propertyMapping in uniqueMappings)
         propertyMapping.ApplyChangeToUpdate(statement, entityChange);

      if (!IsRoot)
      {
         if (updateType == UpdateType.InsertNew ||
             UpdateType.Update == updateType ||
             UpdateType.InsertOrUpdate == updateType)
         {
            /*
             * Whatever happens, we do NOT want to update the TypeID, and since the Entity might be INSERTed 
             * into the base Entity table first, we need to override that.
             */
            TypeIdMapping.ApplyValueToUpdate(statement, null);

         }
      }

      return statement;
   }

   /// <summary>
   /// Tables come base first, so inserts fill parent rows before child rows. For a Delete the order
   /// is reversed so child rows go first.
   /// </summary>
   internal UpdateStatement CreateStatement(UpdateType updateType, object identity)
   {
      var inheritedTables = new List<string>(InheritedTables);
      if (updateType == UpdateType.Delete)
         inheritedTables.Reverse();

      var coreStatement = new UpdateStatement(updateType, inheritedTables, InheritedEntities[0].PrimaryKey.Column);
      coreStatement.SurrogateIdentity = identity as SurrogateIdentity;
      // For inserts, a new instance gives default values for every non-rowversion data column in
      // the lineage. For InsertOrUpdate, the instance also gets the identity set.
      if (updateType == UpdateType.InsertNew ||
          UpdateType.InsertOrUpdate == updateType)
      {
         IEntity updateEntity = (IEntity) CreateInstance();
         if (UpdateType.InsertOrUpdate == updateType)
            updateEntity.SetIdentity(identity);
         foreach (var mapping in InheritedEntities)
         {
            foreach (var propertyMapping in mapping.TableDataProperties)
            {
               if (!propertyMapping.ColumnType.IsRowVersion)
                   propertyMapping.ApplyEntityUpdate(coreStatement, updateEntity);
            }
         }
      }
      if (updateType == UpdateType.InsertNew ||
          UpdateType.InsertOrUpdate == updateType)
      {
         // Each table in the lineage gets the identity in its own key column, which keeps the rows
         // of every level linked.
         foreach (EntityMapping mapping in InheritedEntities)
            coreStatement.AddColumnValue(mapping.PrimaryKey.Column, identity, true);
      }

      // Key conditions are added only when an identity exists, one for each key column.
      if (identity != null)
      {
         foreach (var column in PrimaryKey.Columns)
            coreStatement.AddIdentityValue(column, identity);
      }
      return coreStatement;
   }

   /// <summary>
   /// Interceptors are tried in registration order, each only when the expression allows it. The
   /// first non-null result is returned. A returned PropertyExpression is marked complete for that
   /// interceptor, and a warning is logged when the interceptor returned the same instance it was
   /// given.
   /// </summary>
   internal FilterExpression TransformFilter(CriteriaTransformer.CriteriaTransformerContext context, PropertyExpression expression)
   {
      FilterExpression returnExpression = null;
      foreach (InterceptCriteriaAttribute interceptCriteriaAttribute in _interceptors)
      {
         if (expression.InterceptPermitted(interceptCriteriaAttribute.Interceptor))
         {
            returnExpression = interceptCriteriaAttribute.Interceptor.TransformFilterExpression(context, expression);
               
            var transformedExpression = returnExpression as PropertyExpression;
            if (transformedExpression != null)
            {
               transformedExpression.InterceptionComplete(interceptCriteriaAttribute.Interceptor);
               if (expression == transformedExpression)
                  Log.Write(LogLevel.Warning, "Interceptor '{0}' didn't copy the object it modified when intercepting {1}", interceptCriteriaAttribute.Interceptor.ToString(), expression.ToString());
            }
         }
         if (returnExpression != null)
            return returnExpression;
      }
      return returnExpression;
   }

   /// <summary>
   /// Unlike TransformFilter, the interceptor is called here without asking the expression for
   /// permission. The first non-null result wins.
   /// </summary>
   internal SortElement TransformSort(CriteriaTransformer.CriteriaTransformerContext context, SortElement expression)
   {
      SortElement returnExpression = null;
      foreach (InterceptCriteriaAttribute interceptCriteriaAttribute in _interceptors)
      {
         returnExpression = interceptCriteriaAttribute.Interceptor.TransformSortExpression(context, expression);
         if (returnExpression != null)
            return returnExpression;
      }
      return returnExpression;
   }

   public override string ToString()
   {
      if (null == EntityType)
         return base.ToString();
      return string.Format("EntityMapping: {0}", EntityType.Name);
   }
   #region Helper Cruft

   /// <summary>
   /// A projected column attribute comes first. A column attribute gives a basic mapping when
   /// CreatedByReferenceAttribute is present and a collection mapping otherwise. Each association
   /// kind has its own factory method. Any other attribute combination throws.
   /// </summary>
   internal PropertyMapping CreatePropertyMapping(EntityMapping entityMapping, ORMPropertyInfo propertyInfo)
   {
      var factory = _mappingManager.DriverConfig.Helper.GetEntityMapper();

      IXLAVO.ORM.Mapping.PropertyMappingAttribute[] propertyMappingAttributes = (IXLAVO.ORM.Mapping.PropertyMappingAttribute[])Attribute.GetCustomAttributes(propertyInfo.PropertyInfo, typeof(IXLAVO.ORM.Mapping.PropertyMappingAttribute), true);

      MappingValidator.ValidatePropertyMappingAttributes(propertyInfo.PropertyInfo, propertyMappingAttributes);
      ColumnAttribute columnAttribute = null;
      AssociationAttribute associationAttribute = null;
      ProjectedColumnAttribute projectedColumnAttribute = null;
      
      foreach (var attribute in propertyMappingAttributes)
      {
         if (attribute is ColumnAttribute)
            columnAttribute = (ColumnAttribute) attribute;
         else if (attribute is AssociationAttribute)
            associationAttribute = (AssociationAttribute) attribute;
         else if (attribute is ProjectedColumnAttribute)
            projectedColumnAttribute = (ProjectedColumnAttribute) attribute;
      }

      if (projectedColumnAttribute != null)
         return factory.CreateProjectedColumnMapping(entityMapping, propertyInfo);

      if (columnAttribute != null)
      {
         if (AttributeHelper.HasCustomAttribute<CreatedByReferenceAttribute>(propertyInfo.PropertyInfo, true))
            return factory.CreateBasicMapping(entityMapping, propertyInfo);
         return factory.CreateCollectionMapping(entityMapping, propertyInfo);
      }

      if (associationAttribute != null)
      {
         switch (associationAttribute.RelationType)
         {
            case RelationType.OneToOne:
               return factory.CreateOneToOneMapping(entityMapping, propertyInfo);

            case RelationType.ManyToOne:
               return factory.CreateLazyMapping(entityMapping, propertyInfo);

            case RelationType.OneToMany:
               return factory.CreateCompositionMapping(entityMapping, propertyInfo);

            case RelationType.ManyToMany:
               return factory.CreateVersionedMapping(entityMapping, propertyInfo);
         }
      }

      throw new MappingException(string.Format("The property '{0}' of type '{1}' cannot be mapped because an unexpected mapping attribute was encountered", propertyInfo.PropertyInfo.Name, entityMapping.EntityType));
   }
   #endregion
}
