using System;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;
using System.Reflection.Emit;

using IXLAVO.RPC;
using IXLAVO.RPC.Client;

using IXLAVO.Util;

namespace IXLAVO.RPC.DynamicProxy
{
	/// <summary>
	/// Builds the various types of dynamic communications layer proxy classes.
	/// </summary>
	public class ProxyTypeBuilder
	{
		private readonly string m_strHostTypename;
		private readonly Type[] m_interfaceTypes;

		private readonly ModuleBuilder m_moduleBuilder;
		private readonly TypeBuilder m_typeBuilder;

		public ProxyTypeBuilder(ModuleBuilder moduleBuilder, Type interfaceType) :
			this(moduleBuilder, new Type[] { interfaceType }, null)
		{ }

		private readonly Dictionary<Type, Type> m_dictHandledInterfaces = new Dictionary<Type, Type>();
		private readonly Dictionary<Type, Type> m_dictHandledEventInterfaces = new Dictionary<Type, Type>();

		public ProxyTypeBuilder(ModuleBuilder moduleBuilder, Type[] interfaceTypes, string strHostTypename)
		{
			m_moduleBuilder = moduleBuilder;
			m_interfaceTypes = interfaceTypes;
			m_strHostTypename = strHostTypename;

			// note: this falls back to the first interface's name if strHostTypeName is null
			m_typeBuilder = CreateTypeBuilder();
		}

		/// <summary>
		/// Creates the proxy type builder inherited from IProxyType and re-implementing the given interfaces
		/// This is used to create dynamic remote object proxy interface implementation classes.
		/// </summary>
		/// <returns>A reference to the dyanmic assembly's TypeBuilder for this object's interface type.</returns>
		protected TypeBuilder CreateTypeBuilder()
		{
			// When no host type name is given, the first interface's full name sets the proxy type
			// name, so callers passing only one interface get one proxy type per interface. For
			// example, "Foo.IBar" gives "DynamicCommunicationProxy_Foo.IBar".
			string strHostBase = m_strHostTypename ?? m_interfaceTypes[0].FullName;
			string strHostTypeName = string.Format("DynamicCommunicationProxy_{0}", strHostBase);

			// The type derives from BaseProxyType so the generated bodies can call its non-public
			// RegisterEvent, UnRegisterEvent, InvokeServerMethod, InvokeServerMethodNoReturn and
			// SendToServer members. Listing the interfaces here obliges every one of their members
			// to get a body before GetProxyType is called.
			return m_moduleBuilder.DefineType(
				strHostTypeName,
				System.Reflection.TypeAttributes.NotPublic,
				typeof(BaseProxyType),
				m_interfaceTypes);
		}

		/// <summary>
		/// This generates a proxy constructor matching BaseProxyType's constructor.
		/// </summary>
		public void GenerateProxyConstructor()
		{
			// These parameter types must match a BaseProxyType constructor exactly. ProxyCache
			// relies on this when it creates instances with (connection, guid) through Activator.
			Type[] ptypes = new Type[] { typeof(IClientConnection), typeof(Guid) };

			ConstructorBuilder cb =
				m_typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, ptypes);

			ILGenerator ilgen = cb.GetILGenerator();

			ConstructorInfo ciBase = typeof(BaseProxyType).GetConstructor(ptypes);

			if (null == ciBase)
			{
				throw new InvalidOperationException("DynamicProxy framework didn't find proxy constructor");
			}

			// Call the base (BaseProxyType) constructor.
			ilgen.Emit(OpCodes.Ldarg_0);
			// Argument 1 is the connection and argument 2 the host GUID. They are forwarded
			// unchanged and in the same order as ptypes.
			ilgen.Emit(OpCodes.Ldarg_1);
			ilgen.Emit(OpCodes.Ldarg_2);
			ilgen.Emit(OpCodes.Call, ciBase);

			ilgen.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// This ensures that all the interface methods of all our interfaces are implemented.
		/// </summary>
		public void GenerateInterfaceMethods()
		{
			foreach (Type iType in m_interfaceTypes)
			{
				GenerateInterfaceMethods(iType);
			}
		}

