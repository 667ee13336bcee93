/*
 * Defines the serializable messages that the RPC client and server exchange: keepalives, interface
 * requests, object releases, event subscriptions and raises, method invocations and their replies.
 * Every message gets a fresh Guid when it is constructed, and a reply refers back to its
 * invocation through that Guid. Messages are dispatched by double dispatch: the receiver calls
 * Accept, and the message calls the one handler method that matches its own type. Adding a message
 * kind therefore means adding both a subclass and a handler method. Arguments, results and
 * exceptions travel as plain object fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Support;

namespace IXLAVO.RPC.Protocol
{
  /// <summary>
  /// This serializable class is the parent class for the basic unit of communication 
  /// between the RPC client and server.  These NetObjects describe one complete
  /// "action" between the client and the server and are dispatched to a
  /// protocol message handler.
  /// </summary>
  [Serializable]
  public abstract class NetObject
  {
    /// <summary>
    /// Identity of this message. It is assigned once in the constructor and is only readable
    /// afterwards, so a reply can name the request it answers.
    /// </summary>
    protected Guid m_ID;

    /// <summary>
    /// Each subclass implements this by calling the single handler method for its own type. Because
    /// it is internal, only code in this assembly can dispatch a message.
    /// </summary>
    internal abstract void Accept(IProtocolMessageHandler handler);

    public NetObject()
    {
      // A new Guid per instance, so two messages never share an ID even when their contents are
      // identical.
      m_ID = Guid.NewGuid();
    }

    public Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    /// <summary>
    /// Returns only the runtime type name, for example "NetConnectionKeepalive"; subclasses append
    /// their details to it.
    /// </summary>
    public override string ToString()
    {
      return GetType().Name;
    }
  }

  //// CONNECTION OBJECTS ////
  /// <summary>
  /// The NetObject class that keeps the connection alive.
  /// </summary>
  [Serializable]
  public class NetConnectionKeepalive : NetObject
  {
    public NetConnectionKeepalive()
    {
    }

    /// <summary>
    /// Calls no handler, so dispatching a keepalive has no further effect on the receiving side.
    /// </summary>
    internal override void Accept(IProtocolMessageHandler handler)
    {
    }
  }

  /// <summary>
  /// Used to request a host to return a user-specified interface
  /// for an internal host object.
  /// </summary>
  [Serializable]
  public class NetDefaultHandlerRequest : NetObject
  {
    private string m_strInterfaceName;
    private object[] m_oCreateParams;

    /// <summary>
    /// Chains to the two-argument constructor with null, so CreateParams stays null when only an
    /// interface name is given.
    /// </summary>
    public NetDefaultHandlerRequest(string strInterfaceName) : this(strInterfaceName, null)
    {
      m_strInterfaceName = strInterfaceName;
    }

    public NetDefaultHandlerRequest(string strInterfaceName, object[] oCreateParams)
    {
      m_strInterfaceName = strInterfaceName;
      m_oCreateParams = oCreateParams;
    }

    public string InterfaceTypeName
    {
      get
      {
        return m_strInterfaceName;
      }
      set
      {
        m_strInterfaceName = value;
      }
    }

    public object[] CreateParams
    {
      get
      {
        return m_oCreateParams;
      }
      set
      {
        m_oCreateParams = value;
      }
    }

    internal override void Accept(IProtocolMessageHandler handler)
    {
      handler.HandleDefaultHandlerRequest(this);
    }
  }

  //// INVOKATION OBJECTS ////
  /// <summary>
  /// Release the host-created object associated with the instance handle.
  /// Since the host has no way to know when the remote side stops
  /// using a certain instance of an interface or host object, 
  /// instances are released explicitly.
  /// </summary>
  [Serializable]
  public class NetReleaseSharedObject : NetObject
  {
    private Guid m_instanceHandle;

    public NetReleaseSharedObject(Guid instanceHandle)
    {
      m_instanceHandle = instanceHandle;
    }

    public Guid InstanceHandle
    {
      get
      {
        return m_instanceHandle;
      }
      set
      {
        m_instanceHandle = value;
      }
    }

    internal override void Accept(IProtocolMessageHandler handler)
    {
      handler.HandleReleaseSharedObject(this);
    }
  }

  /// <summary>
  /// Serves as the base type for the event related serializable classes,
  /// naming an event of a remote object instance.
  /// </summary>
  [Serializable]
  public abstract class NetReflectEventBase : NetObject
  {
    /// <summary>
    /// Identifies the remote instance that owns the event. Together with the event name, this is
    /// all that subscribe and unsubscribe messages carry.
    /// </summary>
    private Guid m_instanceId;
    private string m_strEventName;

    public NetReflectEventBase(Guid instanceId, string strEventName)
    {
      m_instanceId = instanceId;
      m_strEventName = strEventName;
    }

    public Guid InstanceId
    {
      get
      {
        return m_instanceId;
      }
      set
      {
        m_instanceId = value;
      }
    }

    public string EventName
    {
      get
      {
        return m_strEventName;
      }
      set
      {
        m_strEventName = value;
      }
    }

    /// <summary>
    /// Appends the event name, for example "NetEventSubscribe: Changed".
    /// </summary>
    public override string ToString()
    {
      return GetType().Name + ": " + m_strEventName;
    }
  }

  /// <summary>
  /// A NetEventRaise describes the raising of an event
  /// of a remote object on its proxy.
  /// </summary>
  [Serializable]
  public class NetEventRaise : NetReflectEventBase
  {
    private object[] m_args;

    /// <summary>
    /// args is stored as given, not copied, and it may be null.
    /// </summary>
    public NetEventRaise(Guid instanceId, string strEventName, object[] args) : base(instanceId, strEventName)
    {
      m_args = args;
    }

    /// <summary>
    /// The sender and event arguments of the raised event.  These are serialized
    /// for NetEventRaise Protocol objects.
    /// </summary>
    public object[] Args
    {
      get
      {
        return m_args;
      }
    }

    internal override void Accept(IProtocolMessageHandler handler)
    {
      handler.HandleEventRaise(this);
    }

    public override string ToString()
    {
      // With fewer than two entries there is no event-arguments slot and index 1 would be out of
      // range, so these messages print "null args" instead.
      if (m_args == null || m_args.Length < 2)
      {
        return "NetEventRaise: " + EventName + ": null args";
      }
      else
      {
        // Index 1 holds the event arguments, after the sender at index 0. A null entry there
        // prints as an empty string because of the null-conditional operator.
        return "NetEventRaise: " + EventName + ": " + m_args[1]?.ToString() + "";
      }
    }
  }

  /// <summary>
  /// An object used to indicate a subscription
  /// to an event of an object on the remote host.
  /// </summary>
  [Serializable]
  public class NetEventSubscribe : NetReflectEventBase
  {
    public NetEventSubscribe(Guid instanceId, string strEventName) : base(instanceId, strEventName)
    {
    }

    internal override void Accept(IProtocolMessageHandler handler)
    {
      handler.HandleEventSubscribe(this);
    }
  }

  /// <summary>
  /// An object used to indicate removal of a subscription
  /// to an event of an object on the remote host.
  /// </summary>
  [Serializable]
  public class NetEventUnsubscribe : NetReflectEventBase
  {
    public NetEventUnsubscribe(Guid instanceId, string strEventName)
      : base(instanceId, strEventName)
    {
    }

    internal override void Accept(IProtocolMessageHandler handler)
    {
      handler.HandleEventUnsubscribe(this);
    }
  }

  /// <summary>
  /// A method call object that indicates a method reference
  /// should be called with the specified args and return the
  /// result if it has return type.
  /// 
  /// This object is serializable and is indicative of
  /// a remoted method being called from the remote.
  /// 
  /// This is the initial request that indicates a method
  /// is to be invoked.
  /// </summary>
  [Serializable]
  public class NetMethodInvoke : NetObject
  {
    private Guid m_instanceId;
    private string m_strMethodName;
    private object[] m_arguments;
    /// <summary>
    /// Holds the declared types of the null arguments only, in argument order. Non-null arguments
    /// need no entry, because their runtime type is read from the value.
    /// </summary>
    private Type[] m_nullArgumentTypes;
    private Type[] m_genericParameters;

    /// <summary>
    /// Create a method invoke object, given the name of the method
    /// and the .NET types and values of its arguments.
    /// </summary>
    public NetMethodInvoke(Guid instanceId, string methodName, Type[] argumentTypes,
      object[] arguments, Type[] genericArguments)
    {
      m_instanceId = instanceId;
      m_strMethodName = methodName;

      m_arguments = arguments;
      m_genericParameters = genericArguments;

      // Records a declared type only where the value is null. Example: arguments [5, null, "x",
      // null] with argumentTypes [int, string, string, object] stores [string, object]. arguments
      // must be non-null, and argumentTypes must have an entry at every null position.
      List<Type> tmpNullArgumentTypes = new List<Type>();
      for (int i = 0; i < arguments.Length; ++i)
      {
        if (arguments[i] == null)
          tmpNullArgumentTypes.Add(argumentTypes[i]);
      }
      m_nullArgumentTypes = tmpNullArgumentTypes.ToArray();
    }

    /// <summary>
    /// Get the instance ID of the object to invoke.
    /// </summary>
    public Guid InstanceId
    {
      get
      {
        return m_instanceId;
      }
    }

    /// <summary>
    /// Get the method name.
    /// </summary>
    public string MethodName
    {
      get
      {
        return m_strMethodName;
      }
    }

    /// <summary>
    /// Get the method arguments.
    /// </summary>
    public object[] Arguments
    {
      get
      {
        return m_arguments;
      }
    }

    public Type[] ArgumentTypes
    {
      get
      {
        // Rebuilds the full type list by walking the arguments and consuming the stored null types
        // in order. Continuing the example gives [Int32, String, String, Object]. Non-null
        // arguments report their runtime type, which can be more derived than the declared
        // parameter type.
        Type[] ret = new Type[m_arguments.Length];

        int j = 0;
        for (int i = 0; i < ret.Length; ++i)
        {
          if (m_arguments[i] != null)
          {
            ret[i] = m_arguments[i].GetType();
          }
          else
          {
            ret[i] = m_nullArgumentTypes[j++];
          }
        }

        return ret;
      }
    }

    public Type[] GenericParameters
    {
      get
      {
        return m_genericParameters;
      }
    }

    public bool HasGenericParameters
    {
      get
      {
        // Reads Length directly, so it expects the constructor's generic argument array to be
        // non-null. An empty array means a non-generic call.
        return m_genericParameters.Length > 0;
      }
    }

    internal override void Accept(IProtocolMessageHandler handler)
    {
      handler.HandleMethodInvoke(this);
    }

    public override string ToString()
    {
      try
      {
        // Only the first two arguments are described, so the text stays bounded however many
        // arguments there are.
        string args = 
          m_arguments == null ? 
          "" : string.Join(", ", m_arguments.Take(2).Select(x => Util.DescribeObjectType(x)));
        
        return "NetMethodInvoke: " + m_strMethodName + ": " + args + "";
      }
      catch (Exception e)
      {
        // Any failure while describing the arguments falls back to the plain type name.
        return base.ToString();
      }
    }
  }

  /// <summary>
  /// This object is the reply to a method call request (ie. NetMethodInvoke);
  /// an unsuccessful invocation is sent as a NetExceptionThrow.
  /// </summary>
  [Serializable]
  public abstract class NetMethodReturn : NetObject
  {
    /// <summary>
    /// The ID of the NetMethodInvoke this answers, which lets the caller match the reply to its
    /// request.
    /// </summary>
    protected Guid m_requestId;

    public NetMethodReturn(Guid requestId)
    {
      m_requestId = requestId;
    }

    public Guid RequestId
    {
      get
      {
        return m_requestId;
      }
    }

    /// <summary>
    /// NetDefaultReply and NetExceptionThrow both dispatch here. One handler method therefore
    /// receives successful and failed replies alike and can tell them apart by runtime type.
    /// </summary>
    internal override void Accept(IProtocolMessageHandler handler)
    {
      handler.HandleMethodReturn(this);
    }
  }

  /// <summary>
  /// A response to the successful execution of a remoted method (NetMethodInvoke).
  /// </summary>
  [Serializable]
  public class NetDefaultReply : NetMethodReturn
  {
    protected object m_result;

    /// <summary>
    /// Default reply to a successful method execution.
    /// </summary>
    /// <param name="requestId">The ID of the NetMethodInvoke object.</param>
    /// <param name="result">The result of method execution.</param>
    public NetDefaultReply(Guid requestId, object result) : base(requestId)
    {
      m_result = result;
    }

    public object Result
    {
      get
      {
        return m_result;
      }
    }

    public override string ToString()
    {
      try
      {
        // A null result prints only the type name, without the ", Object:" part.
        if (m_result == null)
        {
          return base.ToString();
        }

        return String.Format("{0}, Object: {1}", (base.ToString()), Util.DescribeObjectType(m_result));
      }
      catch (Exception e)
      {
        return base.ToString();
      }
    }
  }

  /// <summary>
  /// A serializable object that indicates an exception was thrown
  /// by the host instead of having a successful method invocation.
  /// </summary>
  [Serializable]
  public class NetExceptionThrow : NetMethodReturn
  {
    private Exception m_exception;

    /// <summary>
    /// Excption on RPC side during method execution.<para/>
    /// Reports the exception back to the caller.
    /// </summary>
    /// <param name="requestId">The ID of the NetMethodInvoke object.</param>
    public NetExceptionThrow(Guid requestId, Exception e) : base(requestId)
    {
      // Invokes the looked-up method on the exception, with no arguments, before storing it. When
      // the lookup found nothing, the null-conditional operator skips the call.
      _Stack_trace_setter?.Invoke(e, null);
      m_exception = e;
    }

    /// <summary>
    /// Resolved once per type by reflection: a non-public instance method of Exception whose name
    /// comes from StringTable. It stays null if no such method exists.
    /// </summary>
    private static MethodInfo _Stack_trace_setter =
      typeof(Exception).GetMethod(StringTable.GetString(5559), BindingFlags.Instance | BindingFlags.NonPublic);

    public Exception Exception
    {
      get 
      { 
        return m_exception; 
      }
    }

    public override string ToString()
    {
      try
      {
        // A null exception gives an empty Msg part instead of throwing while reading Message.
        return String.Format("{0}, Exception: {1} Msg: {2}", 
          (base.ToString()), Util.DescribeObjectType(m_exception), (m_exception != null ? m_exception.Message : ""));
      }
      catch (Exception e)
      {
        return base.ToString();
      }
    }
  }
}
