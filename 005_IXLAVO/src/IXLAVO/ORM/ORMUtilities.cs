namespace IXLAVO.ORM
{
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using Entity;
	using Entity.Changes;
	using Engine;
	using App.Persistence;

	/// <summary>
	/// Provides a number of utilities to perform various tasks
	/// involved with managing an ORM entity.
	/// </summary>
	public static class ORMUtilities
	{
		/// <summary>
		/// Obtains changes to entity.
		/// </summary>
		/// <param name="entity">The entity to obtain changes from.</param>
		/// <returns>The changes made to the entity.</returns>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static ChangeToken GetEntityChanges(object entity)
		{
			// A fresh surrogate identity manager is used per call, so ids it hands out are not
			// shared with other calls.
			return entity.AssertIsEntity().GetChange(new SurrogateIdentityManager());
		}

		/// <summary>
		/// Obtains changes to entity including the ISurrogateIdentity Manager.
		/// </summary>
		/// <param name="entity">The entity to obtain changes from.</param>
		/// <param name="surrogateIdManager">The surrogate id manager.</param>
		/// <returns>The changes made to the entity.</returns>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static ChangeToken GetEntityChanges(object entity, out ISurrogateIdentityManager surrogateIdManager)
		{
			var ent = entity.AssertIsEntity();
			SurrogateIdentityManager tracker = new SurrogateIdentityManager();
			ChangeToken result = ent.GetChange(tracker);
			// The out parameter is set only after GetChange returns; if GetChange throws, the
			// caller gets no manager.
			surrogateIdManager = tracker;
			return result;
		}

		/// <summary>
		/// Returns true if the given <paramref name="entity"/>'s state has changed.
		/// </summary>
		/// <param name="entity">The entity to check for modification.</param>
		/// <returns>True if the entity has changed, false otherwise.</returns>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static bool HasChanges(object entity)
		{
			ChangeToken tok = ORMUtilities.GetEntityChanges(entity);
			// A null change token counts as unchanged.
			return tok != null && tok.HasChanges;
		}

		/// <summary>
		/// Accepts all changes made to the given <paramref name="entity"/> as its new state.
		/// </summary>
		/// <param name="entity">The entity whose changes you wish to accpet.</param>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static void AcceptEntityChanges(object entity)
		{
			entity.AssertIsEntity().AcceptChanges();
		}

		/// <summary>
		/// Accepts all changes made to the given <paramref name="entity"/> as its new state.
		/// </summary>
		/// <typeparam name="T">The type of entity whose changes you wish to accpet.</typeparam>
		/// <returns>This entity passed in.</returns>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static T AcceptEntityChanges<T>(T entity)
		{
			((object)entity).AssertIsEntity().AcceptChanges();
			return entity;
		}

		/// <summary>
		/// Returns the entity's managed identifier.
		/// </summary>
		/// <param name="entity">The entity to obtain the ID for.</param>
		/// <returns>The ID value.</returns>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static object GetEntityIdentity(object entity)
		{
			return entity.AssertIsEntity().GetIdentity();
		}

		/// <summary>
		/// Sets the entity's managed identifier.
		/// </summary>
		/// <param name="entity">The entity to set the ID for.</param>
		/// <param name="id">The ID to set.</param>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static void SetEntityIdentity(object entity, object id)
		{
			entity.AssertIsEntity().SetIdentity(id);
		}

		/// <summary>
		/// Indicates if the given <paramref name="value"/> is an IEntity
		/// object.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns><b>True</b> if IEntity, <b>false</b> otherwise.</returns>
		public static bool IsORMEntity(object value)
		{
			return value != null && value is IEntity;
		}

		/// <summary>
		/// Determines if the given <paramref name="entity"/> is a
		/// placeholder or its state is <see cref="EntityTracker.EntityState.Stub"/>.
		/// </summary>
		/// <param name="entity">The entity to check.</param>
		/// <returns><b>True</b> if stub, <b>false</b> otherwise.</returns>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static bool IsStub(object entity)
		{
			// Reads the tracker state directly instead of building a change token, so no surrogate
			// identity manager is needed.
			return entity.AssertIsEntity().GetChanges2().State == EntityTracker.EntityState.Stub;
		}

		/// <summary>
		/// Determines if the given <paramref name="entity"/> is a
		/// new, unsaved entity.
		/// </summary>
		/// <param name="entity">The entity to check.</param>
		/// <returns><b>True</b> if the entity is new, <b>false</b> otherwise.</returns>
		/// <exception cref="InvalidChangeTokenException">when the <paramref name="entity"/> does not implement <see cref="IEntity"/></exception>
		public static bool IsNew(object entity)
		{
			return entity.AssertIsEntity().IsNew();
		}

		/// <summary>
		/// Sets the persistence context for the entity and all of it's
		/// dependent children entities.
		/// </summary>
		/// <param name="value">The entity object.</param>
		/// <params name="persistenceContext">The persistence context</params>
		public static void SetPersistenceContext(object value, IPersistenceContext persistenceContext)
		{
			IEntity entity = value.AssertIsEntity();
			var tracker = entity.GetChanges2();
			// Returning early when the context is already set also stops the recursion from
			// looping on entities that point back to each other.
			if (persistenceContext == tracker.PersistenceContext)
			{
				return;
			}

			// New entities keep their current context, but their children are still visited below.
			if (!entity.IsNew())
			{
				tracker.PersistenceContext = persistenceContext;
			}

			var properties = ORMTypeInfo.Get(value.GetType()).Associations;
			foreach (ORMPropertyInfo pi in properties)
			{
				// Only associations the tracker reports as needing load are walked; other
				// associations keep whatever context they have.
				if (tracker.NeedsLoad(pi.PropertyInfo))
				{
					ExecuteOnEntityChildren(pi.GetValue(value), delegate(IEntity childentity)
					{
						ORMUtilities.SetPersistenceContext(childentity, persistenceContext);
					});
				}
			}
		}

		public static IPersistenceContext GetPersistenceContext(ISession session)
		{
			// Only works for sessions that are OrmSession; any other ISession throws
			// InvalidCastException.
			return ((OrmSession)session).GetPersistenceContext();
		}

		private static IEntity AssertIsEntity(this object value)
		{
			IEntity entity = value as IEntity;
			if (entity == null)
			{
				// Null input reports the type name as "null" instead of throwing
				// NullReferenceException.
				throw new InvalidChangeTokenException(string.Format("Object of type {0} does not implement IEntity", value == null ? "null" : value.GetType().Name));
			}
			return entity;
		}

		/// <summary>
		/// Accepts a single entity, an IList or an IDictionary of entities; null or any other value
		/// is ignored. Any list item or dictionary value that is not an IEntity throws
		/// InvalidCastException in the foreach.
		/// </summary>
		private static void ExecuteOnEntityChildren(object value, Action<IEntity> action)
		{
			IEntity entity = value as IEntity;
			if (entity != null)
			{
				action(entity);
				return;
			}

			IList list = value as IList;
			if (list != null)
			{
				foreach (IEntity e in list)
				{
					action(e);
				}
				return;
			}

			IDictionary dict = value as IDictionary;
			if (dict != null)
			{
				foreach (IEntity e in dict.Values)
				{
					action(e);
				}
				return;
			}
		}
	}
}