		protected void GenerateInterfaceMethods(Type interfaceType)
		{
			if (!interfaceType.IsInterface)
			{
				throw new ArgumentException("GenerateInterfaceMethods argument must be an interface!");
			}

			if (interfaceType.ContainsGenericParameters)
			{
				throw new NotImplementedException("TODO: Generic method/interfaces...");
			}

			// The same base interface can be reached through several derived interfaces. This
			// guard stops a second DefineMethod for the same signature, which would fail when the
			// type is created.
			if (m_dictHandledInterfaces.ContainsKey(interfaceType))
			{
				return;
			}
			m_dictHandledInterfaces.Add(interfaceType, interfaceType);

			// Generate all interface methods.
			foreach (MethodInfo mInfo in interfaceType.GetMethods())
			{
				// Ignore methods reserved by the implementation.
				if (mInfo.IsSpecialName && (mInfo.Name.StartsWith("add_") || mInfo.Name.StartsWith("remove_")))
				{
					// handled separately (not stub methods)
					continue;
				}

				ParameterInfo[] paramInfo = mInfo.GetParameters();
				Type[] parameterTypes = new Type[paramInfo.Length];

				// Only the names of the generic arguments are kept. The proxy method redefines its
				// own generic parameters from these names.
				Type[] genericTypes = mInfo.GetGenericArguments();
				string[] genericTypeStrings = new string[genericTypes.Length];

				for (int typeIndex = 0; typeIndex < genericTypes.Length; typeIndex++)
				{
					genericTypeStrings[typeIndex] = genericTypes[typeIndex].Name;
				}

				for (int i = 0; i < parameterTypes.Length; i++)
				{
					parameterTypes[i] = paramInfo[i].ParameterType;
				}

				// Virtual plus HideBySig with the interface's name and signature lets the runtime
				// map this public method onto the interface slot without an explicit override.
				MethodBuilder mb = m_typeBuilder.DefineMethod(
					mInfo.Name,
					MethodAttributes.Public |
					MethodAttributes.Virtual |
					MethodAttributes.HideBySig,
					mInfo.ReturnType,
					parameterTypes);

				if (typeof(void) == mInfo.ReturnType)
				{
					// Only void methods can be asynchronous. A method marked Asynchronous that
					// returns a value still goes through the waiting InvokeServerMethod path.
					bool bIsAsync = AttributeHelper.HasCustomAttribute<AsynchronousAttribute>(mInfo, false);
					GenerateVoidProxyMethod(mb, parameterTypes, genericTypeStrings, bIsAsync);
				}
				else
				{
					GenerateProxyMethod(mb, mInfo.ReturnType, parameterTypes, genericTypeStrings);
				}
			}

			// GetMethods on an interface does not return members inherited from its base
			// interfaces, so those are walked recursively. The handled-interface dictionary ends
			// the recursion on shared bases.
			foreach (Type baseInterfaceType in interfaceType.GetInterfaces())
			{
				GenerateInterfaceMethods(baseInterfaceType);
			}
		}

		/// <summary>
		/// This ensures that we've implemented the add/remove event handler methods for all our interfaces' events.
		/// </summary>
		public void GenerateEventImplementations()
		{
			foreach (Type iType in m_interfaceTypes)
			{
				GenerateEventImplementations(iType);
			}
		}

