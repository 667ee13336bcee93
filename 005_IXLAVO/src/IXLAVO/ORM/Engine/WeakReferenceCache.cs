/*
 * Identity cache mapping a key root type and id to an object through weak references, so cached
 * objects can still be garbage collected. Types are normalised to ORMTypeInfo's KeyRootType, so
 * types sharing a key root share entries.
 */
using System;
using System.Collections.Concurrent;


namespace IXLAVO.ORM.Engine
{
	public class WeakReferenceCache
	{
		ConcurrentDictionary<Tuple<Type,object>,WeakReference> cache = new ConcurrentDictionary<Tuple<Type, object>, WeakReference>();

		public WeakReferenceCache()
		{
		}


		public object Get(Type type, object id)
		{
			 type = ORMTypeInfo.Get(type).KeyRootType;

			 Tuple<Type, object> key = new Tuple<Type, object>(type, id);

			 WeakReference objWr;
			 if (!cache.TryGetValue(key, out objWr))
				 return null;

			 
			// Dead references are removed lazily, when a lookup finds them.
			if (!objWr.IsAlive)
			{
				cache.TryRemove(key, out objWr);

				return null;
			}

			return objWr.Target;

		}

		/// <summary>
		/// An existing live entry for the key wins over the new value. Only a missing or dead entry
		/// is replaced.
		/// </summary>
		public void Store(Type type, object id, object val)
		{
			type = ORMTypeInfo.Get(type).KeyRootType;

 
			Tuple<Type, object> key = new Tuple<Type, object>(type, id);


			WeakReference objWr = new WeakReference(val);
			// An existing live entry for the key is kept, so Store then has no effect; a dead
			// entry is replaced.
			cache.AddOrUpdate(key, objWr, (k, old) => old.IsAlive ? old : objWr);


			
		}


		/// <summary>
		/// Drops the entry for the id under its key root type, whether or not it is alive.
		/// </summary>
		internal void RemoveEntry(Type type, object id)
		{
			type = ORMTypeInfo.Get(type).KeyRootType;
			Tuple<Type, object> key = new Tuple<Type, object>(type, id);

			WeakReference objWr;

			 cache.TryRemove(key, out objWr);

		}



		public void Clear()
		{
			cache.Clear();
		}

	}
}
