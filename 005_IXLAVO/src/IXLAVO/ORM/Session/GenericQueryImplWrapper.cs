using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using App.Persistence;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.ORM.Session
{
	/// <summary>
	/// This class is a Wrapper around different IQuery instances and it returns somes values a more precisely.
	/// The main idea is to hide IQuery from programmers, and facilitate transparent cast to the current Generic Types.
	/// </summary>
	public class GenericQueryImplWrapper<EntityType> : IQuery<EntityType>
	{
		// The wrapped query
		private IQuery wrappedQuery;

		// This constructor receives a IQuery element and keeps it in a local field
		public GenericQueryImplWrapper(IQuery iQuery)
		{
			// The wrapper keeps no state of its own; every setting lives on the wrapped query, and
			// a null query fails on first use.
			this.wrappedQuery = iQuery;
		}

		public QParams QParams
		{
			get { return wrappedQuery.QParams; }
		}

		/// <summary>
		/// Get the element type that will be returned
		/// by the Select instruction.
		/// </summary>
		public Type Type
		{
			get { return wrappedQuery.Type; }
		}

		/// <summary>
		/// Get and set the timeout of the wrapped query.
		/// </summary>
		public int Timeout
		{
			get { return wrappedQuery.Timeout; }
			set { wrappedQuery.Timeout = value; }
		}


		#region IQuery Interface Implementation

		/// <summary>
		/// Builder methods return the wrapper, not the wrapped query, so chained calls stay typed
		/// and act on the same underlying query.
		/// </summary>
		IQuery<EntityType> IQuery<EntityType>.Where(FilterExpression expression)
		{
			// Call the where method from wrappedQuery
			wrappedQuery.Where(expression);
			// Return "self" 
			return this;
		}

		IQuery<EntityType> IQuery<EntityType>.OrderBy(string column, SortOrder order)
		{
			// Call the orderBy method from wrappedQuery
			wrappedQuery.OrderBy(column, order);
			// Return "self" 
			return this;

		}

		IQuery<EntityType> IQuery<EntityType>.OrderBy(SortExpression expression)
		{
			// Call the orderBy method from wrappedQuery
			wrappedQuery.OrderBy(expression);
			// Return "self" 
			return this;
		}

		IQuery<EntityType> IQuery<EntityType>.Join(string relationship, FilterExpression inClauses, string bindQueryColumnName)
		{
			// Call the join method from wrappedQuery
			wrappedQuery.Join(relationship, inClauses, bindQueryColumnName);
			// Return "self" 
			return this;
		}

		IQuery<EntityType> IQuery<EntityType>.Top(int rows)
		{
			// Call the Top method and set the number of lines to be returned from the wrappedQuery
			wrappedQuery.Top(rows);
			// Return "self" 
			return this;
		}

		/// <summary>
		/// Unboxing or casting fails at runtime if the wrapped query's row type is not EntityType.
		/// </summary>
		EntityType IQuery<EntityType>.FirstResult()
		{
			// Call firstResult method from wrappedQuery and cast it to EntityType  
			return (EntityType)wrappedQuery.FirstResult();
		}

		/// <summary>
		/// Requires the wrapped query to also implement IListQuery, otherwise the cast throws
		/// InvalidCastException before any query runs.
		/// </summary>
		List<EntityType> IQuery<EntityType>.List()
		{
			// call the List method from wrappedQuery passing a list of EntityType
			return (List<EntityType>)(object)((IListQuery)(object)wrappedQuery).List(new List<EntityType>());
		}

		int IQuery<EntityType>.Count()
		{
			// call the count method from wrappedQuery
			return wrappedQuery.Count();
		}

		/// <summary>
		/// Projections and groupings return untyped lists because their rows are not entities of
		/// EntityType.
		/// </summary>
		IList IQuery<EntityType>.Project(params string[] columnAlias)
		{
			// call the project method from wrappedQuery
			return wrappedQuery.Project(columnAlias);
		}


		IList IQuery<EntityType>.GroupBy(params QueryColumn[] columns)
		{
			// call the GroupBy method from wrappedQuery
			return wrappedQuery.GroupBy(columns);
		}
		#endregion
	}
}
