/*
 * Turns any typed event into one common callback. A subclass supplies a HandleEvent method whose
 * parameters match the event's delegate type. Attach subscribes that method to the sender's event.
 * HandleEvent packs its arguments into an object array for InvokeCommonEvent, which passes the
 * sender, the event name and the arguments to the caller's CommonEventDelegate. Detatch
 * unsubscribes the delegate that Attach stored.
 */
using System;
using System.Reflection;

namespace IXLAVO.RPC.DynamicProxy
{
    /// <summary>
    /// EventAdapter的基类,用于调用具体类型的委托
    /// </summary>
    public abstract class BaseEventAdapter
    {
        protected EventInfo m_eventInfo;                            // 反射获取的事件信息
        protected object m_oSender;                                 // 事件的发送者，该事件可能是远程对象的（通过代理），也可能是本地的（当前进程里的对象）
        protected CommonEventDelegate m_commonEventDelegate;        // 主调方的委托，事件发生时会被回调

        /// <summary>
        /// Set by Attach. Detatch removes this exact delegate and does nothing while it is still
        /// null.
        /// </summary>
        protected Delegate m_targetDelegate;                        // 子类动态生成的委托实例

        /// <summary>
        /// 创建这个类的实例
        /// </summary>
        /// <param name="eventInfo">事件的信息</param>
        /// <param name="oSender">事件的发送者</param>
        /// <param name="commonDelegate">委托</param>
        public BaseEventAdapter(EventInfo eventInfo, object oSender, CommonEventDelegate commonDelegate)
        {
            if (null == eventInfo)
            {
                throw new ArgumentNullException("eventInfo");
            }

            if (null == oSender)
            {
                throw new ArgumentNullException("oSender");
            }

            if (null == commonDelegate)
            {
                throw new ArgumentNullException("commonDelegate");
            }

            m_eventInfo = eventInfo;
            m_oSender = oSender;
            m_commonEventDelegate = commonDelegate;
        }

        /// <summary>
        /// 当具体类型的事件的子类收到事件，调用此方法交给我们的通用处理
        /// </summary>
        /// <param name="args">事件参数</param>
        protected void InvokeCommonEvent(object[] args)
        {
            // Passing the sender and the event name lets one common delegate tell apart events
            // from many senders and events.
            m_commonEventDelegate?.Invoke(m_oSender, m_eventInfo.Name, args);
        }

        /// <summary>
        /// 将子类的事件处理函数挂载到事件上
        /// </summary>
        public void Attach()
        {
            // Binds this instance's HandleEvent by name, so the subclass must declare HandleEvent
            // with the event handler type's exact parameter list. Otherwise delegate creation
            // fails.
            m_targetDelegate = Delegate.CreateDelegate(m_eventInfo.EventHandlerType, this, "HandleEvent");
            m_eventInfo.AddEventHandler(m_oSender, m_targetDelegate);
        }

        /// <summary>
        /// 将子类的事件处理函数从事件上卸载下来
        /// </summary>
        public void Detatch()
        {
            if (null != m_targetDelegate)
            {
                m_eventInfo.RemoveEventHandler(m_oSender, m_targetDelegate);
                Console.WriteLine(string.Format("Detatch"));
            }
        }
    }
}
