/*
 * Presents a list of objects of mixed subclasses to a data-bound grid as one typed list. Its
 * columns are the properties of every type derived from a common root type. The root comes from a
 * forced type, from T in CreateInstance, or from the first item's class hierarchy.
 * BuildPropertyDescriptors then merges the properties of the derived types, once and only in the
 * constructor, into the collection that GetItemProperties returns. All IList and ICollection
 * members forward to the wrapped list, so edits made through the adapter change that list
 * directly, and the column set is not rebuilt when items are added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using IXLAVO.Util;

#nullable enable
#nullable enable
namespace IXLAVO.UI
{
  [DebuggerStepThrough]
  public class XtraGridPolymorphicDataAdapter : ITypedList, IList, ICollection, IEnumerable
  {
    private IList data;
    private Type baseType;
    private PropertyDescriptorCollection itemProperties = null!;
    /// <summary>
    /// Keyed by property name, so a name declared by several derived types yields a single column.
    /// That column's type and read-only flag come from the last type that declared it.
    /// </summary>
    private readonly Dictionary<string, PropertyDescriptor> propertyDescriptors = new Dictionary<string, PropertyDescriptor>();

    public XtraGridPolymorphicDataAdapter(IList data, Type? forceBaseType = null)
    {
      this.data = data;
      // Without a forced type, the list must have a non-null first item, or DetermineBaseType
      // throws.
      this.baseType = forceBaseType ?? XtraGridPolymorphicDataAdapter.DetermineBaseType(this.data);
      this.BuildPropertyDescriptors();
    }

    public static XtraGridPolymorphicDataAdapter CreateInstance<T>(List<T> list) where T : class
    {
      // Taking the root of T rather than of the first item allows an empty list to be wrapped.
      return new XtraGridPolymorphicDataAdapter((IList) list, XtraGridPolymorphicDataAdapter.GetRootType(typeof (T)));
    }

    private void BuildPropertyDescriptors()
    {
      foreach (Type derivedType in ReflectionHelper.GetDerivedTypes(this.baseType))
      {
        foreach (System.Reflection.PropertyInfo property in derivedType.GetProperties())
          this.propertyDescriptors[property.Name] = (PropertyDescriptor) new DynamicPropertyDescriptor(property.Name, property.PropertyType, new Attribute[0], !property.CanWrite);
      }
      this.itemProperties = new PropertyDescriptorCollection(this.propertyDescriptors.Values.ToArray<PropertyDescriptor>());
    }

    private static Type DetermineBaseType(IList data)
    {
      object? obj = (object?) null;
      IEnumerator enumerator = data.GetEnumerator();
      try
      {
        if (enumerator.MoveNext())
          obj = enumerator.Current;
      }
      finally
      {
        if (enumerator is IDisposable disposable)
          disposable.Dispose();
      }
      // Thrown both for an empty list and for a list whose first item is null.
      if (obj == null)
        throw new ArgumentNullException("data");
      return XtraGridPolymorphicDataAdapter.GetRootType(obj.GetType());
    }

    /// <summary>
    /// Walks up to the class just below object, so the root of the hierarchy is used, not the first
    /// item's own type. A type with no base type, such as an interface, is returned as it is.
    /// </summary>
    private static Type GetRootType(Type type)
    {
      while (type.BaseType != null && type.BaseType != typeof (object))
        type = type.BaseType;
      return type;
    }

    public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[]? listAccessors)
    {
      // The accessors are ignored, so every caller receives the same flat set of merged
      // properties.
      return this.itemProperties;
    }

    public string GetListName(PropertyDescriptor[]? listAccessors)
    {
      // The grid sees the root type's name as the list name, whatever the actual item types are.
      return this.baseType.Name;
    }

    public IEnumerator GetEnumerator()
    {
      // Yields items straight from the wrapped list's enumerator, producing them one at a time as
      // requested.
      foreach (object obj in (IEnumerable) this.data)
        yield return obj;
    }

    public int Add(object value)
    {
      return this.data.Add(value);
    }

    public void Clear()
    {
      this.data.Clear();
    }

    public bool Contains(object value)
    {
      return this.data.Contains(value);
    }

    public int IndexOf(object value)
    {
      return this.data.IndexOf(value);
    }

    public void Insert(int index, object value)
    {
      this.data.Insert(index, value);
    }

    public bool IsFixedSize
    {
      get
      {
        return this.data.IsFixedSize;
      }
    }

    public bool IsReadOnly
    {
      get
      {
        return this.data.IsReadOnly;
      }
    }

    public void Remove(object value)
    {
      this.data.Remove(value);
    }

    public void RemoveAt(int index)
    {
      this.data.RemoveAt(index);
    }

    public 
    #nullable disable
    object this[int index]
    {
      get
      {
        return this.data[index];
      }
      set
      {
        this.data[index] = value;
      }
    }

    public void CopyTo(Array array, int index)
    {
      this.data.CopyTo(array, index);
    }

    public int Count
    {
      get
      {
        return this.data.Count;
      }
    }

    public bool IsSynchronized
    {
      get
      {
        return this.data.IsSynchronized;
      }
    }

    public object SyncRoot
    {
      get
      {
        return this.data.SyncRoot;
      }
    }
  }
}
