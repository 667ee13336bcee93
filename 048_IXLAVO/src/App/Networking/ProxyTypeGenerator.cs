/*
 * Generates proxy classes at run time that derive from BaseProxyType, implement one or more
 * interfaces, and hand every call to the base class. ProxyTypeFactory checks the interfaces first.
 * Then, under a lock, it either returns the type cached for an identifier or drives a
 * ProxyTypeBuilder through the constructor, the interface methods, the interface events and
 * finally CreateProxyType, in that order. The builder defines the type as soon as it is
 * constructed and emits IL for each member. Methods pack their arguments and argument types into
 * arrays for InvokeMethod or InvokeAction. Events keep a private delegate field and tell the base
 * class when the first handler arrives and when the field becomes null again.
 */
namespace App.Networking {
	using System;
	using System.Collections.Generic;
	using System.Net.Sockets;
	using System.Reflection;
	using System.Reflection.Emit;
	using IXLAVO.RPC.DynamicProxy;

	/// <summary>
	/// Wraps a single TypeBuilder; every public emit step must run before CreateProxyType, because
	/// a baked type can no longer take new members.
	/// </summary>
	public class ProxyTypeBuilder
	{
		/// <summary>
		/// Source of the type name; when null, the full name of the first interface is used
		/// instead.
		/// </summary>
		private readonly string identifier;
		private readonly Type[] interfaceTypes;
		private readonly ModuleBuilder moduleBuilder;
		private readonly TypeBuilder typeBuilder;
		/// <summary>
		/// Single-interface shortcut that passes a null identifier, so the type is named after that
		/// interface.
		/// </summary>
		public ProxyTypeBuilder(ModuleBuilder moduleBuilder, Type interfaceType) : this(moduleBuilder, new Type[] { interfaceType }, null) { }

		/// <summary>
		/// Both dictionaries are used as sets, with each key mapped to itself, so an interface
		/// reached through several base-interface paths is implemented once; methods and events are
		/// tracked separately because their passes run separately.
		/// </summary>
		private readonly Dictionary<Type, Type> implementedInterfaces = new Dictionary<Type, Type>();
		private readonly Dictionary<Type, Type> implementedEventInterfaces = new Dictionary<Type, Type>();
		public ProxyTypeBuilder(ModuleBuilder moduleBuilder, Type[] interfaceTypes, string identifier)
		{
			this.moduleBuilder = moduleBuilder;
			this.interfaceTypes = interfaceTypes;
			this.identifier = identifier;

			// The type is defined right away, so every later emit step works on this one builder.
			typeBuilder = DefineProxyType();
		}

		protected TypeBuilder DefineProxyType()
		{
			// With a null identifier and an empty interface array, this indexing throws.
			string name = identifier; if (name == null) { name = interfaceTypes[0].FullName; }
			string baseName = name;
			// NotPublic keeps the generated class out of view outside the dynamic assembly; the
			// interfaces listed here are the ones whose members the later passes must supply.
			string typeName = string.Format(StringTable.GetString(6391), baseName);
			return moduleBuilder.DefineType(
				typeName,
				TypeAttributes.NotPublic,
				typeof(BaseProxyType), 
				interfaceTypes
			);
		}

		public void DefineDefaultConstructor()
		{ 
			// This signature must match a BaseProxyType constructor exactly, because the emitted
			// body only forwards to it.
			Type[] parameterTypes = new Type[2] { typeof(IObjectHost), typeof(Guid) };
			ILGenerator il = typeBuilder.DefineConstructor(
				MethodAttributes.Public,
				CallingConventions.Standard,
				parameterTypes
			).GetILGenerator();
			ConstructorInfo baseConstructor = typeof(BaseProxyType).GetConstructor(parameterTypes);
			if (null == baseConstructor)
				throw new InvalidOperationException(StringTable.GetString(6418));

			// Loads this, the host and the Guid in declaration order and calls the base
			// constructor; nothing else is initialised.
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Ldarg_2);
			il.Emit(OpCodes.Call, baseConstructor);
			il.Emit(OpCodes.Ret);
		}

