/*
 * Defines the ORM base entity, DBObject, along with filter messages that decide which messages get
 * broadcast, reflection helpers that turn mapping attributes into table and column names, and an
 * equality comparer based on identity. DBObject hands state tracking, identity access and change
 * extraction to an EntityTracker. That tracker is created in the constructor before anything else
 * runs. Clone walks the mapped properties with a dictionary from originals to copies, so shared
 * references and cycles are preserved.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity;
using System.Linq;
using IXLAVO.Util;

namespace IXLAVO.ORM
{
	[Serializable]
	public class DataChangeFilterMessage : FilterMessage
	{
		public DataChangeFilterMessage()
		{
		}
		
		/// <summary>
		/// Equality depends on type alone, so any two DataChangeFilterMessage instances count as
		/// the same filter.
		/// </summary>
		public override bool Same(FilterMessage message)
		{
			return message is DataChangeFilterMessage;
		}
		
		/// <summary>
		/// Only DataChangedMessage instances, including subclasses, pass this filter.
		/// </summary>
		public override bool ShouldBroadcastMessage(Message message)
		{
			return message is DataChangedMessage;
		}
	}
}
namespace IXLAVO.ORM
{
	[Serializable]
	public abstract class FilterMessage : Message
	{
		public abstract bool ShouldBroadcastMessage(Message message);
		public abstract bool Same(FilterMessage message);

		public FilterMessage()
		{
		}
	}
}
namespace IXLAVO.ORM
{
	public static class RawSQLHelper
	{
		public static string GetTableName<T>() where T : DBObject
		{
			// Only attributes declared on T itself count, since inherit is false. Without a
			// TableAttribute, a class named Order maps to "Order".
			return (typeof(T).GetCustomAttributes(typeof(TableAttribute), false).FirstOrDefault() as TableAttribute)?.Name ?? typeof(T).Name;
		}

		/// <summary>
		/// Looks up a public property by name. Throws NotImplementedException when the property is
		/// missing or has no ColumnAttribute. A null ColumnName falls back to the property name.
		/// </summary>
		public static string GetColumnName<T>(string attribute) where T : DBObject
		{
			var property = typeof(T).GetProperty(attribute);
			if (property != null)
			{
				var customAttribute = property.GetCustomAttributes(typeof(ColumnAttribute), true).FirstOrDefault() as ColumnAttribute;
				if (customAttribute != null)
					return customAttribute.ColumnName ?? attribute;
				throw new NotImplementedException("Column for Attribute " + attribute + " does not exist");
			}
			throw new NotImplementedException("Attribute " + attribute + " does not exist");
		}

		/// <summary>
		/// One-to-one uses T's own primary key column. One-to-many uses ForeignColumnName or
		/// "&lt;table&gt;_ID". Any other association uses LocalColumnName or
		/// "&lt;attribute&gt;_ID", so a "Customer" association without LocalColumnName gives
		/// "Customer_ID".
		/// </summary>
		public static string GetFKColumnName<T>(string attribute) where T : DBObject
		{
			var property = typeof(T).GetProperty(attribute);
			if (property != null)
			{
				var customAttribute = property.GetCustomAttributes(typeof(AssociationAttribute), true).FirstOrDefault() as AssociationAttribute;
				if (customAttribute != null)
				{
					if (customAttribute is OneToOneAttribute)
					{
						// Takes the first property of T that carries a PrimaryKeyAttribute.
						var pk = App.Persistence.MappingReflector.GetFilteredProperties(typeof(T), p => p.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).Length > 0).FirstOrDefault();
						if (pk != null)
						{
							var c = pk.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).FirstOrDefault() as PrimaryKeyAttribute;
							if (c != null)
							{
								return c.ColumnName ?? pk.Name;
							}
						}
						throw new NotImplementedException("Attribute " + attribute + " has a one to one relationship (Cannot find PrimaryKey Column Name)");
					}
					var oneToMany = customAttribute as OneToManyAttribute;
					if (oneToMany != null)
						return oneToMany.ForeignColumnName ?? String.Format("{0}_ID", GetTableName<T>());
					return customAttribute.LocalColumnName ?? String.Format("{0}_ID", attribute);
				}
				throw new NotImplementedException("Column for Attribute " + attribute + " does not exist");
			}
			throw new NotImplementedException("Attribute " + attribute + " does not exist");
		}
	}

}
namespace IXLAVO.ORM
{
	[Serializable]
	public abstract class DBObject : App.Persistence.IEntity, App.Persistence.IChangeTrackable, System.Runtime.Serialization.IDeserializationCallback, System.ComponentModel.INotifyPropertyChanged
	{
		
		private App.Persistence.EntityTracker m_stateManager;

		/// <summary>
		/// The tracker must exist before Preconstructor runs, since subclass code there may touch
		/// tracked state. The loaded flags are reset only after that hook returns.
		/// </summary>
		public DBObject()
		{
			m_stateManager = new App.Persistence.EntityTracker(this);
			Preconstructor();
			m_stateManager.ResetLoadedFlags();
		}

		/// <summary>
		/// Subscribers are left out of serialization, so a deserialized entity starts with no
		/// handlers.
		/// </summary>
		[NonSerialized]
		private System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				m_propertyChanged += value;
			}
			remove
			{
				m_propertyChanged -= value;
			}
		}
		/// <summary>
		/// Returns null while notifications are disabled. That is the default, because the flag is
		/// an auto-property that starts false.
		/// </summary>
		System.ComponentModel.PropertyChangedEventHandler App.Persistence.IEntity.ChangedHandler
		{
			get
			{
				if(!EnablePropertyChangeNotification)
				{
					return null;
				}
				return m_propertyChanged;
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public bool EnablePropertyChangeNotification
		{
			get;
			set;
		}
		App.Persistence.EntityTracker App.Persistence.IEntity.GetChanges2()
		{
			return m_stateManager;
		}
		void App.Persistence.IChangeTrackable.ValidateBeforeSave()
		{
			ValidateBeforeSave();
		}
		/// <summary>
		/// A no-op hook for subclasses, reached through the IChangeTrackable implementation above.
		/// </summary>
		protected virtual void ValidateBeforeSave()
		{
		}
		public object GetIdentity()
		{
			return m_stateManager.TypeInfo.PrimaryKey.GetValue(this);
		}
		
		public void SetIdentity(object id)
		{
			m_stateManager.SetPrimaryKey(this, id);
		}
		
		protected virtual void Preconstructor()
		{
		}
		
		/// <summary>
		/// True only in the New state. After MarkAsExisting the state is Stub, so this returns
		/// false.
		/// </summary>
		public bool IsNew()
		{
			return m_stateManager.State == App.Persistence.EntityTracker.EntityState.New;
		}

		/// <summary>
		/// Marks an instance made in memory as one that is already stored, so that saving it updates
		/// the stored row instead of inserting one.
		/// </summary>
		public void MarkAsExisting()
		{
			m_stateManager.State = App.Persistence.EntityTracker.EntityState.Stub;
		}
		
		
		protected bool IsLoading()
		{
			return m_stateManager.IsLoading;
		}
		public void AcceptChanges()
		{
			m_stateManager.LoadAssociations(this);
		}
		/// <summary>
		/// Each call creates a fresh SurrogateIdentityManager, so cycle detection starts empty
		/// every time.
		/// </summary>
		public IXLAVO.ORM.Entity.Changes.ChangeToken GetChanges()
		{
			return ((App.Persistence.IChangeTrackable)(this)).GetChange(new App.Persistence.SurrogateIdentityManager());
		}
		IXLAVO.ORM.Entity.Changes.EntityChange App.Persistence.IChangeTrackable.GetChange(App.Persistence.SurrogateIdentityManager cycleDetector)
		{
			return m_stateManager.GetEntityChange(this, cycleDetector);
		}
		
		bool App.Persistence.IChangeTrackable.IsPropertyChangeTracked(System.Reflection.PropertyInfo pi)
		{
			return m_stateManager.RequiresSave(pi);
		}
		public DBObject Clone()
		{
				Dictionary<DBObject, DBObject> dictionary = new Dictionary<DBObject, DBObject>();
				return Clone(dictionary);
		}
		/// <summary>
		/// The copy is registered in referenceResolver before its properties are filled. A cycle
		/// that leads back to this object then returns the partly built copy instead of recursing
		/// forever. Primary keys, read-only properties and DoNotDuplicate properties are skipped,
		/// so the copy carries no identity.
		/// </summary>
		private DBObject Clone(Dictionary<DBObject, DBObject> referenceResolver)
		{
			IXLAVO.ORM.Engine.ORMTypeInfo oRMTypeInfo = IXLAVO.ORM.Engine.ORMTypeInfo.Get(this.GetType());
			DBObject dBObject;
			if (referenceResolver.TryGetValue(this, out dBObject))
			{
				return dBObject;
			}
			dBObject = oRMTypeInfo.CreateInstance();
			referenceResolver.Add(this, dBObject);
			foreach (IXLAVO.ORM.Engine.ORMPropertyInfo current in oRMTypeInfo.Properties)
			{
				if (!current.IsPrimaryKey && current.PropertyInfo.CanWrite)
				{
					bool hasCustomAttribute=IXLAVO.Util.AttributeHelper.HasCustomAttribute<IXLAVO.Util.DoNotDuplicateAttribute>(current.PropertyInfo,true);
if (!hasCustomAttribute)
{
					object value = current.GetValue(this);
					if (value == null)
					{
						current.SetValue(dBObject, value);
					}
					else
					{
						if (!current.IsCollection)
						{
							DBObject dBObject2 = value as DBObject;
							// Only composition references are deep-cloned. Other entity references
							// are shared with the original.
							if (current.IsComposition && dBObject2 != null)
							{
								current.SetValue(dBObject, dBObject2.Clone(referenceResolver));
							}
							else
							{
								current.SetValue(dBObject, value);
							}
						}
						else
						{
							// Copies value-type arrays while keeping their shape. For an int[2,3],
							// lengths becomes {2,3} and Array.Copy moves all 6 elements.
							if (current.PropertyInfo.PropertyType.IsArray && current.PropertyInfo.PropertyType.GetElementType().IsValueType)
							{
								Array array = value as Array;
								int[] lengths = new int[array.Rank];
								for (int i = 0; i < lengths.Length; i++)
								{
									lengths[i] = array.GetLength(i);
								}
								Array arrayCopy = Array.CreateInstance(current.PropertyInfo.PropertyType.GetElementType(), lengths);
								Array.Copy(array, arrayCopy, array.Length);
								current.SetValue(dBObject, arrayCopy);
							}
							else
							{
								System.Collections.IList iList = value as System.Collections.IList;
								Array valueArray = value as Array;
								if (valueArray != null)
								{
									// Array.Clone gives a shallow copy. Composition elements are
									// replaced with clones only in single-dimension arrays.
									Array clonedArray = (Array)valueArray.Clone();
									for (int j = 0; current.IsComposition && clonedArray.Rank == 1 && j < clonedArray.Length; j++)
									{
										DBObject dBObject3 = clonedArray.GetValue(j) as DBObject;
										if (dBObject3 != null)
										{
											clonedArray.SetValue(dBObject3.Clone(referenceResolver), j);
										}
									}
									current.SetValue(dBObject, clonedArray);
								}
								else if (iList != null)
								{
									// Builds a new list of the same runtime type through its
									// parameterless constructor. Only DBObject elements are
									// carried over, because OfType drops any other items.
									System.Collections.IList iList2 = (System.Collections.IList)System.Activator.CreateInstance(value.GetType());
									IEnumerable<DBObject> source = System.Linq.Enumerable.OfType<DBObject>(iList);
									foreach (DBObject current2 in source)
									{
										iList2.Add(current.IsComposition ? current2.Clone(referenceResolver) : current2);
									}
									current.SetValue(dBObject, iList2);
								}
							}
						}
					}
}
				}
			}
			return dBObject;
		}
		public void OnDeserialization(object sender)
		{
			// Restores tracking after deserialization, using the tracker that came with the
			// serialized object.
			m_stateManager.EnsureTracking(this);
		}
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[Obsolete("DO NOT USE")]
		public object GetIdentityObsolete()
		{
			return GetIdentity();
		}
	}
}
namespace IXLAVO.ORM
{
	public class DBObjectIdentityComparer : System.Collections.Generic.IEqualityComparer<DBObject>
	{
		public DBObjectIdentityComparer()
		{
		}
		/// <summary>
		/// Compares only the primary key values, not the property contents.
		/// </summary>
		public bool Equals(DBObject x, DBObject y)
		{
			return IXLAVO.Util.Misc.NullSafeEquals(x.GetIdentity(), y.GetIdentity());
		}
		public int GetHashCode(DBObject obj)
		{
			// The hash comes from the identity alone, so objects that are equal under Equals share
			// a hash.
			return obj.GetIdentity().GetHashCode();
		}
	}
}
