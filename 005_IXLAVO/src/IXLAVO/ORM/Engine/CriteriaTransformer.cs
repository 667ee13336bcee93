/*
 * Rewrites filter and sort expressions written against entity property names into database-level
 * expressions that use column names, table aliases and generated joins. The class walks
 * expressions as a visitor and resolves each name through the context on top of a stack: casts and
 * subqueries push a new context, and popping one hands its joins to the parent. Dotted property
 * paths and down-casts add left outer joins to the current context, and callers collect them
 * through ConsumeJoins or Joins. Collection operators become AnyOf/NoneOf tests against generated
 * select queries. Property lookups are cached in a static dictionary shared by all instances,
 * while alias caches belong to one instance.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using App.Persistence;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;

namespace IXLAVO.ORM.Engine
{
    #region CriteriaTransformer

    /// <summary>
    /// One instance carries the alias counter, alias caches and context stack across every
    /// expression it visits, so aliases stay unique within the expressions one instance visits.
    /// </summary>
    public class CriteriaTransformer : IExpressionVisitor, ISortElementVisitor
    {
        public CriteriaTransformer(MappingManager mappingManager, EntityMapping entityMapping)
        {
            _mappingManager = mappingManager;

            // The root context has a null alias, so root-table columns come out as the mapping's
            // own column names rather than alias-qualified ones.
            PushContext(entityMapping, null);
        }

        #region Members

        /// <summary>
        /// Shared by every instance and keyed by (type, property name); misses are stored too, so a
        /// failed lookup is not repeated.
        /// </summary>
        static readonly ConcurrentDictionary<(Type, string), (EntityMapping Entity, PropertyMapping Prop)> _propCache = new ConcurrentDictionary<(Type, string), (EntityMapping, PropertyMapping)>();

        private readonly MappingManager _mappingManager;
        /// <summary>
        /// Source of the "_T1", "_T2", … join aliases; both dotted paths and casts draw from it, so
        /// their aliases never collide within one instance.
        /// </summary>
        private int _aliasCounter;
        /// <summary>
        /// Keyed by entity full name plus "|" plus the dotted path; holds the leaf property and the
        /// alias of the last joined table.
        /// </summary>
        private readonly Dictionary<string, Tuple<PropertyMapping, string>> _propertyIndirectionCache = new Dictionary<string, Tuple<PropertyMapping, string>>();
        private readonly Dictionary<Type, string> _typeCastingCache = new Dictionary<Type, string>();
        private readonly Stack<CriteriaTransformerContext> _contextStack = new Stack<CriteriaTransformerContext>();

        public class CriteriaTransformerContext
        {
            public CriteriaTransformerContext(EntityMapping mapping, string alias)
            {
                EntityMapping = mapping;
                Alias = alias;
                Joins = new List<JoinParameters>();
            }

            internal EntityMapping EntityMapping { get; private set; }
            public string Alias { get; private set; }
            public List<JoinParameters> Joins { get; set; }

            public string TableName => Alias ?? EntityMapping.TableName;

            /// <summary>
            /// A leading "^" marks a raw column name, which passes through without its marker and
            /// without any mapping lookup.
            /// </summary>
            public string GetColumnName(string propertyName)
            {
                if (propertyName.StartsWith("^"))
                    return propertyName.Substring(1);

                return GetColumnName(EntityMapping.GetProperty(propertyName));
            }

            /// <summary>
            /// Without an alias this relies on Column converting to string; with alias "_T3" and
            /// column "Name" the result is "_T3.Name".
            /// </summary>
            public string GetColumnName(PropertyMapping property)
            {
                if (Alias == null)
                    return property.Column;

                return string.Format("{0}.{1}", Alias, property.Column.ColumnName);
            }

            public Column GetAliasedColumn(PropertyMapping property)
            {
                if (Alias == null)
                    return property.Column;
                
                return new Column(Alias, property.Column.ColumnName);
            }

            private int _aliasGenerator;
            private readonly ConcurrentDictionary<string, string> _joinCache = new ConcurrentDictionary<string, string>();

            /// <summary>
            /// The first call for a property name creates "prefix_N" and returns false because no
            /// join exists yet. Later calls return the cached alias and report true only when a
            /// join with that alias is already in Joins.
            /// </summary>
            public bool GetJoinAlias(string aliasPrefix, string propertyName, out string aliasName)
            {
                aliasName = "";
                if (!_joinCache.TryGetValue(propertyName, out aliasName))
                {
                    aliasName = $"{aliasPrefix}_{Interlocked.Increment(ref _aliasGenerator)}";
                    _joinCache[propertyName] = aliasName;
                    return false;
                }
                
                foreach (var join in Joins)
                {
                    if (join.Alias.Equals(aliasName))
                        return true;
                }
                return false;
            }

            public string QualifiedPrimaryKey
            {
                // Combines the table name or alias with the primary key's property name, not its
                // column name.
                get { return TableName + "." + EntityMapping.PrimaryKey.PropertyName; }
            }

            public Type PrimaryKeyType
            {
                get { return EntityMapping.PrimaryKey.PropertyType; }
            }
        }

        #endregion

        #region IExpressionVisitor

        object IExpressionVisitor.VisitPropertyExpression(PropertyExpression expr)
        {
            // With no arguments, AnyOf over an empty set becomes a constant false, and any other
            // non-unary operator yields null, which the aggregate visitor then drops.
            if (expr.Args.Count == 0)
            {
                if (expr.OperatorType == OperatorType.AnyOf)
                    return Filter.False();
                if (!PropertyExpression.IsUnaryOperator(expr.OperatorType))
                    return null;
            }

            // The mapping may replace the expression with its own filter, which is visited in turn
            // so its names are translated as well.
            FilterExpression lateBoundPropertyExpr = CurrentContext.EntityMapping.TransformFilter(CurrentContext, expr);
            if (lateBoundPropertyExpr != null)
                return lateBoundPropertyExpr.Accept(this);

            if (IsJoinPropertyName(expr.PropertyName, out var propertyName))
                return new PropertyExpression(propertyName, expr.OperatorType, ConvertArgs(expr.Args));

            // Throws MappingException when the name maps to no property on the type or, for
            // abstract types, on any derived type.
            var (_, prop) = GetPropertyMapping(CurrentContext.EntityMapping.EntityType, expr.PropertyName);

            switch (expr.OperatorType)
            {
                case OperatorType.CollectionContains:
                case OperatorType.CollectionDoesNotContain:
                    return BuildCollectionQuery((AssociationPropertyMapping)prop, expr);
                case OperatorType.All:
                    // Every item matches when no item matches the negated sub-filter.
                    return BuildCollectionQuery((AssociationPropertyMapping)prop,
                        new PropertyExpression(expr.PropertyName, OperatorType.CollectionDoesNotContain,
                            new AggregateExpression(GroupOperator.NotAnd, (FilterExpression)expr.Args[0])));
            }

            // Arguments go through ConvertArgs, so a subquery argument becomes a select query and
            // enum values become their numeric values.
            return new PropertyExpression(CurrentContext.GetColumnName(prop), expr.OperatorType, ConvertArgs(expr.Args));
        }

        object IExpressionVisitor.VisitPropertyComparisonExpression(PropertyComparisonExpression expr)
        {
            // A dotted or "^" name is resolved through joins; otherwise the null falls through to
            // a plain column lookup below.
            if (!IsJoinPropertyName(expr.LHSPropertyName, out var lhsPropertyName))
                lhsPropertyName = null;

            if (!IsJoinPropertyName(expr.RHSPropertyName, out var rhsPropertyName))
                rhsPropertyName = null;

            // note that an "Indirection" expression will return null if no indirection is performed
            return new PropertyComparisonExpression(expr.OperatorType, 
                lhsPropertyName ?? CurrentContext.GetColumnName(expr.LHSPropertyName),
                rhsPropertyName ?? CurrentContext.GetColumnName(expr.RHSPropertyName));
        }

        object IExpressionVisitor.VisitCastExpression(CastExpression expr)
        {
            // Down-cast joins are added to the outer context before the new context is pushed; the
            // returned alias, or null when no join was needed, qualifies columns inside the cast.
            var typeName = CreateCastQuery(expr.Type);
            var entityMapping = _mappingManager.GetEntityMapping(expr.Type);
            PushContext(entityMapping, typeName);

            var result = expr.SubExpression.Accept(this);

            // Popping moves any joins created inside the cast into the outer context.
            PopContext();
            return result;
        }

        /// <summary>
        /// OfTypeExpressions are used to build the expression for an inheritance hierarchy
        /// which uses the Table-per-concrete-class mapping strategy. Each table will have
        /// a column which indicates which concrete type each row in the table actually belongs to.
        /// In order for ORM to be able to query this table properly, we must establish a filter for the
        /// type column.
        /// </summary>
        public object VisitOfTypeExpression(OfTypeExpression ofTypeExpression)
        {
            // Returning null lets an enclosing aggregate drop this term when the entity has no
            // subtypes.
            if (!CurrentContext.EntityMapping.HasDerivedTypes) return null;
            var typeIdSet = new HashSet<int>();

            foreach (var typeName in ofTypeExpression.TypeNames)
            {
                // Type ids are collected as ints in a set, so repeated type names add one value.
                typeIdSet.Add(Convert.ToInt32(_mappingManager.GetEntityMapping(typeName).TypeId));
            }
            
            return new PropertyExpression(CurrentContext.EntityMapping.TypeIdMapping.Column, OperatorType.AnyOf, typeIdSet);
        }
        
        public object VisitRawSQLExpression(RawSQLExpression expr)
        {
            return expr;
        }

        object IExpressionVisitor.VisitNotExpression(NotExpression expr)
        {
            return new NotExpression((FilterExpression)expr.Expression.Accept(this));
        }

        object IExpressionVisitor.VisitAggregateExpression(AggregateExpression expr)
        {
            // Sub-expressions are translated in order and any that yield null are removed.
            var subExpressions =
                expr.SubExpressions.Select(
                    new Func<FilterExpression, FilterExpression>(VisitSubExpression))
                    .Where(x => x != null).ToList();

            if (subExpressions.Count == 0)
                return null;

            // A single remaining operand is unwrapped; a negated group of one operand equals its
            // negation, so NotAnd(a, b) whose b vanished becomes Not(a').
            if (subExpressions.Count == 1)
            {
                if (expr.OperatorType == GroupOperator.NotAnd || expr.OperatorType == GroupOperator.NotOr)
                    return Filter.Not(subExpressions[0]);
                return subExpressions[0];
            }
            
            return new AggregateExpression(expr.OperatorType, subExpressions);
        }

        object IExpressionVisitor.VisitDatePartPropertyExpression(DatePartPropertyExpression expr)
        {
            // The current time is UTC or local depending on the property, and it is read once per
            // visit.
            var now = DynamicTimePropertyExpression.IsUTCProperty(expr.PropertyName) ? DateTime.UtcNow : DateTime.Now;
            // Today is rewritten as an Equals on the Date part against now; because expr is
            // replaced, the rebuilt expression below carries the Date part type.
            if (expr.OperatorType == OperatorType.Today)
                expr = new DatePartPropertyExpression(DatePartType.Date, expr.PropertyName, OperatorType.Equals, now);

            var result = ((IExpressionVisitor)this).VisitPropertyExpression(expr);

            // Only a plain PropertyExpression result is rewrapped; collection queries or other
            // results pass through unchanged.
            if (result is PropertyExpression property)
                return new DatePartPropertyExpression(expr.PartType, property.PropertyName, property.OperatorType, property.Args);

            return result;
        }
        
        object IExpressionVisitor.VisitDynamicTimePropertyExpression(DynamicTimePropertyExpression expr)
        {
            var result = ((IExpressionVisitor)this).VisitPropertyExpression(expr);

            if (result is PropertyExpression property)
                return new DynamicTimePropertyExpression(expr.Period, expr.PartType, property.PropertyName, property.OperatorType, property.Args);
            
            // Null and non-property results both pass through unchanged, so an enclosing aggregate
            // can drop a null.
            if (result == null)
                return null;
            return result;
        }

        #endregion

        #region ISortElementVisitor

        public SortExpression ConvertSortExpression(SortExpression domainSortExpression)
        {
            // A null sort yields an empty SortExpression rather than null, so callers can always
            // assign the result.
            if (domainSortExpression == null)
                return new SortExpression();

            SortExpression databaseSortExpression = new SortExpression();

            foreach (SortElement domainSortElement in domainSortExpression.SortCriteria)
            {
                // Each element keeps its position; a mapping-supplied replacement is visited in
                // its place.
                var lateBoundSortExpression = CurrentContext.EntityMapping.TransformSort(CurrentContext, domainSortElement);
                if (lateBoundSortExpression != null)
                    databaseSortExpression.SortCriteria.Add((SortElement)lateBoundSortExpression.Accept(this));
                else 
                    databaseSortExpression.SortCriteria.Add((SortElement)domainSortElement.Accept(this));
            }
            return databaseSortExpression;
        }

        object ISortElementVisitor.VisitPropertySort(PropertySort expr)
        {
            // Dotted and "^" names are kept as alias-qualified strings, while plain names become
            // Column objects carrying the context alias.
            if (IsJoinPropertyName(expr.PropertyName, out var propertyName))
            {
                return new PropertySort(propertyName, expr.SortOrder);
            }

            var (_, prop) = GetPropertyMapping(CurrentContext.EntityMapping.EntityType, expr.PropertyName);
            var propertyColumn = CurrentContext.GetAliasedColumn(prop);

            return new PropertySort(propertyColumn, expr.SortOrder);
        }

        object ISortElementVisitor.VisitCastPropertySort(CastPropertySort expr)
        {
            // Same push/visit/pop sequence as a cast filter; the element is then handled as an
            // ordinary property sort inside the cast context.
            var typeName = CreateCastQuery(expr.Type);
            var entityMapping = _mappingManager.GetEntityMapping(expr.Type);
            PushContext(entityMapping, typeName);

            var result = ((ISortElementVisitor)this).VisitPropertySort(expr);

            PopContext();
            return result;
        }

        object ISortElementVisitor.VisitCoalescedPropertySort(CoalescedPropertySort expr)
        {
            var result = new CoalescedPropertySort();
            // Each coalesced property is translated in order, keeping the fallback order of the
            // original.
            foreach (var prop in expr.CoalescedProperties)
            {
                result.CoalescedProperties.Add((PropertySort)prop.Accept(this));
            }
            return result;
        }
        #endregion

        #region Helpers

        // The incoming JoinCriteria[] should be stored to the current EntityMapping.Context in order to transform
        // user-created join criteria PropertyExpressions (such as "SaleLineItem.Product.Name") into the format that
        // ORM understands to map back to the aliased join name.
        // JoinCriteria should most likely be all loaded on the first pass, and transformed into JoinParameters and stored
        // in the Context prior to transforming any filter's property names into their database equivalents.
        internal void HandleJoinCriteria(List<JoinCriteria> joinCriteria)
        {
            foreach (var criteria in joinCriteria)
            {
                
                // The cast throws unless the named property is an association mapping.
                AssociationPropertyMapping property = (AssociationPropertyMapping) CurrentContext.EntityMapping.GetProperty(criteria.PropertyName);

                switch (property.RelationType)
                {
                    case RelationType.OneToMany:
                        var oneToMany = (OneToManyMapping)property;
                        // The join is ON the current entity's primary key equal to the foreign
                        // column under the criteria's alias, combined with the caller's own ON
                        // criteria.
                        CurrentContext.Joins.Add(new JoinParameters(JoinType.LeftOuter,
                            oneToMany.TargetEntityMapping.TableName,
                            Filter.And(
                                Filter.PropertyEquals(CurrentContext.EntityMapping.PrimaryKey.Column, new Column(criteria.Alias, oneToMany.ForeignColumn.ColumnName)),
                                criteria.OnCriteria),
                            criteria.Alias));
                        break;
                    case RelationType.ManyToMany:
                        // Relation types other than OneToMany and ManyToMany add no join.
                        throw new NotImplementedException("Join on ManyToMany");
                }
            }
        }
        
        /// <summary>
        /// Establishes a context for building a subquery
        /// </summary>
        private void PushContext(EntityMapping entityMapping, string alias)
        {
            _contextStack.Push(new CriteriaTransformerContext(entityMapping, alias));
        }

        /// <summary>
        /// Populates query JoinParameters and returns to previous Context once a subquery is built
        /// </summary>
        private void PopContext()
        {
            // Joins are merged into the parent only when a parent context remains on the stack.
            var currentContext = _contextStack.Pop();
            if (currentContext.Joins.Any() && _contextStack.Any())
            {
                CurrentContext.Joins.AddRange(currentContext.Joins);
            }
        }

        /// <summary>
        /// Copies and then clears the current joins. Clearing also invalidates the alias caches,
        /// because both caches reuse an alias only while its join is still in Joins, so later paths
        /// and casts build fresh joins with new aliases.
        /// </summary>
        public List<JoinParameters> ConsumeJoins()
        {
            var result = CurrentContext.Joins.ToList();
            CurrentContext.Joins.RemoveAll(x => true);
            return result;
        }

        public List<JoinParameters> Joins
        {
            // The live list of the current context; changes through it affect that context
            // directly.
            get { return CurrentContext.Joins; }
        }

        private CriteriaTransformerContext CurrentContext
        {
            // Stack.Peek throws InvalidOperationException when the stack is empty.
            get { return _contextStack.Peek(); }
        }

        private FilterExpression VisitSubExpression(FilterExpression expr)
        {
            return (FilterExpression)expr.Accept(this);
        }

        private IList ConvertArgs(IList args)
        {
            // A single SubqueryParameters argument is replaced by a collection holding one
            // translated select query.
            if (args.Count == 1
                && args[0] is SubqueryParameters subquery)
            {
                return BuildSubqueryFilter(subquery);
            }

            // Enum values are replaced in the caller's list by their underlying numeric values,
            // e.g. an int-backed enum member with value 2 becomes the boxed int 2.
            for (int i = 0; i < args.Count; i++)
            {
                var type = args[i].GetType();
                if (type.IsEnum)
                    args[i] = Convert.ChangeType(args[i], type.GetEnumUnderlyingType());
            }

            return args;
        }

        private IList BuildSubqueryFilter(SubqueryParameters parameters)
        {
            var entityMapping = _mappingManager.GetEntityMapping(parameters.EntityType);
            // The subquery gets its own root context with a null alias, so its column names are
            // unqualified and its joins stay separate from the outer query.
            PushContext(entityMapping, null);

            var selectQuery = new SelectQuery();
            selectQuery.MaxResults = parameters.MaxRecords;
            selectQuery.TableHint = parameters.TableHint;
            entityMapping.AddInheritanceJoins(selectQuery);

            foreach (var colExpr in parameters.ProjectionColumns)
                selectQuery.AddColumn(CurrentContext.GetColumnName(colExpr));

            // The filter and sort are translated inside the subquery context, so any dotted paths
            // they contain add joins there.
            if (parameters.Filter != null)
                selectQuery.FilterExpression = (FilterExpression)parameters.Filter.Accept(this);

            if (parameters.SortExpression != null)
                selectQuery.SortExpression = ConvertSortExpression(parameters.SortExpression);

            // Joins are taken out before popping, so PopContext finds none and the outer query
            // receives none of the subquery's joins.
            selectQuery.Joins.AddRange(ConsumeJoins());

            PopContext();
            return new ParameterCollection(new[] { selectQuery });
        }

        private object BuildCollectionQuery(AssociationPropertyMapping prop, PropertyExpression expr)
        {
            Column localColumn = null;
            Column foreignColumn = null;

            // For OneToMany the selected column is the target's foreign column and the filter runs
            // on the target's key; for ManyToMany both come from the mapping's own column pair.
            switch (prop.RelationType)
            {
                case RelationType.OneToMany:
                    var oneToMany = (OneToManyMapping)prop;
                    localColumn = oneToMany.ForeignColumn;
                    foreignColumn = oneToMany.TargetEntityMapping.PrimaryKey.Column;
                    break;

                case RelationType.ManyToMany:
                    var manyToMany = (ManyToManyMapping)prop;
                    localColumn = manyToMany.LocalColumn;
                    foreignColumn = manyToMany.ForeignColumn;
                    break;
            }

            // Contains becomes AnyOf and DoesNotContain becomes NoneOf on the owner's primary key.
            var operatorType = expr.OperatorType == OperatorType.CollectionContains ? OperatorType.AnyOf : OperatorType.NoneOf;
            var query = new SelectQuery();
            query.Tables.Add(foreignColumn.TableName);
            query.AddColumn(localColumn, localColumn.Alias);

            // An aggregate argument is a filter on the target entity, so it becomes a nested
            // subquery of matching target keys instead of a literal value list.
            if (expr.Args[0] is AggregateExpression filterExpression)
            {
                var subquery = Filter.Subquery(prop.TargetType, prop.TargetEntityMapping.PrimaryKey.Column.ColumnName)
                    .Where(filterExpression);
                query.FilterExpression = new PropertyExpression(foreignColumn, OperatorType.AnyOf, BuildSubqueryFilter((SubqueryParameters)subquery));
            }
            else
            {
                query.FilterExpression = new PropertyExpression(foreignColumn, OperatorType.AnyOf, ConvertArgs(expr.Args));

            }
            // Rows with a null local column are excluded from the selected values. For a
            // one-to-many with foreign column F, target key K and values [5, 7], the result is:
            // primary key AnyOf (select F from K's table where K AnyOf [5, 7] and F is not null).
            query.FilterExpression = Filter.And(query.FilterExpression, Filter.IsNotNull(localColumn));

            return new PropertyExpression(CurrentContext.GetColumnName(CurrentContext.EntityMapping.PrimaryKey), operatorType, query);
        }

        private bool IsJoinPropertyName(string propertyName, out string transformed)
        {
            if (propertyName.StartsWith("^"))
            {
                transformed = propertyName.Substring(1);
                return true;
            }

            // Empty segments are removed, so "A..B" is treated like "A.B"; a name with no dot is
            // returned unchanged with false.
            string[] names = propertyName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length < 2)
            {
                transformed = propertyName;
                return false;
            }
            
            transformed = PerformPropertyIndirection(propertyName, names);
            return true;
        }

        /// <summary>
        /// Performs joining on properties defined with dot-notation or indirection.
        /// property names such as "Parent.Name" or "Parent.Status.Name"
        /// </summary>
        private string PerformPropertyIndirection(string propertyName, string[] names)
        {
            string tableAlias = null, leafColumnName;
            PropertyMapping lastProp = null;
            // Repeated use of the same dotted path on the same entity reuses the cached alias and
            // leaf property while its joins are still in the current context.
            var cacheKey = CurrentContext.EntityMapping.EntityType.FullName + "|" + propertyName;
            if (!_propertyIndirectionCache.TryGetValue(cacheKey, out var cached) ||
                !CurrentContext.Joins.Any(x => cached.Item2.Equals(x.Alias)))
            {
                var joins = new List<JoinParameters>();

                string lastAlias = null;
                EntityMapping mapping = CurrentContext.EntityMapping;
                // Each hop joins the entity reached through names[j]; the last name is the leaf
                // property and is not joined.
                for (int j = 0; j < names.Length - 1; j++)
                {
                    string owningPropName = names[j];
                    string indirectedPropName = names[j + 1];

                    // Only single-valued associations (ManyToOne or OneToOne) can be followed;
                    // anything else throws InvalidFilterException.
                    if (!(mapping.GetProperty(owningPropName) is AssociationPropertyMapping owningProp) ||
                        (owningProp.RelationType != RelationType.ManyToOne && owningProp.RelationType != RelationType.OneToOne))
                        throw new InvalidFilterException(string.Format("Property Indirection can only be used on properties which represent a {0} association",
                            RelationType.ManyToOne));

                    var (indirectedEntity, indirectedProp) = GetPropertyMapping(owningProp.PropertyType, indirectedPropName);
                    
                    // Derive table alias
                    tableAlias = $"_T{++_aliasCounter}";

                    // ON Owning SH.StatusId = SHT.Id
                    var owningTable = lastAlias != null
                        ? new Column(lastAlias, owningProp.Column.ColumnName)
                        : owningProp.Column;
                    var indirectedTable = new Column(tableAlias, MiscHelpers.GetLastNameSegment(indirectedEntity.PrimaryKey.Column));

                    joins.Add(new JoinParameters(
                        JoinType.LeftOuter,
                        indirectedProp.TableName,
                        Filter.PropertyEquals(owningTable, indirectedTable),
                        tableAlias));

                    mapping = indirectedEntity;
                    lastAlias = tableAlias;
                }
                
                lastProp = mapping.GetProperty(names[names.Length - 1]);
                // The leaf column is qualified by the last hop's alias, so the example above
                // returns "_T2.Name".
                leafColumnName = tableAlias;
                
                // Joins are added into whichever context is current at that moment.
                CurrentContext.Joins.AddRange(joins);
                _propertyIndirectionCache[cacheKey] = new Tuple<PropertyMapping, string>(lastProp, leafColumnName);
            }
            else
            {
                var tuple = cached;
                lastProp = tuple.Item1;
                leafColumnName = tuple.Item2;
            }

            // Only the last segment of the leaf column is kept, because the alias replaces any
            // table qualifier the mapping carries.
            var columnExpression = MiscHelpers.GetLastNameSegment(lastProp.Column);
            return string.Format("{0}.{1}", leafColumnName, columnExpression);
        }

        /// <summary>
        /// Attempts to get the PropertyMapping for a property, and its EntityMapping
        /// </summary>
        private bool TryGetEntityAndPropertyMapping(Type rootType, string propertyName, out (EntityMapping Entity, PropertyMapping Prop) result)
        {
            result = (null, null);
            // A cached miss returns false immediately.
            if (_propCache.TryGetValue((rootType, propertyName), out result))
                return result.Prop != null;

            var entity = _mappingManager.GetEntityMapping(rootType);
            if (entity.TryGetProperty(propertyName, out var prop))
                return (result = _propCache[(rootType, propertyName)] = (entity, prop)).Prop != null;

            // For an abstract type the property is searched on derived types in the order
            // GetDerivedTypes returns them, and the first mapping that has it wins. If none has
            // it, the last mapping tried is cached along with whatever the final TryGetProperty
            // left in prop.
            if (rootType.IsAbstract)
            {
                var concreteTypes = ReflectionHelper.GetDerivedTypes(rootType);
                foreach (var type in concreteTypes)
                {
                    entity = _mappingManager.GetEntityMapping(type);
                    if (entity.TryGetProperty(propertyName, out prop))
                        break;
                }
            }
            return (result = _propCache[(rootType, propertyName)] = (entity, prop)).Prop != null;
        }

        /// <summary>
        /// Gets the PropertyMapping for a property
        /// </summary>
        private (EntityMapping, PropertyMapping) GetPropertyMapping(Type rootType, string propertyName)
        {
            // Turns a failed lookup into a MappingException naming the property and the type.
            if (!TryGetEntityAndPropertyMapping(rootType, propertyName, out var result))
                throw new MappingException(
                    $"The property '{propertyName}' is not an ORM Property in type '{rootType}'. Make sure the property exists");

            return result;
        }

        #endregion

        #region Cast Helpers

        private string CreateCastQuery(Type type)
        {
            // A cached alias is reused only while its joins are still in the current context. Only
            // a cast that produced a new alias is cached.
            if (_typeCastingCache.TryGetValue(type, out var alias) && CurrentContext.Joins.Any(x => alias.Equals(x.Alias)))
                return alias;

            // The inherited entity list is walked in order; entries before the current mapping are
            // skipped, and each later entry with a table not yet joined gets a join.
            var mappings = _mappingManager.GetEntityMapping(type).InheritedEntities;
            var joinedTables = new HashSet<string>();
            var downJoins = new List<JoinParameters>();
            var foundType = false;

            // Alias for our entity's table is null for the first table/alias in the query's TableExpression
            // (i.e. the query's root table name)
            alias = CurrentContext.GetColumnName(CurrentContext.EntityMapping.PrimaryKey);
            
            // Every down-join hangs off the current entity's primary key, never off the previously
            // joined table. For current table A with [A, B, C] on distinct tables, B joins as _T1
            // and C as _T2, both on A's key, and "_T2" is returned.
            var nextColumn = CurrentContext.GetAliasedColumn(CurrentContext.EntityMapping.PrimaryKey);

            joinedTables.Add(CurrentContext.EntityMapping.TableName);
            foreach (var mapping in mappings)
            {
                if (!foundType && !mapping.Equals(CurrentContext.EntityMapping))
                    continue;

                foundType = true;
                if (!joinedTables.Contains(mapping.TableName))
                {
                    joinedTables.Add(mapping.TableName);
                    var tableName = $"_T{++_aliasCounter}";
                    downJoins.Add(new JoinParameters(
                        JoinType.LeftOuter,
                        mapping.TableName,
                        Filter.PropertyEquals(nextColumn, new Column(tableName, mapping.PrimaryKey.Column.ColumnName)),
                        tableName));
                    
                    alias = tableName;
                }
            }

            // The current mapping must appear in the list; otherwise the cast cannot be built and
            // InvalidFilterException is thrown.
            if (!foundType)
                throw new InvalidFilterException(string.Format("Unable to perform down-cast of type {0} to {1}", CurrentContext.EntityMapping.EntityType, type.Name));

            CurrentContext.Joins.AddRange(downJoins);

            if (!alias.Equals(CurrentContext.GetColumnName(CurrentContext.EntityMapping.PrimaryKey)))
            {
                _typeCastingCache[type] = alias;

                return alias;
            }

            // Null means the cast needed no join, so the pushed context uses plain column names;
            // this result is not cached.
            return null;
        }

        #endregion

        #region Lambda-comparison

        public object VisitLateBoundExpression(LateBoundExpression lateBoundExpression)
        {
            // The effective expression is visited in place of the late-bound one, so the result is
            // whatever that expression translates to.
            return lateBoundExpression.GetEffectiveExpression().Accept(this);
        }
        
        #endregion
    }

    #endregion
}