		public void ImplementInterfaces()
		{
			foreach (var interfaceType in interfaceTypes)
			{
				ImplementInterface(interfaceType);
			}
		}
		protected void ImplementInterface(Type interfaceType) 
		{
			if (!interfaceType.IsInterface)
				throw new ArgumentException(StringTable.GetString(6596));
			// Only open generic interfaces are refused; generic methods on a closed interface are
			// handled below.
			if (interfaceType.ContainsGenericParameters)
				throw new NotImplementedException("does not support an interface with a generic definition.");

			// A base interface shared by two requested interfaces returns here on its second
			// visit.
			if (implementedInterfaces.ContainsKey(interfaceType))
				return;
			implementedInterfaces.Add(interfaceType, interfaceType);

			// GetMethods on an interface lists only its own members, so inherited ones come from
			// the recursion at the end; property accessors are not special-cased and are forwarded
			// like any other method.
			foreach (var methodInfo in interfaceType.GetMethods())
			{
				// Event accessors are skipped because ImplementInterfaceEvents emits them with a
				// backing field; without that pass, those interface methods would have no
				// implementation when the type is created.
				if (methodInfo.IsSpecialName && (methodInfo.Name.StartsWith("add_")
					|| methodInfo.Name.StartsWith("remove_")))
					continue;

				ParameterInfo[] parameters = methodInfo.GetParameters();
				Type[] parameterTypes = new Type[parameters.Length];
				// The type parameter names are copied so the emitted method declares the same
				// number of type parameters as the interface method.
				Type[] genericArguments = methodInfo.GetGenericArguments();
				string[] genericArgumentNames = new string[genericArguments.Length];

				for (int i = 0; i < genericArguments.Length; i++)
					genericArgumentNames[i] = genericArguments[i].Name;
				for (int i = 0; i < parameterTypes.Length; i++)
					parameterTypes[i] = parameters[i].ParameterType;
				
				// Family and FamANDAssem OR together to the Public access value, so with Virtual
				// the method fills the interface slot by name and signature, without an explicit
				// override mapping.
				MethodBuilder methodBuilder = typeBuilder.DefineMethod(
					methodInfo.Name,
					MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.Virtual | MethodAttributes.HideBySig,
					methodInfo.ReturnType,
					parameterTypes
				);
				// Void methods split on ExposedMethodAttribute: marked ones go to InvokeAction,
				// and the rest go through InvokeMethod<object> with the result dropped.
				if (typeof(void) == methodInfo.ReturnType)
				{
					bool isAction = AttributeHelper.HasAttribute<ExposedMethodAttribute>(methodInfo, false);
					EmitVoidMethodInvocation(methodBuilder, parameterTypes, genericArgumentNames, isAction);
				}
				else
					EmitMethodInvocation(methodBuilder, methodInfo.ReturnType, parameterTypes, genericArgumentNames);
			}

			// Recurses into each base interface, since their methods were not listed above.
			foreach (var baseInterfaceType in interfaceType.GetInterfaces())
			{
				ImplementInterface(baseInterfaceType);
			}
		}
		public void ImplementInterfaceEvents()
		{
			foreach (var interfaceType in interfaceTypes)
			{
				ImplementInterfaceEvents(interfaceType);
			}
		}
		public void ImplementInterfaceEvents(Type interfaceType) 
		{
			if (!interfaceType.IsInterface)
				throw new ArgumentException(StringTable.GetString(6596));

			if (implementedEventInterfaces.ContainsKey(interfaceType))
				return;
			implementedEventInterfaces.Add(interfaceType, interfaceType);

			foreach (EventInfo eventInfo in interfaceType.GetEvents())
			{
				Type eventHandlerType = eventInfo.EventHandlerType;
				// Holds the combined handlers for one event and starts as null; for example, an
				// event Changed gets a field named __Changed.
				FieldBuilder eventField = typeBuilder.DefineField("__" + eventInfo.Name, eventHandlerType, FieldAttributes.Private);

				MethodInfo addMethodInfo = eventInfo.GetAddMethod();
				MethodInfo removeMethodInfo = eventInfo.GetRemoveMethod();

				// Accessor names and return types are copied from the interface; the single
				// parameter is the handler delegate, and VtableLayoutMask has the same value as
				// NewSlot.
				MethodBuilder addMethodBuilder = typeBuilder.DefineMethod(
					addMethodInfo.Name,
					MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName,
					addMethodInfo.ReturnType,
					new Type[] { eventHandlerType }
				);
				MethodBuilder removeMethodBuilder = typeBuilder.DefineMethod(
					removeMethodInfo.Name,
					MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName,
					removeMethodInfo.ReturnType,
					new Type[] { eventHandlerType }
				);

				EmitEventAdd(eventInfo.Name, addMethodBuilder, eventField, eventHandlerType);
				EmitEventRemove(eventInfo.Name, removeMethodBuilder, eventField, eventHandlerType);
			}

			// GetEvents on an interface does not return inherited events, so each base interface
			// has to be handled as well.
			foreach (var baseInterfaceType in interfaceType.GetInterfaces())
			{
				ImplementInterfaceEvents(baseInterfaceType);
			}
		}

