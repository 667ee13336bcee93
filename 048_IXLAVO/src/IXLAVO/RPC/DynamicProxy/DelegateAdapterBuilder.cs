/*
 * Emits, into a given dynamic module, a BaseEventAdapter subclass for one event's handler delegate
 * type. The constructor defines the empty type. GenerateConstructor adds a constructor that
 * forwards to the base one. GenerateEventHandler adds a HandleEvent matching the delegate's
 * parameters, which boxes them into an object array and calls InvokeCommonEvent. GetAdapter then
 * creates the finished type, so both Generate calls must come before it.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace IXLAVO.RPC.DynamicProxy
{
    /// <summary>
    /// Emit到一个子类，该EventAdapter一般是针对具体类型的EventAdapter
    /// </summary>
    public class DelegateAdapterBuilder
    {
        /// <summary>
        /// 作用于哪一个事件
        /// </summary>
        protected EventInfo m_targetEvent;

        /// <summary>
        /// 事件的处理函数的类型
        /// </summary>
        protected Type m_eventHandlerType;

        /// <summary>
        /// EventAdapter类型注入到的Module
        /// </summary>
        protected ModuleBuilder m_moduleBuilder;

        /// <summary>
        /// EventAdapter类型注入到的Type
        /// </summary>
        protected TypeBuilder m_typeBuilder;

        /// <summary>
        /// 实例化一个EventAdapter生成器（该结果一般是一个类型）
        /// </summary>
        /// <param name="moduleBuilder">需要将EventAdapter类型生成到的Module</param>
        /// <param name="targetEvent">目标事件</param>
        public DelegateAdapterBuilder(ModuleBuilder moduleBuilder,EventInfo targetEvent)
        {
            if (null == (Module)moduleBuilder)
            {
                throw new ArgumentNullException("moduleBuilder");
            }

            if (null == targetEvent)
            {
                throw new ArgumentNullException("targetEvent");
            }

            m_moduleBuilder = moduleBuilder;
            m_targetEvent = targetEvent;

            m_eventHandlerType = targetEvent.EventHandlerType;

            m_typeBuilder = CreateTypeBuilder();
        }
        
        /// <summary>
        /// 根据之前的信息确定唯一的类型名
        /// </summary>
        /// <returns></returns>
        protected TypeBuilder CreateTypeBuilder()
        {
            // For System.EventHandler the name becomes System.EventHandler_EventAdapter. The name
            // depends only on the handler type, so a second builder for the same delegate type in
            // the same module would repeat it, and DefineType rejects that.
            string strName = string.Format("{0}_EventAdapter", m_targetEvent.EventHandlerType.FullName);
            return m_moduleBuilder.DefineType(strName, TypeAttributes.NotPublic, typeof(BaseEventAdapter));
        }

        /// <summary>
        /// 我们生成的EventAdapter的构造函数，该构造函数的主要任务是将基类的构造函数调用一遍
        /// </summary>
        public void GenerateConstructor()
        {
            // Matches the base constructor's parameter list, so the GetConstructor lookup below
            // finds it.
            Type[] ctorTypes = new Type[] { typeof(EventInfo), typeof(Object), typeof(CommonEventDelegate) };
            ILGenerator funCode = m_typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, ctorTypes).GetILGenerator();

            ConstructorInfo ciBase = typeof(BaseEventAdapter).GetConstructor(ctorTypes);
            if (null == ciBase)
            {
                throw new Exception("Can't get  base ctor ");
            }
            // Loads this and the three constructor arguments in order, as the base constructor
            // call expects.
            funCode.Emit(OpCodes.Ldarg_0);
            funCode.Emit(OpCodes.Ldarg_1);
            funCode.Emit(OpCodes.Ldarg_2);
            funCode.Emit(OpCodes.Ldarg_3);

            funCode.Emit(OpCodes.Call, ciBase);
            funCode.Emit(OpCodes.Ret);

            return;
        }

        /// <summary>
        /// 触发回调Emit代码生成
        /// </summary>
        public void GenerateEventHandler()
        {
            // A delegate's Invoke method carries its signature. Only void handlers are accepted,
            // since the emitted HandleEvent returns nothing.
            MethodInfo mi = m_eventHandlerType.GetMethod("Invoke");
            if (mi.ReturnType != typeof(void))
            {
                throw new Exception("");
            }

            ParameterInfo[] pis = mi.GetParameters();
            Type[] argTypes = new Type[pis.Length];
            for (int i = 0; i < argTypes.Length; i++)
            {
                argTypes[i] = pis[i].ParameterType; 
            }

            // Must be named HandleEvent because Attach binds the handler by that name.
            ILGenerator funCode = m_typeBuilder.DefineMethod("HandleEvent", MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.FamANDAssem, typeof(void), argTypes).GetILGenerator();

            LocalBuilder lb = funCode.DeclareLocal(typeof(object[]));

            // This value is pushed first and stays beneath the array work on the stack until the
            // final call uses it as the instance.
            funCode.Emit(OpCodes.Ldarg_0);
            funCode.Emit(OpCodes.Ldc_I4, argTypes.Length);
            funCode.Emit(OpCodes.Newarr, typeof(object));
            funCode.Emit(OpCodes.Stloc, lb);

            for (int i = 0; i < argTypes.Length; i++)
            {
                funCode.Emit(OpCodes.Ldloc, lb);
                funCode.Emit(OpCodes.Ldc_I4, i);
                // Argument 0 is this, so event parameter i sits at i + 1. Value types are boxed
                // because the array holds references. For (object sender, int n) the array becomes
                // {sender, boxed n}.
                funCode.Emit(OpCodes.Ldarg, (short)(i + 1));
                if (argTypes[i].IsValueType)
                {
                    funCode.Emit(OpCodes.Box, argTypes[i]);
                }
                funCode.Emit(OpCodes.Stelem_Ref);
            }

            // The stack now holds this and the array, the two operands InvokeCommonEvent takes.
            funCode.Emit(OpCodes.Ldloc, lb);

            // Looked up as non-public because InvokeCommonEvent is protected.
            MethodInfo miBase = typeof(BaseEventAdapter).GetMethod("InvokeCommonEvent", BindingFlags.Instance | BindingFlags.NonPublic);

            funCode.Emit(OpCodes.Call, miBase);
            funCode.Emit(OpCodes.Ret);
        }

        /// <summary>
        /// 获取EventAdapter的类型
        /// </summary>
        /// <returns>类型信息</returns>
        public Type GetAdapter()
        {
            // Finalizes the type, after which no members can be added.
            return m_typeBuilder.CreateTypeInfo().AsType();
        }
    }
}
