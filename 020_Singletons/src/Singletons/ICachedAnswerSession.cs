/*
 * Extends the ORM session contract with a switch for cached answers and a query call that takes
 * filter criteria, sorting, parameters and an id property.
 */
using System;
using IXLAVO.ORM;

namespace Singletons
{
	public interface ICachedAnswerSession : ISession, IDisposable
	{
		bool AllowCachedAnswers { get; set; }

		System.Collections.IList ExecuteQuery(System.Collections.IList results, IXLAVO.ORM.Criteria.QParams qparams, System.Reflection.PropertyInfo idProperty, IXLAVO.ORM.Criteria.FilterExpression criteria, IXLAVO.ORM.Criteria.SortExpression orders);
	}
}