		public void GenerateEventImplementations(Type interfaceType)
		{
			if (!interfaceType.IsInterface)
			{
				throw new ArgumentException("GenerateInterfaceMethods argument must be an interface!");
			}

			// A base interface reached through several derived interfaces gets its event
			// accessors only once.
			if (m_dictHandledEventInterfaces.ContainsKey(interfaceType))
			{
				return;
			}
			m_dictHandledEventInterfaces.Add(interfaceType, interfaceType);

			// GetEvents on an interface returns only the events it declares. Events declared on
			// base interfaces are handled by the walk over base interfaces below.
			foreach (EventInfo eInfo in interfaceType.GetEvents())
			{
				Type type = eInfo.EventHandlerType;

				// FireEvent looks this field up by the name "m_delegate_" plus the event name.
				// Both sides must keep that naming in step.
				FieldBuilder fb = m_typeBuilder.DefineField(
					"m_delegate_" + eInfo.Name,
					type,
					FieldAttributes.Private);

				MethodInfo mi = eInfo.GetAddMethod();
				MethodInfo rmi = eInfo.GetRemoveMethod();

				// NewSlot together with Virtual gives the accessor its own slot, which is then
				// matched to the interface's add method by name and signature.
				MethodBuilder mb = m_typeBuilder.DefineMethod(
					mi.Name,
					MethodAttributes.Public |
					MethodAttributes.SpecialName |
					MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
					mi.ReturnType,
					new Type[] { type });

				MethodBuilder rmb = m_typeBuilder.DefineMethod(
					rmi.Name,
					MethodAttributes.Public |
					MethodAttributes.SpecialName |
					MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
					rmi.ReturnType,
					new Type[] { type });

				// Each event gets its own private delegate field that both accessors share.
				GenerateEventAddMethod(eInfo.Name, mb, fb, type);
				GenerateEventSubMethod(eInfo.Name, rmb, fb, type);
			}

			foreach (Type baseInterfaceType in interfaceType.GetInterfaces())
			{
				GenerateEventImplementations(baseInterfaceType);
			}
		}

