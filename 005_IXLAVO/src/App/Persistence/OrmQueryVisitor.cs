/*
 * Translates a LINQ expression tree into ORM filter, sort, projection and paging calls on a
 * QueryBuilder. Translate walks the tree once; each recognised Queryable or helper call visits its
 * source argument first and then its lambda. Predicate parts gather into a FilterAggregator whose
 * current filter goes to the builder as a where clause, while sort keys pile up and are handed
 * over at the end. Any() over a collection property runs a second visitor with no builder, whose
 * filter becomes a subquery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;

using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;

namespace App.Persistence
{
	internal sealed class OrmQueryVisitor : ExpressionVisitor
	{
		/// <summary>
		/// Null for nested visitors built by VisitAnyCollectionCheck; reads go through Parent,
		/// which throws in that case.
		/// </summary>
		private QueryBuilder parent;
		/// <summary>
		/// Shared by every visit method while one tree is walked; And/Or/Not groups opened here
		/// must be closed in the same nesting order.
		/// </summary>
		private FilterAggregator filterBuilder = new FilterAggregator();
		/// <summary>
		/// Filled by VisitMethodSort as OrderBy/ThenBy calls are visited; Translate passes it on
		/// only if it is non-empty.
		/// </summary>
		private SortExpression sortExpression = new SortExpression();

		public OrmQueryVisitor(QueryBuilder parent)
		{
			this.parent = parent;
		}

		internal void Translate(Expression expression)
		{
			// The tree is passed through PartialEvaluator before the walk, so the visit methods
			// below work on its output rather than the caller's tree.
			expression = PartialEvaluator.Evaluate(expression);
			// A fresh aggregator per call, so filters from an earlier translation do not leak into
			// this one.
			filterBuilder = new FilterAggregator();
			Visit(expression);
			if (!sortExpression.IsEmpty())
			{
				this.Parent.AddOrderBy(sortExpression);
			}
		}

		/// <summary>
		/// Operators that need the outer query (Where, Take, Count and so on) throw here when hit
		/// inside an Any() subquery.
		/// </summary>
		private QueryBuilder Parent
		{
			get
			{
				if (parent == null)
				{
					throw new NotImplementedException("The requested operator / method-call is not available in sub-queries");
				}

				return parent;
			}
		}

		/// <summary>
		/// A bare boolean property used as a condition, e.g. x =&gt; x.IsActive or x =&gt;
		/// x.Owner.IsActive, becomes the filter IsActive != false. Any other member reached by
		/// Visit is rejected. GetPropertyPath does not re-visit member expressions, so this cannot
		/// recurse.
		/// </summary>
		protected override Expression VisitMember(MemberExpression m)
		{
			if (m.Expression != null
				&& m.Expression.NodeType == ExpressionType.MemberAccess)
			{
				OrmPropertyInfo pp = GetPropertyPath(m);
				if (pp != null
					&& pp.Type.IsAssignableFrom(typeof(bool)))
				{
					filterBuilder.AddToCurrentGroup(Filter.DoesNotEqual(pp.Name, false));
					return m;
				}
			}

			if (m.Expression != null
				&& m.Expression.NodeType == ExpressionType.Parameter)
			{
				OrmPropertyInfo pp = GetPropertyPath(m);
				if (pp != null
					&& pp.Type.IsAssignableFrom(typeof(bool)))
				{
					filterBuilder.AddToCurrentGroup(Filter.DoesNotEqual(pp.Name, false));
					return m;
				}
			}

			throw new NotSupportedException(
				string.Format("The member '{0}' is not supported", m.Member.Name));
		}

		protected override Expression VisitMethodCall(MethodCallExpression m)
		{
			// The dispatch key is namespace, type and method name; generic types keep their arity
			// suffix, hence "List`1". Overloads share one key, so Where with or without an index
			// parameter lands in the same branch.
			string methodName = string.Format("{0}.{1}.{2}", m.Method.DeclaringType.Namespace, m.Method.DeclaringType.Name, m.Method.Name);
			switch (methodName)
			{
				#region Select, OrderBy, FirstOrDefault, ...
				case "System.Linq.Queryable.Where":
					return VisitMethodWhere(m);

				case "System.Linq.Queryable.Select":
					return VisitMethodSelect(m);

				case "System.Linq.Queryable.FirstOrDefault":
					return VisitFilterMethod(m, QueryBuilder.QueryProcessingMode.Distinct);

				case "System.Linq.Queryable.SingleOrDefault":
					return VisitFilterMethod(m, QueryBuilder.QueryProcessingMode.Sorted);

				case "System.Linq.Queryable.Count":
					return VisitMethodCount(m);

				case "System.Linq.Queryable.First":
					return VisitFilterMethod(m, QueryBuilder.QueryProcessingMode.Paged);

				case "System.Linq.Queryable.Single":
					return VisitFilterMethod(m, QueryBuilder.QueryProcessingMode.Counted);

				case "System.Linq.Queryable.Take":
					return VisitMethodTake(m);

				case "System.Linq.Enumerable.Any":
				case "System.Linq.Queryable.Any":
					return VisitMethodAny(m);

				case "System.Collections.Generic.HashSet`1.Contains":
				case "System.Collections.Generic.List`1.Contains":
					return VisitMethodContains(m);

				case "System.Linq.Enumerable.Contains":
					return VisitMethodEnumerableContains(m);

				case "System.String.Contains":
					return VisitMethodContainsLike(m, "%{0}%");

				case "System.String.StartsWith":
					return VisitMethodContainsLike(m, "{0}%");

				case "System.String.EndsWith":
					return VisitMethodContainsLike(m, "%{0}");

				case "IXLAVO.ORM.LinqHelper.Like":
					return VisitMethodCustomLike(m);

				case "IXLAVO.ORM.LinqHelper.StringCF":
					return VisitMethodLinqTypeCustomField(m, typeof(string));

				case "IXLAVO.ORM.LinqHelper.IntCF":
					return VisitMethodLinqTypeCustomField(m, typeof(int));

				case "IXLAVO.ORM.LinqHelper.UniqueIdentifierCF":
					return VisitMethodLinqTypeCustomField(m, typeof(Guid));

				case "IXLAVO.ORM.LinqHelper.RawSQL":
					return VisitMethodLinqRawSql(m);

				case "IXLAVO.ORM.LinqHelper.CustomItemField":
					return VisitMethodLinqCustomItemField(m, typeof(string));

				case "IXLAVO.ORM.LinqHelper.StringCIF":
					return VisitMethodLinqCustomItemField(m, typeof(string));

				case "IXLAVO.ORM.LinqHelper.DateTimeCIF":
					return VisitMethodLinqCustomItemField(m, typeof(DateTime));

				case "IXLAVO.ORM.LinqHelper.DoubleCIF":
					return VisitMethodLinqCustomItemField(m, typeof(double));

				case "IXLAVO.ORM.LinqHelper.BoolCIF":
					return VisitMethodLinqCustomItemField(m, typeof(bool));

				case "IXLAVO.ORM.LinqHelper.IntCIF":
					return VisitMethodLinqCustomItemField(m, typeof(int));

				case "System.Linq.Queryable.OrderBy":
					return VisitMethodSort(m, SortOrder.Ascending);

				case "System.Linq.Queryable.ThenBy":
					return VisitMethodSort(m, SortOrder.Ascending);

				case "System.Linq.Queryable.OrderByDescending":
					return VisitMethodSort(m, SortOrder.Descending);

				case "System.Linq.Queryable.ThenByDescending":
					return VisitMethodSort(m, SortOrder.Descending);
				#endregion --8<--

				default:
					throw new NotSupportedException(string.Format("The method '{0}' is not supported.   {1}", m.Method.Name, methodName));
			}
		}

		private Expression VisitMethodCount(MethodCallExpression m)
		{
			// Visiting the source first registers the query type and any Where filters before the
			// mode is set.
			Visit(m.Arguments[0]);
			Parent.SpecialProcessingMode = QueryBuilder.QueryProcessingMode.Grouped;
			return m;
		}

		private Expression VisitMethodContains(MethodCallExpression m)
		{
			// Instance form: the list is the call target and the property is the only argument,
			// e.g. ids.Contains(x.Id) gives AnyOf("Id", ids).
			object list = GetValue(m.Object);

			OrmPropertyInfo pp = GetPropertyPath(m.Arguments[0]);

			AddContainsFilter(list, pp);
			return m;
		}

		private Expression VisitMethodEnumerableContains(MethodCallExpression m)
		{
			// Static Enumerable.Contains(list, value) puts the list first and the property second.
			object list = GetValue(m.Arguments[0]);

			OrmPropertyInfo pp = GetPropertyPath(m.Arguments[1]);

			AddContainsFilter(list, pp);
			return m;
		}

		private void AddContainsFilter(object list, OrmPropertyInfo pp)
		{
			if (!(list is IEnumerable))
			{
				throw new NotSupportedException(string.Format("The value '{0}' is not IEnumerable", list?.ToString() ?? "null"));
			}

			IEnumerable enumerableList = (IEnumerable)list;

			var propertyExpression = Filter.AnyOf(pp.Name, enumerableList);

			filterBuilder.AddToCurrentGroup(propertyExpression);
		}

		private Expression VisitMethodAny(MethodCallExpression m)
		{
			// A property path means Any is applied to a collection on the entity; otherwise it is
			// Any over the query itself.
			OrmPropertyInfo pp = GetPropertyPath(m.Arguments[0]);
			if (pp != null)
			{
				return VisitAnyCollectionCheck(m, pp);
			}

			return VisitAnyFilter(m);
		}

		private Expression VisitAnyCollectionCheck(MethodCallExpression m, OrmPropertyInfo pp)
		{
			// Only List<T> properties pass; the element type must be an ORM table with a primary
			// key so the subquery can select keys.
			if (!pp.IsListType())
			{
				throw new NotSupportedException("Method Any: only supports collections");
			}
			Type collectionType = pp.GetListElementType();

			var ormType = ORMTypeInfo.Get(collectionType.Name);
			if (ormType == null
				|| ormType.PrimaryKey == null)
			{
				throw new NotSupportedException(
					string.Format("Method Any: {0} is not an ORM Table", collectionType.Name));
			}

			string pkPropertyName = ormType.PrimaryKey.PropertyName;

			Expression argumentExpression = m.Arguments[1];
			// The nested visitor has no parent, so operators inside the Any lambda that need the
			// outer builder throw instead of changing the outer query.
			var sqlVisitor = new OrmQueryVisitor(null);
			sqlVisitor.Translate(argumentExpression);

			// The nested Translate visits the lambda, whose body filters land in the nested
			// aggregator; its current filter becomes the subquery's where clause.
			var filterExpression = sqlVisitor.filterBuilder.CurrentFilter();

			var queryParams = Filter.Subquery(collectionType, pkPropertyName).Where(filterExpression);
			var expression = Filter.CollectionContains(pp.Name, queryParams);

			filterBuilder.AddToCurrentGroup(expression);

			return m;
		}

		private Expression VisitAnyFilter(MethodCallExpression m)
		{
			if (m.Arguments.Count == 1)
			{
				if (m.Arguments[0] is ConstantExpression)
				{
					// A constant source is the root query, so visiting it only sets the query
					// type.
					Visit((ConstantExpression)m.Arguments[0]);
				}
				else if (m.Arguments[0] is MethodCallExpression)
				{
					// For a call such as q.Where(...).Any(), only that call's own first argument
					// is visited, not the call itself.
					Visit(((MethodCallExpression)m.Arguments[0]).Arguments[0]);
				}
				else
				{
					throw new NotImplementedException();
				}
			}
			else
			{
				Visit(m.Arguments[0]);
				LambdaExpression lambda = (LambdaExpression)StripQuotes(m.Arguments[1]);
				CheckedVisit(lambda.Body);
				this.Parent.AddWhereClause(filterBuilder.CurrentFilter(), false);
			}
			// Set after the source has been visited, so it replaces any mode set along the way.
			Parent.SpecialProcessingMode = QueryBuilder.QueryProcessingMode.Aggregated;
			return m;
		}

		private Expression VisitMethodLinqRawSql(MethodCallExpression m)
		{
			var sql = Convert.ToString(GetValue(m.Arguments[0]));
			filterBuilder.AddToCurrentGroup(Filter.RawSQL(sql));
			return m;
		}

		private Expression VisitMethodLinqTypeCustomField(MethodCallExpression m, Type valueType)
		{
			// The field identifier comes from the helper's second argument; the returned
			// FieldExpression stands for that field wherever the property path is later read.
			var id = Convert.ToString(GetValue(m.Arguments[1]));
			return new FieldExpression(id, valueType);
		}

		private Expression VisitMethodLinqCustomItemField(MethodCallExpression m, Type valueType)
		{
			string cif = Convert.ToString(GetValue(m.Arguments[1]));
			// The prefix is added only when missing, so "Color" and "cif_Color" both become
			// "cif_Color".
			if (!cif.StartsWith("cif_"))
			{
				cif = "cif_" + cif;
			}
			return new FieldExpression(cif, valueType);
		}

		private Expression VisitMethodContainsLike(MethodCallExpression m, string searchPattern)
		{
			OrmPropertyInfo input = GetPropertyPath(m.Object)
				?? throw new NotSupportedException("Unable to find an ORM property in " + m.Object.ToString());

			var argumentValue = GetValue(m.Arguments[0]);
			// The value is escaped before the wildcards are added, so StartsWith("ab_") yields the
			// pattern "ab[_]%" and the underscore matches literally.
			string vaule = Escape(argumentValue);
			filterBuilder.AddToCurrentGroup(Filter.Like(input.Name, string.Format(searchPattern, vaule)));
			return m;
		}

		private Expression VisitMethodCustomLike(MethodCallExpression m)
		{
			OrmPropertyInfo input = GetPropertyPath(m.Arguments[0])
				?? throw new NotSupportedException("Unable to find an ORM property in " + m.Arguments[0].ToString());

			// Unlike the Contains/StartsWith path, the pattern is used as given, so wildcards
			// supplied by the caller stay active.
			var vaule = Convert.ToString(GetValue(m.Arguments[1]));
			filterBuilder.AddToCurrentGroup(Filter.Like(input.Name, vaule));
			return m;
		}



		private Expression VisitMethodWhere(MethodCallExpression m)
		{
			// The source chain is visited before the predicate, so the query type is known and
			// earlier clauses are registered first.
			Visit(m.Arguments[0]);
			LambdaExpression lambda = (LambdaExpression)StripQuotes(m.Arguments[1]);
			CheckedVisit(lambda.Body);
			// CurrentFilter is sent after the whole body has been visited, so And/Or groups opened
			// by VisitBinary are closed by then.
			this.Parent.AddWhereClause(filterBuilder.CurrentFilter(), false);
			return m;
		}

		/// <summary>
		/// Visits a predicate body and turns results that did not add a filter themselves into one.
		/// A bool custom field becomes field != false; a constant true becomes the raw "(1=1)" and
		/// a constant false becomes Filter.False(). Calls, member accesses, binary and unary nodes
		/// have already added their filters during the visit; anything else is only logged.
		/// </summary>
		void CheckedVisit(Expression body)
		{
			var visited = Visit(body);

			if (visited == null)
			{
				return;
			}

			var visitedAccess = visited as FieldExpression;
			if (visitedAccess?.FieldType == typeof(bool))
			{
				filterBuilder.AddToCurrentGroup(Filter.DoesNotEqual(visitedAccess.FieldIdentifier, false));

				return;
			}

			ConstantExpression visitedConstant = visited as ConstantExpression;
			if (visitedConstant?.Value != null)
			{
				if (visitedConstant?.Value is bool)
				{
					filterBuilder.AddToCurrentGroup((bool)visitedConstant.Value ? Filter.RawSQL("(1=1)") : Filter.False());
					return;
				}
			}

			if (visited.NodeType == ExpressionType.Call
				|| visited.NodeType == ExpressionType.MemberAccess
				|| visited is BinaryExpression
				|| visited is UnaryExpression
				)
			{
				return;
			}

			Log.Write(LogLevel.Diagnostic,
				"LinqToORM.CheckedVisit() - Unexpected expression: {0} {1} {2}",
				visited.NodeType, visited.GetType().Name, visited.ToString());
		}

		private Expression VisitFilterMethod(MethodCallExpression m, QueryBuilder.QueryProcessingMode processingMode)
		{
			// The mode is set before the source is visited, so a nested Count or Any inside the
			// source can still overwrite it.
			this.Parent.SpecialProcessingMode = processingMode;
			if (m.Arguments.Count == 1)
			{
				Visit(m.Arguments[0]);
				return m;
			}

			// The predicate is wrapped in its own And group so that it combines as one unit with
			// filters already gathered.
			filterBuilder.BeginGroup(FilterAggregator.AggregationType.And);
			Visit(m.Arguments[0]);
			LambdaExpression lambda = (LambdaExpression)StripQuotes(m.Arguments[1]);
			CheckedVisit(lambda.Body);
			filterBuilder.EndGroup();
			this.Parent.AddWhereClause(filterBuilder.CurrentFilter(), true);
			return m;
		}

		private Expression VisitMethodSelect(MethodCallExpression m)
		{
			Visit(m.Arguments[0]);
			LambdaExpression lambda = (LambdaExpression)StripQuotes(m.Arguments[1]);

			ParameterExpression parm = lambda.Body as ParameterExpression;
			// Compares by type name only; an identity select such as q.Select(x => x) leaves the
			// projection unchanged.
			if (parm != null && parm.Type.Name == this.Parent.QueryTypeName)
			{
				// If this is an unmodified result from a sub-query it means: return everything, as such ignore it
				return m;
			}

			OrmPropertyInfo pp = GetPropertyPath(lambda.Body)
							?? throw new NotSupportedException(string.Format("Select clause: {0} is not a valid ORM property", lambda.Body.ToString()));

			// Selecting a related DBObject, e.g. orders.Select(o => o.Customer) on an Order query,
			// turns the query into a filter on that entity via a subquery on the path.
			if (typeof(DBObject).IsAssignableFrom(lambda.ReturnType)
				&& this.Parent.QueryTypeName != lambda.ReturnType.Name)
			{
				this.Parent.FilterBySubquery(lambda.ReturnType, pp.Name);
				// The aggregator is replaced so later clauses do not carry the filters gathered
				// before the projection.
				filterBuilder = new FilterAggregator();
				return m;
			}
			// Any other selection projects the single column named by the property path.
			this.Parent.ProjectedColumns = new string[] { pp.Name };
			return m;
		}

		private Expression VisitMethodTake(MethodCallExpression m)
		{
			// The count is read before the source is visited; a non-int value fails the cast.
			int maxRecords = (int)GetValue(m.Arguments[1]);
			Visit(m.Arguments[0]);
			Parent.SetTopRecords(maxRecords);
			return m;
		}

		private Expression VisitMethodSort(MethodCallExpression m, SortOrder sort)
		{
			// The key selector arrives as a quoted lambda, so the quote's operand is unwrapped to
			// reach the body.
			Expression visitedExpression = ((LambdaExpression)((UnaryExpression)m.Arguments[1]).Operand).Body;
			OrmPropertyInfo pp = GetPropertyPath(visitedExpression)
				?? throw new NotSupportedException("Unable to find a sortable ORM property in " + m.Arguments[1].ToString());
			// The source is visited before this key is added, so for OrderBy(a).ThenBy(b) the
			// inner OrderBy adds a first and b follows, keeping the written order.
			Expression expression = Visit(m.Arguments[0]);
			sortExpression.Add(pp.Name, sort);
			return m;
		}


		/// <summary>
		/// "[" is replaced first so the brackets added for "%" and "_" are not escaped again;
		/// "a_b%" becomes "a[_]b[%]".
		/// </summary>
		static string Escape(object input)
		{
			return (Convert.ToString(input)
						.Replace("[", "[[]")
						.Replace("%", "[%]")
						.Replace("_", "[_]"));
		}

		private static Type GetTypeFromExpression(Expression expression)
		{
			Type t = expression.Type;
			if (t.Name == "IEnumerable`1"
				|| t.Name == "IQueryable`1")
			{
				t = t.GetGenericArguments()[0];
			}
			return t;
		}

		/// <summary>
		/// Lambdas passed to Queryable methods arrive wrapped in Quote nodes; any number of them
		/// are removed.
		/// </summary>
		private static Expression StripQuotes(Expression e)
		{
			while (e.NodeType == ExpressionType.Quote)
			{
				e = ((UnaryExpression)e).Operand;
			}
			return e;
		}

		/// <summary>
		/// Constants are unwrapped to their value and method calls are compiled and run to get
		/// theirs. Any other expression comes back unchanged as the expression object itself.
		/// </summary>
		private static object GetValue(Expression exp)
		{
			object obj = exp;
			if (exp.NodeType == ExpressionType.Call)
			{
				// in this case there is a 'Key' value being passed to us,
				//  as such, it is a method call; we have to compile the call in order to
				// get at the actual value we need to return... Or any other method call,
				// like "3.ToString()"
				MethodCallExpression meth = (exp as MethodCallExpression);
				if (meth != null)
				{
					obj = Expression.Lambda(meth).Compile().DynamicInvoke();
				}
			}
			if (obj is ConstantExpression)
			{
				obj = ((ConstantExpression)obj).Value;
			}
			return obj;
		}

		private OrmPropertyInfo GetPropertyPath(Expression exp)
		{
			// Member expressions are used as they are; other nodes are visited first so helper
			// calls can turn into FieldExpression and Convert nodes can be removed.
			Expression visitedE = (exp is MemberExpression) ? exp : Visit(exp);
			if (visitedE is FieldExpression)
			{
				FieldExpression visitedP = (FieldExpression)visitedE;
				return new OrmPropertyInfo(visitedP.FieldIdentifier, visitedP.FieldType);
			}
			else if (!(visitedE is MemberExpression))
			{
				if (visitedE.NodeType == ExpressionType.Convert && visitedE is UnaryExpression unary
					&& unary.Operand is MemberExpression)
				{
					visitedE = unary.Operand;
				}
				else
				{
					return null;
				}
			}

			List<Type> typeList = new List<Type>();
			Stack<string> memberNameStack = new Stack<string>();

			var visitedMember = (MemberExpression)visitedE;
			// Walks from the outermost member inward, e.g. x.Customer.Address.City pushes City,
			// Address, Customer, so the stack joins to "Customer.Address.City". Only the first
			// list entry, City's type, is used. Each member must be a property, or the cast
			// throws.
			for (MemberExpression me = visitedMember; me != null;
				me = me.Expression as MemberExpression)
			{
				memberNameStack.Push(me.Member.Name);
				typeList.Add(((PropertyInfo)me.Member).PropertyType);
			}

			return new OrmPropertyInfo(string.Join(".", memberNameStack), typeList.FirstOrDefault());
		}

		#region OrmPropertyInfo

		/// <summary>
		/// Carries a dotted property path and the type of its last member.
		/// </summary>
		private sealed class OrmPropertyInfo
		{
			public OrmPropertyInfo(string name, Type type)
			{
				Name = name;
				Type = type;
			}

			public string Name { get; private set; }

			public Type Type { get; private set; }

			public bool IsListType()
			{
				// Matches List<T> only; other generic collections such as HashSet<T> are not
				// treated as lists.
				return Type.IsGenericType && Type.Name == "List`1";
			}

			public Type GetListElementType()
			{
				return Type.GetGenericArguments()[0];
			}
		}

		#endregion --8<--

		#region BinaryExpression

		protected override Expression VisitConstant(ConstantExpression c)
		{
			// The root query reaches the visitor as a constant holding an IQueryable; its element
			// type fixes the query type.
			IQueryable q = c.Value as IQueryable;
			if (q != null)
			{
				this.Parent.SetQueryType(q.ElementType);
			}
			return c;
		}

		protected override Expression VisitUnary(UnaryExpression u)
		{
			switch (u.NodeType)
			{
				case ExpressionType.Not:
					// The operand's filters are collected inside a Not group, so !(a && b) negates
					// the whole And group.
					filterBuilder.BeginGroup(FilterAggregator.AggregationType.Not);
					CheckedVisit(u.Operand);
					filterBuilder.EndGroup();
					break;

				case ExpressionType.Convert:
					// Convert nodes are dropped and their operand is returned without being
					// visited, so nullable comparisons like x.Age == (int?)5 reach the value 5
					// directly.
					return u.Operand;

				default:
					throw new NotSupportedException(string.Format("The unary operator '{0}' is not supported", u.NodeType));
			}
			return u;
		}

		protected override Expression VisitBinary(BinaryExpression b)
		{
			// BreakBinaryExpression has already opened an And or Or group; both sides are added to
			// it and it is closed here, keeping the tree's nesting.
			if (BreakBinaryExpression(b))
			{
				CheckedVisit(b.Left);
				CheckedVisit(b.Right);
				filterBuilder.EndGroup();
				return b;
			}

			bool reversed = false;

			OrmPropertyInfo pp = GetPropertyPath(b.Left);
			Expression value = b.Right;
			// A property on the right, e.g. 5 < x.Age, is handled by swapping sides and later
			// flipping the operator.
			if (pp == null)
			{
				pp = GetPropertyPath(b.Right);
				value = b.Left;
				reversed = true;
			}
			if (pp == null)
			{
				throw new NotSupportedException(string.Format("The binary expression '{0}' does not contain an ORM property", b.ToString()));
			}
			// The value side is visited first, so Convert wrappers are removed before GetValue
			// reads the constant.
			object cValue = GetValue(Visit(value));

			FilterExpression filter = BuildFilter(b.NodeType, pp.Name, cValue);

			if (reversed)
			{
				// Worked case: 5 < x.Age builds Less(Age, 5), which is flipped to Greater(Age, 5)
				// to keep its meaning. Equal and NotEqual are symmetric and stay as they are.
				ReverseInequalityOperator(filter as PropertyExpression);
			}

			filterBuilder.AddToCurrentGroup(filter);
			return b;
		}

		private void ReverseInequalityOperator(PropertyExpression propertyExpression)
		{
			// Filters that are not a PropertyExpression are left untouched.
			if (propertyExpression == null)
			{
				return;
			}
			switch (propertyExpression.OperatorType)
			{
				case OperatorType.Greater:
					propertyExpression.OperatorType = OperatorType.Less;
					break;

				case OperatorType.Less:
					propertyExpression.OperatorType = OperatorType.Greater;
					break;

				case OperatorType.GreaterOrEqual:
					propertyExpression.OperatorType = OperatorType.LessOrEqual;
					break;

				case OperatorType.LessOrEqual:
					propertyExpression.OperatorType = OperatorType.GreaterOrEqual;
					break;
			}
		}

		private static FilterExpression BuildFilter(
			ExpressionType expressionType,
			string propertyName,
			object propertyValue)
		{
			switch (expressionType)
			{
				case ExpressionType.Equal:
					// A null value gives IS NULL, e.g. x.Name == null becomes IsNull("Name").
					if (propertyValue != null)
					{
						return Filter.Equal(propertyName, propertyValue);
					}
					return Filter.IsNull(propertyName);

				case ExpressionType.NotEqual:
					if (propertyValue != null)
					{
						return Filter.DoesNotEqual(propertyName, propertyValue);
					}
					return Filter.IsNotNull(propertyName);

				case ExpressionType.GreaterThan:
					return Filter.Greater(propertyName, propertyValue);

				case ExpressionType.GreaterThanOrEqual:
					return Filter.GreaterOrEqual(propertyName, propertyValue);

				case ExpressionType.LessThan:
					return Filter.Less(propertyName, propertyValue);

				case ExpressionType.LessThanOrEqual:
					return Filter.LessOrEqual(propertyName, propertyValue);

				default:
					throw new NotSupportedException(string.Format("The binary operator '{0}' is not supported", expressionType));
			}
		}

		/// <summary>
		/// Since you can write ((a = 1 || a = 2) && (b = 1)), whilst obviously (a = 1 || a = 2 && b = 1) is the right way, we need to fix this
		/// </summary>
		private bool BreakBinaryExpression(BinaryExpression expression)
		{
			// Opens the group that VisitBinary closes after both operands; other operators return
			// false with no group opened.
			switch (expression.NodeType)
			{
				case ExpressionType.And:
				case ExpressionType.AndAlso:
					filterBuilder.BeginGroup(FilterAggregator.AggregationType.And);
					return true;

				case ExpressionType.Or:
				case ExpressionType.OrElse:
					filterBuilder.BeginGroup(FilterAggregator.AggregationType.Or);
					return true;

				default:
					return false;
			}
		}

		#endregion --8<--
	}
}
