using System;

using IXLAVO.RPC.Client;
using IXLAVO.RPC.Protocol;

namespace IXLAVO.RPC.DynamicProxy
{
    /// <summary>
    /// 动态生成的代理类型的基类
    /// </summary>
    public abstract class BaseProxyType
    {
        #region 变量
        /// <summary>
        /// 一条连接
        /// </summary>
        private IClientConnection m_connection;

        /// <summary>
        /// 远程对象在服务端的句柄
        /// </summary>
        private Guid m_remoteObjectHandle;
        #endregion

        /// <summary>
        /// 实例化一个代理类型的基类
        /// </summary>
        /// <param name="session">目标服务端连接对象</param>
        /// <param name="remoteObjectHandle">远程对象句柄</param>
        public BaseProxyType(IClientConnection session, Guid remoteObjectHandle)
        {
            m_connection = session;
            m_remoteObjectHandle = remoteObjectHandle;
        }

        /// <summary>
        /// 当函数调用时
        /// </summary>
        /// <typeparam name="ReturnType">返回值的类型</typeparam>
        /// <param name="strMethodName">调用的函数的名称</param>
        /// <param name="args">函数参数值</param>        /// <param name="argTypes">函数参数类型</param>
        /// <returns>
        /// 返回值
        /// </returns>
        protected ReturnType OnMethodCall<ReturnType>(string strMethodName, object[] args, System.Type[] argTypes, Type[] genericArgs)
        {
            // Each call carries the remote handle, method name, argument types, values and generic
            // arguments; argTypes travels beside args, so a null argument still has a declared
            // type.
            NetMethodInvoke mi = new NetMethodInvoke(m_remoteObjectHandle, strMethodName, argTypes, args, genericArgs);
            return m_connection.SendSynchronousRequest<ReturnType>(mi);
        }

        /// <summary>
        /// 当没有返回值的函数调用时
        /// </summary>
        /// <param name="strMethodName">函数名称</param>
        /// <param name="args">函数参数值</param>
        /// <param name="argTypes">函数参数类型</param>
        protected void OnVoidMethodCall(string strMethodName, Object[] args, System.Type[] argTypes, Type[] genericArgs)
        {
            NetMethodInvoke mi = new NetMethodInvoke(m_remoteObjectHandle, strMethodName, argTypes, args, genericArgs);
            m_connection.SendVoidSynchronousRequest(mi);
        }

        /// <summary>
        /// 当没有返回值的函数被异步调用时
        /// </summary>
        /// <param name="strMethodName">函数名称</param>
        /// <param name="args">函数参数值</param>
        /// <param name="argTypes">函数参数类型</param>
        protected void OnAsyncVoidMethodCall(string strMethodName, Object[] args, System.Type[] argTypes, Type[] genericArgs)
        {
            NetMethodInvoke mi = new NetMethodInvoke(m_remoteObjectHandle, strMethodName, argTypes, args, genericArgs);
            // Unlike the two calls above, this only sends the invoke object and returns without
            // reading any result.
            m_connection.SendObject(mi);
        }

        /// <summary>
        /// 当事件的第一个订阅者出现时
        /// </summary>
        /// <param name="strEventName">事件名称</param>
        protected void OnFirstSubscribeEvent(string strEventName)
        {
            // Sends the subscribe message only; counting subscribers so this runs once per event
            // is left to the caller.
            NetEventSubscribe ese = new NetEventSubscribe(m_remoteObjectHandle, strEventName);
            m_connection.SendObject(ese);
        }

        /// <summary>
        /// 当事件最后一个订阅者退出时
        /// </summary>
        /// <param name="strEventName">事件名称</param>
        protected void OnLastUnsubscribeEvent(string strEventName)
        {
            // Pairs with an earlier OnFirstSubscribeEvent for the same event name on this handle.
            NetEventUnsubscribe eue = new NetEventUnsubscribe(m_remoteObjectHandle, strEventName);
            m_connection.SendObject(eue);
        }

        /// <summary>
        /// Releases the remote proxy object held by this instance.
        /// </summary>
        public void Release()
        {
            m_connection.ReleaseProxyObjectInstance(m_remoteObjectHandle);
            return;
        }
    }
}
