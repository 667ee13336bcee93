/*
 * Uses Reflection.Emit to build a non-public class derived from BaseEventAdapter. Its constructor
 * passes three arguments on to the base constructor. Its EventHandlerImpl method has the event
 * delegate's signature, packs its arguments into an object array and passes that array to
 * InvokeCommonEvent. The type builder is defined in the constructor, and EmitConstructor and
 * EmitEventMethod must both run before CreateAdapterType finishes the type.
 */
using System.Reflection;
using System.Reflection.Emit;
using System;
using IXLAVO.RPC.DynamicProxy;

namespace App.Networking
{
	public class EventAdapterBuilder
	{
		protected EventInfo SourceEvent;
		protected Type HandlerType;
		protected ModuleBuilder DynamicModule;
		protected TypeBuilder AdapterType;

		public EventAdapterBuilder(ModuleBuilder moduleBuilder, EventInfo eventInfo)
		{
			if ((Module)null == moduleBuilder) throw new ArgumentNullException();
			if ((EventInfo)null == eventInfo) throw new ArgumentNullException();

			DynamicModule = moduleBuilder;
			SourceEvent = eventInfo;
			HandlerType = eventInfo.EventHandlerType;
			AdapterType = DefineAdapterType();
		}

		protected TypeBuilder DefineAdapterType()
		{
			// The name comes from the handler type's full name, so a second adapter for the same
			// handler type in the same module would get a duplicate name; the factory's cache
			// keeps that from happening.
			string className = string.Format("{0}_Impl", SourceEvent.EventHandlerType.FullName);

			return DynamicModule.DefineType(className, TypeAttributes.NotPublic, typeof(BaseEventAdapter));
		}

		public void EmitConstructor()
		{
			Type[] constructorArgsType = new Type[] { typeof(EventInfo), typeof(object), typeof(ServerEventHandler) };

			ConstructorBuilder constructorBuilder = AdapterType.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, constructorArgsType);

			ILGenerator ilGen = constructorBuilder.GetILGenerator();

			// The base constructor must take exactly these three parameter types; if it does not,
			// generation stops with an exception.
			ConstructorInfo ctor0 = typeof(BaseEventAdapter).GetConstructor(constructorArgsType);

			if ((ConstructorInfo)null == ctor0)
				throw new Exception("base ctor(EventInfo, EventName, Delegate) not found.");

			// Loads this and the three arguments, then calls the base constructor; the emitted
			// constructor does nothing else.
			ilGen.Emit(OpCodes.Ldarg_0);
			ilGen.Emit(OpCodes.Ldarg_1);
			ilGen.Emit(OpCodes.Ldarg_2);
			ilGen.Emit(OpCodes.Ldarg_3);
			ilGen.Emit(OpCodes.Call, ctor0);
			ilGen.Emit(OpCodes.Ret);
		}

		public void EmitEventMethod()
		{
			MethodInfo method = HandlerType.GetMethod("Invoke");
			// Only void delegates are supported, since the emitted method ends without leaving a
			// return value on the stack.
			if (method.ReturnType != typeof(void))
			{
				throw new Exception("ClassEventAdapter currently does not handle non-void return");
			}

			ParameterInfo[] parameters = method.GetParameters();
			Type[] paramTypes = new Type[parameters.Length];
			for (int i = 0; i < paramTypes.Length; i++)
			{
				paramTypes[i] = parameters[i].ParameterType;
			}

			ILGenerator ilGen = AdapterType.DefineMethod("EventHandlerImpl", MethodAttributes.Public | MethodAttributes.HideBySig, typeof(void), paramTypes).GetILGenerator();
			LocalBuilder localVariable = ilGen.DeclareLocal(typeof(object[]));

			// this is pushed first and stays beneath the array until the final call, which uses it
			// as the target instance.
			ilGen.Emit(OpCodes.Ldarg_0);
			ilGen.Emit(OpCodes.Ldc_I4, paramTypes.Length);
			ilGen.Emit(OpCodes.Newarr, typeof(object));
			ilGen.Emit(OpCodes.Stloc, localVariable);

			for (int i = 0; i < paramTypes.Length; i++)
			{
				ilGen.Emit(OpCodes.Ldloc, localVariable);
				ilGen.Emit(OpCodes.Ldc_I4, i);
				// Argument 0 is this, so delegate parameter i is argument i+1. Value types are
				// boxed to fit the object array; for example, an int parameter is stored as a
				// boxed Int32.
				ilGen.Emit(OpCodes.Ldarg, (short)(i + 1));

				if (paramTypes[i].IsValueType)
					ilGen.Emit(OpCodes.Box, paramTypes[i]);

				ilGen.Emit(OpCodes.Stelem_Ref);
			}

			ilGen.Emit(OpCodes.Ldloc, localVariable);

			// InvokeCommonEvent is protected, so it is found only with the NonPublic and Instance
			// flags.
			MethodInfo method1 = typeof(BaseEventAdapter).GetMethod("InvokeCommonEvent", BindingFlags.NonPublic | BindingFlags.Instance);

			ilGen.Emit(OpCodes.Call, method1);
			ilGen.Emit(OpCodes.Ret);
		}

		public Type CreateAdapterType()
		{
			return AdapterType.CreateTypeInfo().AsType();
		}
	}
}
