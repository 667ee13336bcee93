/*
 * Connects the two halves of object sharing. On the host side, RemoteObjectSurrogateSelector
 * catches any object that implements IRPCInterface or IRemotableObject. RemoteObjectSurrogate then
 * registers that object with the HostSession and writes its type name, its shared interface names
 * and its handle under the placeholder type. On the receiving side, PlaceholderSurrogateSelector
 * catches that placeholder type, and InterfaceProxyPlaceholderSurrogate turns the recorded data
 * into a proxy from the ProxyCache. The field keys written and read must stay identical on both
 * sides.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Collections.Generic;

using IXLAVO.RPC;
using IXLAVO.RPC.Serialization;

namespace Support
{
  internal sealed class PlaceholderSurrogateSelector : SurrogateSelectorBase
  {
    private ProxyCache m_proxyCache;

    public PlaceholderSurrogateSelector(ProxyCache proxyCache)
    {
      m_proxyCache = proxyCache;
    }

    public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
    {
      if (type == null)
      {
        throw new ArgumentNullException("type");
      }

      // The out parameter must be set on every path. The base call below overwrites it for types
      // this selector does not handle.
      selector = this;

      if (type == typeof(InterfaceProxyPlaceholder))
      {
        return new InterfaceProxyPlaceholderSurrogate(m_proxyCache);
      }

      return base.GetSurrogate(type, context, out selector);
    }
  }

  internal sealed class RemoteObjectSurrogateSelector : SurrogateSelectorBase
  {
    private HostSession m_hostSession;

    internal RemoteObjectSurrogateSelector(HostSession hostSession)
    {
      m_hostSession = hostSession;
    }

    public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
    {
      if (type == null)
      {
        throw new ArgumentNullException("type");
      }

      selector = this;

      // Matches classes that implement either interface, and also the interfaces themselves.
      if (typeof(IRPCInterface).IsAssignableFrom(type) ||
        typeof(IRemotableObject).IsAssignableFrom(type))
      {
        return new RemoteObjectSurrogate(m_hostSession);
      }

      return base.GetSurrogate(type, context, out selector);
    }
  }

  internal sealed class InterfaceProxyPlaceholderSurrogate : ISerializationSurrogate
  {
    private ProxyCache m_proxyCache;

    public InterfaceProxyPlaceholderSurrogate(ProxyCache proxyCache)
    {
      m_proxyCache = proxyCache;
    }

    public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
    {
      // This surrogate is installed only for reading, so writing a placeholder through it is
      // treated as an error.
      throw new Exception("RPCProxyHandlerSurrogate must never serialize anything!");
    }

    public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
      InterfaceProxyPlaceholder placeholder = (InterfaceProxyPlaceholder)obj;

      placeholder.HostTypeName = info.GetString("HostTypeName");
      // Assembly-qualified names begin with the full type name, so this drops IRemotableObject
      // itself. The sending side includes it because IsAssignableFrom matches an interface to
      // itself.
      placeholder.SharedInterfaceNames = 
        ((string[])info.GetValue("SharedInterfaces", typeof(string[])))
        .Where(x => !x.StartsWith(typeof(IRemotableObject).FullName)).ToArray();
      placeholder.HostObjectHandle = (Guid)info.GetValue("HostObjectHandle", typeof(Guid));

      Type[] sharedInterfaceTypes = new Type[placeholder.SharedInterfaceNames.Length];
      for (int i = 0; i < sharedInterfaceTypes.Length; ++i)
      {
        // Type.GetType returns null for a name that cannot be resolved here, and that null is
        // passed on to the proxy cache.
        sharedInterfaceTypes[i] = Type.GetType(placeholder.SharedInterfaceNames[i]);
      }

      // The returned proxy replaces the placeholder in the deserialized graph, so callers receive
      // the proxy rather than an InterfaceProxyPlaceholder.
      return m_proxyCache.GetOrCreateProxy(
        placeholder.HostTypeName,
        sharedInterfaceTypes,
        placeholder.HostObjectHandle
      );
    }
  }

  internal sealed class RemoteObjectSurrogate : ISerializationSurrogate
  {
    private HostSession m_hostSession;

    public RemoteObjectSurrogate(HostSession hostSession)
    {
      m_hostSession = hostSession;
    }

    private string[] GetSharedTypeNames(Type[] interfaces)
    {
      List<string> ret = new List<string>();

      foreach (var curInterface in interfaces)
      {
        if (typeof(IRPCInterface).IsAssignableFrom(curInterface) || 
          typeof(IRemotableObject).IsAssignableFrom(curInterface))
        {
          ret.Add(curInterface.AssemblyQualifiedName);
        }
      }

      return ret.ToArray();
    }

    public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
    {
      Type objType = obj.GetType();

      // Every serialization of the object goes through RegisterObject, and the handle it returns
      // is written as HostObjectHandle.
      var handle = m_hostSession.RegisterObject(obj);

      InterfaceProxyPlaceholder placeholder = new InterfaceProxyPlaceholder(
        objType.AssemblyQualifiedName,
        GetSharedTypeNames(objType.GetInterfaces()),
        handle
      );
      info.AddValue("HostTypeName", placeholder.HostTypeName);
      info.AddValue("SharedInterfaces", placeholder.SharedInterfaceNames);
      info.AddValue("HostObjectHandle", placeholder.HostObjectHandle);
      // SetType makes the stream record InterfaceProxyPlaceholder instead of the host type, so the
      // receiving side's placeholder selector picks the entry up.
      info.SetType(typeof(InterfaceProxyPlaceholder));
    }

    public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
      // Objects arrive as placeholders and never in this form, so this direction returns nothing.
      return null;
    }
  }
}