		/// <summary>
		/// Emits: if the field is null, call CreateEventDelegate(eventName) on the base, then set
		/// field = (T)Delegate.Combine(field, value); the base is told only when the first handler
		/// arrives, and later adds just combine.
		/// </summary>
		protected void EmitEventAdd(string eventName, MethodBuilder methodBuilder, FieldInfo eventField, Type eventHandlerType)
		{
			ILGenerator il = methodBuilder.GetILGenerator();
			Label createLabel = il.DefineLabel();
			il.Emit(OpCodes.Ldnull);
			il.Emit(OpCodes.Ldarg_0); // this.
			il.Emit(OpCodes.Ldfld, eventField); // event handler being constructed.
			// ceq pushes 1 when the field is null, so brfalse skips the creation call whenever a
			// handler already exists.
			il.Emit(OpCodes.Ceq); // if event handler == null equal to null, then create an event.
			il.Emit(OpCodes.Brfalse_S, createLabel);
			il.Emit(OpCodes.Ldarg_0); // this.
			il.Emit(OpCodes.Ldstr, eventName);
			MethodInfo method = typeof(BaseProxyType).GetMethod("CreateEventDelegate", BindingFlags.NonPublic | BindingFlags.Instance);
			il.Emit(OpCodes.Call, method);
			il.MarkLabel(createLabel);

			il.Emit(OpCodes.Ldarg_0); // this.
			// Dup keeps a second this on the stack for the final stfld, because ldfld consumes the
			// first.
			il.Emit(OpCodes.Dup);
			il.Emit(OpCodes.Ldfld, eventField); // make a copy of the delegate.  
			il.Emit(OpCodes.Ldarg_1); // get the other delegate passed in.
			MethodInfo combineMethod = typeof(Delegate).GetMethod("Combine", new Type[] { typeof(Delegate), typeof(Delegate) });
			il.Emit(OpCodes.Call, combineMethod);
			il.Emit(OpCodes.Castclass, eventHandlerType); // cast to the actual event type.
			il.Emit(OpCodes.Stfld, eventField); // set the event delegate.

			il.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// Emits field = (T)Delegate.Remove(field, value), then calls
		/// DestroyEventDelegate(eventName) if the field is now null. Removing the only handler
		/// therefore destroys, while removing a handler that was never added leaves the field and
		/// the base untouched. Since Delegate.Remove(null, x) returns null, removing from an empty
		/// event also calls DestroyEventDelegate.
		/// </summary>
		protected void EmitEventRemove(string eventName, MethodBuilder methodBuilder, FieldInfo eventField, Type eventHandlerType)
		{
			var il = methodBuilder.GetILGenerator();
			var destroyLabel = il.DefineLabel();
			il.Emit(OpCodes.Ldarg_0); // this.
			il.Emit(OpCodes.Dup);
			il.Emit(OpCodes.Ldfld, eventField); // get a copy of the delegate.
			il.Emit(OpCodes.Ldarg_1); // get the other delegate passed in.
			MethodInfo removingMethodInfo = typeof(Delegate).GetMethod("Remove", new Type[] { typeof(Delegate), typeof(Delegate) });
			il.Emit(OpCodes.Call, removingMethodInfo);
			il.Emit(OpCodes.Castclass, eventHandlerType);
			il.Emit(OpCodes.Stfld, eventField); // set the event delegate.
			il.Emit(OpCodes.Ldnull);
			il.Emit(OpCodes.Ldarg_0); // this.
			il.Emit(OpCodes.Ldfld, eventField); // event handler being constructed.
			il.Emit(OpCodes.Ceq); // if event handler == null equal to null, then destroy the proxy event.
			// Skips the destroy call while any handler remains.
			il.Emit(OpCodes.Brfalse, destroyLabel);
			il.Emit(OpCodes.Ldarg_0); // this.
			il.Emit(OpCodes.Ldstr, eventName);
			MethodInfo method = typeof(BaseProxyType).GetMethod("DestroyEventDelegate", BindingFlags.NonPublic | BindingFlags.Instance);
			il.Emit(OpCodes.Call, method);
			il.MarkLabel(destroyLabel);
			il.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// Emits a body that returns this.InvokeMethod&lt;TReturn&gt;(name, arguments,
		/// argumentTypes, genericArguments). For Foo(int a, string b), arguments holds {boxed a, b}
		/// and argumentTypes holds {typeof(int), typeof(string)}.
		/// </summary>
		protected void EmitMethodInvocation(MethodBuilder methodBuilder, Type returnType, Type[] parameterTypes, string[] genericArgumentNames)
		{
			ILGenerator il = methodBuilder.GetILGenerator();
			LocalBuilder result = il.DeclareLocal(returnType);
			LocalBuilder arguments = il.DeclareLocal(typeof(object[]));
			LocalBuilder argumentTypes = il.DeclareLocal(typeof(Type[]));
			LocalBuilder genericArguments = il.DeclareLocal(typeof(object[]));

			GenericTypeParameterBuilder[] genericParameters;
			// A non-generic method gets an empty array, so the emitted code always passes a
			// generic-argument array, of length zero in that case.
			if (genericArgumentNames.Length == 0)
				genericParameters = new GenericTypeParameterBuilder[] { };
			else
				genericParameters = methodBuilder.DefineGenericParameters(genericArgumentNames);

			il.Emit(OpCodes.Ldc_I4, genericParameters.Length);
			il.Emit(OpCodes.Newarr, typeof(Type));
			il.Emit(OpCodes.Stloc, genericArguments);

			MethodInfo typeGetTypeMI = typeof(Type).GetMethod("GetTypeFromHandle");
			for (int i = 0; i < genericParameters.Length; i++)
			{
				il.Emit(OpCodes.Ldloc, genericArguments);
				il.Emit(OpCodes.Ldc_I4, i);
				// Ldtoken on a generic parameter resolves at run time to the caller's actual type
				// argument, so the array carries closed types.
				il.Emit(OpCodes.Ldtoken, genericParameters[i]);
				il.Emit(OpCodes.Call, typeGetTypeMI);
				il.Emit(OpCodes.Stelem_Ref);
			}

			int count = parameterTypes.Length;
			// this and the method name are pushed here and stay under the loop's work, becoming
			// the call's receiver and first argument.
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldstr, methodBuilder.Name);
			il.Emit(OpCodes.Ldc_I4, count);
			il.Emit(OpCodes.Newarr, typeof(object));
			il.Emit(OpCodes.Stloc, arguments);
			il.Emit(OpCodes.Ldc_I4, count);
			il.Emit(OpCodes.Newarr, typeof(object));
			il.Emit(OpCodes.Stloc, argumentTypes);
			for (int i = 0; i < count; i++)
			{
				il.Emit(OpCodes.Ldloc, argumentTypes);
				il.Emit(OpCodes.Ldc_I4, i);
				il.Emit(OpCodes.Ldtoken, parameterTypes[i]);
				il.Emit(OpCodes.Call, typeGetTypeMI);
				il.Emit(OpCodes.Stelem_Ref);
				il.Emit(OpCodes.Ldloc, arguments);
				il.Emit(OpCodes.Ldc_I4, i);
				// Argument 0 is this, so parameter i sits at i + 1; value types are boxed to fit
				// the object array, and references are stored as they are.
				il.Emit(OpCodes.Ldarg, (short)(i + 1));
				if (parameterTypes[i].IsValueType)
					il.Emit(OpCodes.Box, parameterTypes[i]);
				il.Emit(OpCodes.Stelem_Ref);
			}

			il.Emit(OpCodes.Ldloc, arguments);
			il.Emit(OpCodes.Ldloc, argumentTypes);
			il.Emit(OpCodes.Ldloc, genericArguments);
			MethodInfo method = typeof(BaseProxyType).GetMethod("InvokeMethod", BindingFlags.NonPublic | BindingFlags.Instance);
			// InvokeMethod is generic in its return type; closing it with the interface return
			// type lets the result be returned with no cast emitted.
			method = method.MakeGenericMethod(new Type[] { returnType });
			il.Emit(OpCodes.Callvirt, method);
			il.Emit(OpCodes.Stloc, result);
			il.Emit(OpCodes.Ldloc, result);
			il.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// Packs arguments exactly as EmitMethodInvocation does and differs only in the target
		/// method and the handling of its result.
		/// </summary>
		protected void EmitVoidMethodInvocation(MethodBuilder methodBuilder, Type[] parameterTypes, string[] genericArgumentNames, bool isAction)
		{
			ILGenerator il = methodBuilder.GetILGenerator();
			LocalBuilder arguments = il.DeclareLocal(typeof(object[]));
			LocalBuilder argumentTypes = il.DeclareLocal(typeof(Type[]));
			LocalBuilder genericArguments = il.DeclareLocal(typeof(object[]));

			GenericTypeParameterBuilder[] genericParameters;
			if (genericArgumentNames.Length == 0)
				genericParameters = new GenericTypeParameterBuilder[] { };
			else
				genericParameters = methodBuilder.DefineGenericParameters(genericArgumentNames);

			il.Emit(OpCodes.Ldc_I4, genericParameters.Length);
			il.Emit(OpCodes.Newarr, typeof(Type));
			il.Emit(OpCodes.Stloc, genericArguments);

			MethodInfo typeGetTypeMI = typeof(Type).GetMethod("GetTypeFromHandle");
			for (int i = 0; i < genericParameters.Length; i++)
			{
				il.Emit(OpCodes.Ldloc, genericArguments);
				il.Emit(OpCodes.Ldc_I4, i);
				il.Emit(OpCodes.Ldtoken, genericParameters[i]);
				il.Emit(OpCodes.Call, typeGetTypeMI);
				il.Emit(OpCodes.Stelem_Ref);
			}

			int count = parameterTypes.Length;
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldstr, methodBuilder.Name);
			il.Emit(OpCodes.Ldc_I4, count);
			il.Emit(OpCodes.Newarr, typeof(object));
			il.Emit(OpCodes.Stloc, arguments);
			il.Emit(OpCodes.Ldc_I4, count);
			il.Emit(OpCodes.Newarr, typeof(object));
			il.Emit(OpCodes.Stloc, argumentTypes);
			for (int i = 0; i < count; i++)
			{
				il.Emit(OpCodes.Ldloc, argumentTypes);
				il.Emit(OpCodes.Ldc_I4, i);
				il.Emit(OpCodes.Ldtoken, parameterTypes[i]);
				il.Emit(OpCodes.Call, typeGetTypeMI);
				il.Emit(OpCodes.Stelem_Ref);
				il.Emit(OpCodes.Ldloc, arguments);
				il.Emit(OpCodes.Ldc_I4, i);
				il.Emit(OpCodes.Ldarg, (short)(i + 1));
				if (parameterTypes[i].IsValueType)
					il.Emit(OpCodes.Box, parameterTypes[i]);
				il.Emit(OpCodes.Stelem_Ref);
			}

			il.Emit(OpCodes.Ldloc, arguments);
			il.Emit(OpCodes.Ldloc, argumentTypes);
			il.Emit(OpCodes.Ldloc, genericArguments);
			MethodInfo method = typeof(BaseProxyType).GetMethod(isAction ? "InvokeAction" : "InvokeMethod", BindingFlags.NonPublic | BindingFlags.Instance);
			// InvokeMethod is closed over object here, and its value is popped so the stack is
			// empty at ret; InvokeAction is called without a type argument and nothing is popped
			// after it.
			if (!isAction)
				method = method.MakeGenericMethod(new Type[] { typeof(object) });
			il.Emit(OpCodes.Callvirt, method);
			if (!isAction)
				il.Emit(OpCodes.Pop);
			il.Emit(OpCodes.Ret);
		}

		/// <summary>
		/// Bakes the type; call it last, after every emit step.
		/// </summary>
		public Type 
		CreateProxyType()
		{
			return typeBuilder.CreateTypeInfo().AsType();
		}
	}
	/// <summary>
	/// Builds proxy types in the module supplied by DynamicAssemblyBase and caches one per
	/// identifier.
	/// </summary>
	public class ProxyTypeFactory : DynamicAssemblyBase
	{
		/// <summary>
		/// Keyed by identifier alone: a second request with the same identifier but different
		/// interfaces gets the first type back.
		/// </summary>
		private Dictionary<string, Type> proxyTypes = new Dictionary<string, Type>();