		/// <summary>
		/// This generates the special-named __add_eventname() method.
		/// </summary>
		/// <param name="strEventName">The name of the event.</param>
		/// <param name="mb">The method builder object that we will use to create the add method.</param>
		/// <param name="fldDelegate">The field info for the field that the delegate will be stored in.</param>
		/// <param name="delegateType">The delegate type of the delegate field</param>
		protected void GenerateEventAddMethod(string strEventName, MethodBuilder mb, FieldInfo fldDelegate, Type delegateType)
		{
			ILGenerator ilgen = mb.GetILGenerator();
			Label iOne = ilgen.DefineLabel();

			// if (m_delegate_eventname != null) skip the following code to add a subscription...
			ilgen.Emit(OpCodes.Ldnull);
			// The comparison pushes 1 only when the field is still null. Brfalse therefore skips
			// RegisterEvent whenever a handler already exists, so the server is asked to register
			// only for the first local subscriber.
			ilgen.Emit(OpCodes.Ldarg_0);
			ilgen.Emit(OpCodes.Ldfld, fldDelegate);
			ilgen.Emit(OpCodes.Ceq);
			ilgen.Emit(OpCodes.Brfalse_S, iOne);
			ilgen.Emit(OpCodes.Ldarg_0);
			ilgen.Emit(OpCodes.Ldstr, strEventName);
			MethodInfo meth;
			meth = typeof(BaseProxyType).GetMethod("OnFirstSubscribeEvent", BindingFlags.Instance | BindingFlags.NonPublic);
			ilgen.Emit(OpCodes.Call, meth);
			// Registration happens before the handler is combined in. The field is still null at
			// the check, and the first subscriber triggers registration.
			ilgen.MarkLabel(iOne);

			// m_field_eventName = (cast) Delegate.Combine(m_field_eventName, eventInfo.EventHandlerType)
			ilgen.Emit(OpCodes.Ldarg_0);
			// Dup keeps "this" on the stack twice, once for the field load and once as the target
			// of the Stfld below.
			ilgen.Emit(OpCodes.Dup);
			ilgen.Emit(OpCodes.Ldfld, fldDelegate);
			ilgen.Emit(OpCodes.Ldarg_1);
			meth = typeof(Delegate).GetMethod("Combine", new Type[] { typeof(Delegate), typeof(Delegate) });
			ilgen.Emit(OpCodes.Call, meth);
			// Delegate.Combine returns the base Delegate type, so a cast back to the event's
			// delegate type is needed before storing it in the typed field.
			ilgen.Emit(OpCodes.Castclass, delegateType);
			ilgen.Emit(OpCodes.Stfld, fldDelegate);

			ilgen.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// This generates the special-named __remove_eventname() method.
		/// </summary>
		/// <param name="strEventName">The name of the event.</param>
		/// <param name="mb">The method builder object that we will use to create the add method.</param>
		/// <param name="fldDelegate">The field info for the field that the delegate will be stored in.</param>
		/// <param name="delegateType">The delegate type of the delegate field</param>
		protected void GenerateEventSubMethod(string strEventName, MethodBuilder mb, FieldInfo fldDelegate, Type delegateType)
		{
			ILGenerator ilgen = mb.GetILGenerator();
			Label iOne = ilgen.DefineLabel();

			// m_field_eventName = (cast) Delegate.remove(m_field_eventName, eventInfo.EventHandlerType)
			ilgen.Emit(OpCodes.Ldarg_0);
			// Removing the handler comes first here, the reverse of the add path. The null check
			// below then sees the state after removal.
			ilgen.Emit(OpCodes.Dup);
			ilgen.Emit(OpCodes.Ldfld, fldDelegate);
			ilgen.Emit(OpCodes.Ldarg_1);
			MethodInfo meth;
			meth = typeof(Delegate).GetMethod("Remove", new Type[] { typeof(Delegate), typeof(Delegate) });
			ilgen.Emit(OpCodes.Call, meth);
			ilgen.Emit(OpCodes.Castclass, delegateType);
			ilgen.Emit(OpCodes.Stfld, fldDelegate);

			// if (m_delegate_eventname != null) skip the following code to remove the subscription...
			ilgen.Emit(OpCodes.Ldnull);
			ilgen.Emit(OpCodes.Ldarg_0);
			ilgen.Emit(OpCodes.Ldfld, fldDelegate);
			ilgen.Emit(OpCodes.Ceq);
			// UnRegisterEvent is called only once the last local handler is gone. Removing a
			// handler that was never added leaves the field as it was.
			ilgen.Emit(OpCodes.Brfalse, iOne);
			ilgen.Emit(OpCodes.Ldarg_0);
			ilgen.Emit(OpCodes.Ldstr, strEventName);
			meth = typeof(BaseProxyType).GetMethod("OnLastUnsubscribeEvent", BindingFlags.Instance | BindingFlags.NonPublic);
			ilgen.Emit(OpCodes.Call, meth);
			ilgen.MarkLabel(iOne);

			ilgen.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// This generates the actual code for the proxy methods.
		/// </summary>
		/// <param name="mb">The method builder associated with this method.</param>
		/// <param name="tyRetVal">The return type of this method.</param>
		/// <param name="parameterTypes">An array of the types of this methods parameters.</param>
		/// <param name="genericParamNames">The generic type parameters for this method.</param>
		protected void GenerateProxyMethod(MethodBuilder mb, Type tyRetVal, Type[] parameterTypes, string[] genericParamNames)
		{
			ILGenerator ilgen = mb.GetILGenerator();

			// The local has the method's return type, so the generic InvokeServerMethod result can
			// be stored without a cast.
			LocalBuilder locRetVal = ilgen.DeclareLocal(tyRetVal);
			LocalBuilder locParams = ilgen.DeclareLocal(typeof(object[]));
			LocalBuilder locParamTypes = ilgen.DeclareLocal(typeof(Type[]));
			LocalBuilder locGenericTypes = ilgen.DeclareLocal(typeof(object[]));

			GenericTypeParameterBuilder[] genericTypes = null;

			if (genericParamNames.Length == 0)
			{
				genericTypes = new GenericTypeParameterBuilder[0];
			}
			else
			{
				// Generic parameters must be defined before any IL refers to them. The Ldtoken
				// calls below load the method's own type parameters, so the server receives the
				// concrete types chosen at each call.
				genericTypes = mb.DefineGenericParameters(genericParamNames);
			}

			// declare array of type such that it can hold each runtime generic type

			ilgen.Emit(OpCodes.Ldc_I4, genericTypes.Length);
			ilgen.Emit(OpCodes.Newarr, typeof(Type));
			ilgen.Emit(OpCodes.Stloc, locGenericTypes);

			// dynamically retrieve each type object to place into the array at run time

			MethodInfo meth = typeof(Type).GetMethod("GetTypeFromHandle");

			for (int genTypeIndex = 0; genTypeIndex < genericTypes.Length; genTypeIndex++)
			{
				ilgen.Emit(OpCodes.Ldloc, locGenericTypes);
				ilgen.Emit(OpCodes.Ldc_I4, genTypeIndex);
				ilgen.Emit(OpCodes.Ldtoken, genericTypes[genTypeIndex]);
				ilgen.Emit(OpCodes.Call, meth);
				ilgen.Emit(OpCodes.Stelem_Ref);
			}

			// build parameters that will be sent to the system
			int nParams = parameterTypes.Length;

			// initialize the local parameter artifacts
			ilgen.Emit(OpCodes.Ldarg_0);
			// "this" and the method name are pushed now and stay on the evaluation stack under the
			// arrays built next. They become the first two arguments of the call at the end.
			ilgen.Emit(OpCodes.Ldstr, mb.Name);
			ilgen.Emit(OpCodes.Ldc_I4, nParams);
			ilgen.Emit(OpCodes.Newarr, typeof(object));
			ilgen.Emit(OpCodes.Stloc, locParams);

			ilgen.Emit(OpCodes.Ldc_I4, nParams);
			ilgen.Emit(OpCodes.Newarr, typeof(object));
			ilgen.Emit(OpCodes.Stloc, locParamTypes);

			// copy the parameters into the object[] for our proxy method and serialize value types
			for (int parmIndex = 0; parmIndex < nParams; parmIndex++)
			{
				// set the serialize-able parameter type
				ilgen.Emit(OpCodes.Ldloc, locParamTypes);
				ilgen.Emit(OpCodes.Ldc_I4, parmIndex);
				// The declared parameter type is sent alongside each value, so the type is still
				// known when the value is null.
				ilgen.Emit(OpCodes.Ldtoken, parameterTypes[parmIndex]);
				ilgen.Emit(OpCodes.Call, meth);
				ilgen.Emit(OpCodes.Stelem_Ref);

				// set the serialize-able parameter object
				ilgen.Emit(OpCodes.Ldloc, locParams);
				ilgen.Emit(OpCodes.Ldc_I4, parmIndex);
				// Ldarg starts at 1 because argument 0 is "this". Parameter index 0 is IL argument
				// 1.
				ilgen.Emit(OpCodes.Ldarg, (short)(parmIndex + 1));

				if (parameterTypes[parmIndex].IsValueType)
				{
					// Value types must be boxed before they go into the object array. Reference
					// types are stored as they are.
					ilgen.Emit(OpCodes.Box, parameterTypes[parmIndex]);
				}

				ilgen.Emit(OpCodes.Stelem_Ref);
			}

			// Load all the arguments to InvokeServerMethod on the evaluation stack.
			ilgen.Emit(OpCodes.Ldloc, locParams);       // object[] hostParams
			ilgen.Emit(OpCodes.Ldloc, locParamTypes);   // Type[] paramTypes
			ilgen.Emit(OpCodes.Ldloc, locGenericTypes); // Type[] genericTypes

			MethodInfo mInvokeMethod = typeof(BaseProxyType).GetMethod("OnMethodCall",
				BindingFlags.Instance | BindingFlags.NonPublic);

			// InvokeServerMethod is generic in its result and is closed here over the interface
			// method's return type.
			mInvokeMethod = mInvokeMethod.MakeGenericMethod(new Type[] { tyRetVal });
			ilgen.Emit(OpCodes.Callvirt, mInvokeMethod);
			ilgen.Emit(OpCodes.Stloc, locRetVal);

			// Return result.
			ilgen.Emit(OpCodes.Ldloc, locRetVal);
			ilgen.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// This generates the actual code for _void_ proxy methods.
		/// </summary>
		/// <param name="mb">The method builder associated with this method.</param>
		/// <param name="parameterTypes">An array of the types of this methods parameters.</param>
		/// <param name="genericParamNames">The generic type parameters for this method.</param>
		/// <param name="bIsAsynchronous">A flag that determines if this is an asynchronous method.</param>
		protected void GenerateVoidProxyMethod(MethodBuilder mb, Type[] parameterTypes, string[] genericParamNames, bool bIsAsynchronous)
		{
			ILGenerator ilgen = mb.GetILGenerator();

			LocalBuilder locParams = ilgen.DeclareLocal(typeof(object[]));
			LocalBuilder locParamTypes = ilgen.DeclareLocal(typeof(Type[]));
			LocalBuilder locGenericTypes = ilgen.DeclareLocal(typeof(object[]));

			GenericTypeParameterBuilder[] genericTypes = null;

			if (genericParamNames.Length == 0)
			{
				genericTypes = new GenericTypeParameterBuilder[0];
			}
			else
			{
				genericTypes = mb.DefineGenericParameters(genericParamNames);
			}

			// declare array of type such that it can hold each runtime generic type

			ilgen.Emit(OpCodes.Ldc_I4, genericTypes.Length);
			ilgen.Emit(OpCodes.Newarr, typeof(Type));
			ilgen.Emit(OpCodes.Stloc, locGenericTypes);

			// dynamically retrieve each type object to place into the array at run time

			MethodInfo meth = typeof(Type).GetMethod("GetTypeFromHandle");

			for (int genTypeIndex = 0; genTypeIndex < genericTypes.Length; genTypeIndex++)
			{
				ilgen.Emit(OpCodes.Ldloc, locGenericTypes);
				ilgen.Emit(OpCodes.Ldc_I4, genTypeIndex);
				ilgen.Emit(OpCodes.Ldtoken, genericTypes[genTypeIndex]);
				ilgen.Emit(OpCodes.Call, meth);
				ilgen.Emit(OpCodes.Stelem_Ref);
			}

			// build parameters that will be sent to the system
			int nParams = parameterTypes.Length;

			// initialize the local parameter artifacts
			ilgen.Emit(OpCodes.Ldarg_0);
			ilgen.Emit(OpCodes.Ldstr, mb.Name);
			ilgen.Emit(OpCodes.Ldc_I4, nParams);
			ilgen.Emit(OpCodes.Newarr, typeof(object));
			ilgen.Emit(OpCodes.Stloc, locParams);

			ilgen.Emit(OpCodes.Ldc_I4, nParams);
			ilgen.Emit(OpCodes.Newarr, typeof(object));
			ilgen.Emit(OpCodes.Stloc, locParamTypes);

			// copy the parameters into the object[] for our proxy method and serialize value types
			for (int parmIndex = 0; parmIndex < nParams; parmIndex++)
			{
				// set the serialize-able parameter type
				ilgen.Emit(OpCodes.Ldloc, locParamTypes);
				ilgen.Emit(OpCodes.Ldc_I4, parmIndex);
				ilgen.Emit(OpCodes.Ldtoken, parameterTypes[parmIndex]);
				ilgen.Emit(OpCodes.Call, meth);
				ilgen.Emit(OpCodes.Stelem_Ref);

				// set the serialize-able parameter object
				ilgen.Emit(OpCodes.Ldloc, locParams);
				ilgen.Emit(OpCodes.Ldc_I4, parmIndex);
				ilgen.Emit(OpCodes.Ldarg, (short)(parmIndex + 1));

				if (parameterTypes[parmIndex].IsValueType)
				{
					ilgen.Emit(OpCodes.Box, parameterTypes[parmIndex]);
				}

				ilgen.Emit(OpCodes.Stelem_Ref);
			}

			// Load all the arguments to InvokeServerMethod on the evaluation stack.
			ilgen.Emit(OpCodes.Ldloc, locParams);       // object[] hostParams
			ilgen.Emit(OpCodes.Ldloc, locParamTypes);   // Type[] paramTypes
			ilgen.Emit(OpCodes.Ldloc, locGenericTypes); // Type[] genericTypes

			// note: this method does NOT return _anything_, even though it's compatible with the other one that does.
			MethodInfo miInvokeMethod = typeof(BaseProxyType).GetMethod(
				bIsAsynchronous ? "OnAsyncVoidMethodCall" : "OnVoidMethodCall",
				BindingFlags.Instance | BindingFlags.NonPublic);

			ilgen.Emit(OpCodes.Callvirt, miInvokeMethod);

			ilgen.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// This method returns a reference to the newly created proxy type.
		/// </summary>
		/// <returns>A reference to the Type that represents the dynamic proxy.</returns>
		public Type GetProxyType()
		{
			// This seals the type. No more members can be defined through this builder afterwards.
			return m_typeBuilder.CreateTypeInfo().AsType();
		}
	}
}
