/*
 * Base query class that collects filter, sort, join and row-limit settings in one QParams object
 * and leaves running the query to subclasses (count, first result, projection, grouping, listing).
 * Each builder method changes that shared QParams and returns this same instance, so chained calls
 * all build up one query. The explicit IQuery members only forward to the public methods.
 */
namespace IXLAVO.ORM.Session
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Collections.Generic;
	using Criteria;
	using Engine;
	using App.Persistence;
	public abstract class BasicQueryImpl : IListQuery, IQuery
	{
		protected QParams m_qparams;
		protected Type m_entityType;

		public abstract int Count();

		public abstract object FirstResult();

		public abstract IList Project(params string[] toSelect);

		public abstract IList GroupBy(params QueryColumn[] groupColumns);

		public abstract IList List(IList results);

		public BasicQueryImpl(Type entityType)
		{
			// QParams is created here for the entity type, so builder methods work right after
			// construction.
			this.m_qparams = new QParams(entityType);
			this.m_entityType = entityType;
		}

		public QParams QParams
		{
			get { return m_qparams; }
			// Setting a new QParams drops any criteria added so far.
			set { m_qparams = value; }
		}

		public Type Type
		{
			get { return this.m_entityType; }
		}

		/// <summary>
		/// Not read in this class; it is left for subclasses.
		/// </summary>
		public int Timeout
		{ get; set; }

		public IQuery Where(FilterExpression expressionTree)
		{
			m_qparams.Where(expressionTree);
			return this;
		}

		public IQuery OrderBy(SortExpression sortExpression)
		{
			m_qparams.OrderBy(sortExpression);
			return this;
		}

		public IQuery OrderBy(string propertyName, SortOrder sortOrder)
		{
			m_qparams.OrderBy(propertyName, sortOrder);
			return this;
		}

		public IQuery Join(string propertyName, FilterExpression onCriteria, string alias)
		{
			m_qparams.Join(propertyName, onCriteria, alias);
			return this;
		}

		public IQuery Top(int numRecords)
		{
			// Changes QParams in place, like the other builder methods, rather than returning a
			// copy.
			m_qparams.Top(numRecords);
			return this;
		}

		IQuery IQuery.Where(FilterExpression expressionTree)
		{
			return Where(expressionTree);
		}

		IQuery IQuery.OrderBy(string propertyName, SortOrder sortOrder)
		{
			return OrderBy(propertyName, sortOrder);
		}

		IQuery IQuery.OrderBy(SortExpression sortExpression)
		{
			return OrderBy(sortExpression);
		}

		IQuery IQuery.Join(string propertyName, FilterExpression onCriteria, string alias)
		{
			return Join(propertyName, onCriteria, alias);
		}

		IQuery IQuery.Top(int numRecords)
		{
			return Top(numRecords);
		}

		object IQuery.FirstResult()
		{
			return FirstResult();
		}

		IList IQuery.List()
		{
			// Each call passes a new List<object>, so results from separate calls never share a
			// list.
			return List(new List<object>());
		}
	}
}