		public ProxyTypeFactory() : base(StringTable.GetString(7227)) { }
		public ProxyTypeFactory(string assemblyName) : base(assemblyName) { }

		public Type
		GetProxyType(Type[] interfaceTypes, string identifier)
		{
			// Validation runs before the cache lookup, so a non-interface type is refused even for
			// an identifier that is already cached.
			foreach (var interfaceType in interfaceTypes)
			{
				if (!interfaceType.IsInterface)
				{
					throw new ArgumentException(StringTable.GetString(7138));
				}
			}

			// Locking the dictionary serialises lookup and build, so concurrent requests for one
			// identifier build a single type.
			lock (proxyTypes)
			{
				Type result;

				// A null identifier makes TryGetValue throw ArgumentNullException, so the
				// builder's fallback to the interface name is not reached from here.
				if (!proxyTypes.TryGetValue(identifier, out result))
				{
					ProxyTypeBuilder builder = new ProxyTypeBuilder(DynamicModule, interfaceTypes, identifier);
					// Constructor, methods, events, then creation: the type must have every
					// interface member before CreateProxyType bakes it.
					builder.DefineDefaultConstructor();
					builder.ImplementInterfaces();
					builder.ImplementInterfaceEvents();

					result = builder.CreateProxyType();
					// The entry is added only after creation succeeds, so a failed build leaves no
					// cached type.
					proxyTypes.Add(identifier, result);
				}

				return result;
			}
		}
	}
}
