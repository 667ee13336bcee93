using IXLAVO.Util.FastAccessors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace IXLAVO.Util
{
	public static class DeepCopy
	{
		public static T Copy<T>(T toCopy)
		{
			return (T)Copy((object)toCopy);
		}

		public static object Copy(object o)
		{
			CopyContext copies = new CopyContext();
			return Copy(o, copies);
		}

		/// <summary>
		/// This is a shallow copy: references are shared, not cloned. It walks the base types so
		/// that private fields declared in base classes are also assigned.
		/// </summary>
		public static void AssignState(object to, object from)
		{
			Type copyType = to.GetType();
			if (!copyType.Equals(from.GetType()))
				throw new ArgumentException("Both to and from must be of the same type");

			while (null != copyType)
			{
				foreach (var fieldInfo in copyType.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.NonPublic))
				{
					IFieldAccessor f = IXLAVO.Util.FastAccessors.FieldAccessorFactory.Instance.Create(fieldInfo);
					f.SetValue(to, f.GetValue(from));
				}

				copyType = copyType.BaseType;
			}
		}

		/// <summary>
		/// Context for a deep-copying so that referenced types can be properly copied over.
		/// 
		/// In effect keeps track of copied Key objects so that new Values objects can be created using the Key object as if new Key objects were created.
		/// </summary>
		private class CopyContext
		{
			/// <summary>
			/// This maps by reference, so objects that override Equals or GetHashCode are kept apart.
			/// </summary>
			Dictionary<object, object> copies = new Dictionary<object, object>(new ReferenceComparer());

			private class ReferenceComparer : IEqualityComparer<object>
			{
				bool IEqualityComparer<object>.Equals(object x, object y) { return ReferenceEquals(x, y); }
				public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
			}
			public void Track(object key, object value) { copies[key] = value; }
			public bool IsTracked(object key) { return copies.ContainsKey(key); }
			public object GetTracked(object key) { return copies[key]; }
		}

		/// <summary>
		/// This is the class that will track object copying
		/// </summary>
		/// <param name="o"></param>
		/// <param name="copyContext"></param>
		/// <returns></returns>
		private static object Copy(object o, CopyContext copyContext)
		{
			if (null == o)
				return null;

			Type copyType = o.GetType();

			// Value types are returned as-is, so reference fields inside structs stay shared.
			// Strings and Type objects are treated as immutable.
			if (copyType.IsValueType || copyType == typeof(string) || typeof(Type).IsAssignableFrom(copyType))
			{
				return o;
			}
			else if (copyType.IsArray)
			{
				return CopyArray(o, copyContext);
			}
			else if (copyType.IsGenericType)
			{

				// Only Dictionary<,> itself matches this check. Types derived from it are not
				// closed Dictionary definitions and go through CopyObject instead.
				if (typeof(Dictionary<,>).IsAssignableFrom(copyType.GetGenericTypeDefinition()))        // a Dictionary<Key, Value>
				{
					return CopyContainer(o, copyContext);
				}
			}

			if (copyType.IsClass)
			{
				return CopyObject(o, copyContext);
			}

			throw new ArgumentException("Do not know how to copy something of type:");
		}

		private static object CopyArray(object array, CopyContext copyContext)
		{
			if (copyContext.IsTracked(array))
				return copyContext.GetTracked(array);

			Type copyType = array.GetType();
			Type elementType = copyType.GetElementType();

			Array fromArray = (Array)array;
			Array toArray = Array.CreateInstance(elementType, fromArray.Length);

			// Arrays are tracked before their elements are copied, so cycles back to this array
			// resolve to the copy instead of recursing forever.
			copyContext.Track(array, toArray);

			for (int i = 0; i < fromArray.Length; i++)
			{
				object fromElement = fromArray.GetValue(i);

				toArray.SetValue(CopyObjectIfNeeded(copyContext, fromElement), i);
			}

			return Convert.ChangeType(toArray, copyType);
		}

		private static object CopyObjectIfNeeded(CopyContext copyContext, object o)
		{
			object toObject = null;

			if ((null != o) && copyContext.IsTracked(o))
			{
				toObject = copyContext.GetTracked(o);
			}
			else
			{
				toObject = Copy(o, copyContext);
			}

			return toObject;
		}

		/// <summary>
		/// Copies a Dictionary<Key, Value> or any other class that extends a Dictionary<Key, Value>. 
		/// </summary>
		/// <param name="dictionary">The dictionary to copy.</param>
		/// <param name="copyContext">The complex object copy context.</param>
		/// <returns></returns>
		private static object CopyContainer(object dictionary, CopyContext copyContext)
		{
			if (copyContext.IsTracked(dictionary))
				return copyContext.GetTracked(dictionary);

			Type copyType = dictionary.GetType();
			IDictionary fromDictionary = (IDictionary)dictionary;
			// This requires a public parameterless constructor, and a custom comparer on the
			// source is not carried over.
			IDictionary toDictionary = (IDictionary)Activator.CreateInstance(copyType);

			copyContext.Track(dictionary, toDictionary);

			var fromEnumerator = fromDictionary.GetEnumerator();
			while (fromEnumerator.MoveNext())
			{
				DictionaryEntry fromKVPair = (DictionaryEntry)fromEnumerator.Current;
				object key = CopyObjectIfNeeded(copyContext, fromKVPair.Key);
				object value = CopyObjectIfNeeded(copyContext, fromKVPair.Value);

				// Add it to the new list.
				toDictionary.Add(key, value);
			}
			return Convert.ChangeType(toDictionary, copyType);
		}

		private static object CopyObject(object toCopy, CopyContext copyContext)
		{
			if (copyContext.IsTracked(toCopy))
				return copyContext.GetTracked(toCopy);

			Type copyType = toCopy.GetType();
			// We use the framework's Unitialized object creation to not have to create a constructor to call if the object is being copied and doesn't allow a constructor.
			// Instead we just create an empty object and fill in the fields through Reflection.
			object copy = FormatterServices.GetUninitializedObject(copyType);

			// The object is tracked before its fields are copied, so cycles and shared references
			// keep the same shape in the copy.
			copyContext.Track(toCopy, copy);

			// For all fields of the class, including public, and private fields of base objects
			while (null != copyType)
			{
				// DeclaredOnly on each base type in turn picks up private base fields, which a
				// single GetFields call would not return.
				foreach (FieldInfo fieldInfo in copyType.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.NonPublic))
				{
					object fieldValue = fieldInfo.GetValue(toCopy);

					if (null == fieldValue)
						fieldInfo.SetValue(copy, null);
					else
					{
						object fieldCopyValue = copyContext.IsTracked(fieldValue) ? copyContext.GetTracked(fieldValue) : Copy(fieldValue, copyContext);
						fieldInfo.SetValue(copy, fieldCopyValue);
					}
				}

				copyType = copyType.BaseType;
			}

			return copy;
		}
	}
}
