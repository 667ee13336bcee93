using System;
using System.Collections.Generic;
using System.Reflection;

namespace IXLAVO.RPC.DynamicProxy
{
    /// <summary>
    /// 具体类型的EventAdapter的缓存集合管理类，接受一般传入的EventAdapter的要求，返回具体类型的EventAdapter
    /// </summary>
    public class DelegateAdapterProvider : AbstractDynamicTypeProvider
    {
        /// <summary>
        /// 函数类型到EventAdapter类型的映射表
        /// </summary>
        protected Dictionary<Type, Type> m_delegateTypeMap = new Dictionary<Type, Type>();

        /// <summary>
        /// 创建一个EventAdapter供应者
        /// </summary>
        public DelegateAdapterProvider() : base("dynamic_delegate_adapter")
        {
        }

        /// <summary>
        /// 创建一个Delegate提供器
        /// </summary>
        /// <param name="strAsmName">程序集名称</param>
        public DelegateAdapterProvider(string strAsmName) : base(strAsmName)
        {
        }

        /// <summary>
        /// 根据事件信息构建新的类型
        /// </summary>
        /// <param name="eventInfo">事件的信息（通过反射获得）</param>
        /// <returns>动态生成的EventAdapter类型</returns>
        public Type GetAdapterType(EventInfo eventInfo)
        {
            Type handlerType = eventInfo.EventHandlerType;
            Type ret;

            lock (m_delegateTypeMap)
            {
                // Read under the same lock as the add, so two threads missing together do not both
                // emit the same type name, which DefineType rejects.
                if (m_delegateTypeMap.TryGetValue(handlerType, out ret))
                {
                    return ret;
                }

                // Keyed by handler type, so events sharing a delegate type share one adapter
                // class; constructor and handler are emitted before the type is created.
                DelegateAdapterBuilder eab = new DelegateAdapterBuilder(this.m_moduleBuilder, eventInfo);
                eab.GenerateConstructor();
                eab.GenerateEventHandler();
                ret = eab.GetAdapter();

                m_delegateTypeMap.Add(handlerType, ret);
                return ret;
            }
        }
    }
}
