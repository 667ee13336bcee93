/*
 * Provides a serialization surrogate that writes any IDictionary as a flat key/value array. Also
 * provides the placeholder that stands in for a shared host object on the wire; the placeholder
 * only carries data, which the support surrogates fill and consume.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;

using IXLAVO.RPC;
using IXLAVO.RPC.Serialization;

namespace IXLAVO.RPC.Serialization
{
  public class DictionarySerializationSurrogate : ISerializationSurrogate
  {
    public DictionarySerializationSurrogate()
    {
    }

    public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
    {
      IDictionary objDict = (IDictionary)obj;

      // Keys and values alternate, so {a:1, b:2} becomes [a, 1, b, 2], an array twice the
      // dictionary's count.
      object[] tmpArgs = new object[objDict.Count*2];
      int i = 0;
      foreach (var curKey in objDict.Keys)
      {
        tmpArgs[i++] = curKey;
        tmpArgs[i++] = objDict[curKey];
      }

      info.AddValue("args", tmpArgs);
    }

    public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
      IDictionary objDict = (IDictionary)obj;
      // The formatter passes in an uninitialized instance. Invoking the parameterless constructor
      // on that same object initializes it so that Add works, which means the type needs a public
      // parameterless constructor.
      obj.GetType().GetConstructor(Type.EmptyTypes).Invoke(obj, null);

      object[] tmpKVObjs = (object[])info.GetValue("args", typeof(object[]));
      int i = 0;

      // Reads pairs two at a time, with the key evaluated before the value. A trailing element
      // without a partner is ignored, so [a, 1, b] restores only {a:1}.
      while (i + 1 < tmpKVObjs.Length)
      {
        objDict.Add (tmpKVObjs[i++], tmpKVObjs[i++]);
      }

      return objDict;
    }
  }

  [Serializable]
  internal sealed class InterfaceProxyPlaceholder
  {
    /// <summary>
    /// Stores the assembly-qualified host type name exactly as the sending surrogate recorded it.
    /// </summary>
    private string m_strHostTypeName;
    private string[] m_sharedInterfaceNames;
    private Guid m_hostObjectHandle;

    public InterfaceProxyPlaceholder(string strHostTypeName, string[] sharedInterfaceNames, Guid hostObjectHandle)
    {
      m_strHostTypeName = strHostTypeName;
      m_sharedInterfaceNames = sharedInterfaceNames;
      m_hostObjectHandle = hostObjectHandle;
    }

    public string HostTypeName
    {
      get
      {
        return m_strHostTypeName;
      }

      set
      {
        m_strHostTypeName = value;
      }
    }

    public string[] SharedInterfaceNames
    {
      get
      {
        return m_sharedInterfaceNames;
      }

      set
      {
        m_sharedInterfaceNames = value;
      }
    }

    public Guid HostObjectHandle
    {
      get
      {
        return m_hostObjectHandle;
      }

      set
      {
        m_hostObjectHandle = value;
      }
    }
  }
}
