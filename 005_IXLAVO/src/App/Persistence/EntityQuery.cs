/*
 * Gives typed access to the untyped query base. Each builder method calls the base with the same
 * arguments and casts its result back to IQuery<TEntity>, so calls can be chained. Results are
 * cast to TEntity, or collected into a new List<TEntity>.
 */
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Session;




// Typed query implementation on top of the untyped entity query base
namespace App.Persistence
{
	internal sealed class EntityQuery<TEntity> : EntityQueryBase, IQuery<TEntity>
	{
		/// <summary>
		/// The base is given typeof(TEntity), which tells it which entity type to query.
		/// </summary>
		internal EntityQuery( MappingManager mappingManager, IDBDriver driver, DBSession session, PersistenceContext context, QParams queryParams = null) :
		base(typeof(TEntity),mappingManager,driver,session,context,queryParams)
		{
		}
		IQuery<TEntity> IQuery<TEntity>.Where(FilterExpression expression) {
			// Casting through object lets this compile whatever type the base returns. At runtime
			// it succeeds only if that object implements IQuery<TEntity>.
			return (IQuery<TEntity>)(object)this.Where( expression);
		}
		IQuery<TEntity> IQuery<TEntity>.OrderBy(string column, SortOrder order) {
			return (IQuery<TEntity>)(object)this.OrderBy( column, order);
		}
		IQuery<TEntity> IQuery<TEntity>.OrderBy(SortExpression expression) {
			return (IQuery<TEntity>)(object)this.OrderBy( expression);
		}
		IQuery<TEntity> IQuery<TEntity>.Join(string relationship, FilterExpression inClauses, string bindQueryColumnName) {
			return (IQuery<TEntity>)(object)this.Join( relationship, inClauses, bindQueryColumnName);
		}
		IQuery<TEntity> IQuery<TEntity>.Top(int rows) {
			return (IQuery<TEntity>)(object)this.Top( rows);
		}
		TEntity IQuery<TEntity>.FirstResult() {
			return (TEntity)this.FirstResult();
		}
		List<TEntity> IQuery<TEntity>.List() {
			// The base receives a new, empty List<TEntity>. The cast succeeds only if the object
			// it returns is a List<TEntity>.
			return (List<TEntity>)(object)this.List( new List<TEntity>());
		}
	}
}
