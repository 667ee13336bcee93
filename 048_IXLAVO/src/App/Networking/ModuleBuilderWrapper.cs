/*
 * Provides two base classes: one owns a run-only dynamic assembly and module, and the other relays
 * an event on a sender object to a single ServerEventHandler callback as sender, event name and
 * argument array. Generated adapters call InvokeCommonEvent from EventHandlerImpl. Attach binds
 * that method to the event by name, and Detatch removes the delegate again.
 */
using System.Reflection.Emit;
using System.Reflection;
using IXLAVO.RPC.DynamicProxy;
using App.Networking;
using System;

namespace App.Networking
{
	public abstract class DynamicAssemblyBase
	{
		protected AssemblyBuilder DynamicAssembly;
		protected ModuleBuilder DynamicModule;

		public DynamicAssemblyBase(string assemblyName)
		{
			// Run access keeps the emitted types in memory only; the same name is used for both
			// the assembly and the module.
			DynamicAssembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName(assemblyName), AssemblyBuilderAccess.Run);
			DynamicModule = DynamicAssembly.DefineDynamicModule(assemblyName);
		}
	}
}

namespace IXLAVO.RPC.DynamicProxy
{
	public abstract class BaseEventAdapter
	{
		protected EventInfo m_eventInfo;
		protected object m_oSender;
		protected ServerEventHandler m_commonEventDelegate;
		protected Delegate m_targetDelegate;

		public BaseEventAdapter(EventInfo eventInfo, object oSender, ServerEventHandler commonDelegate)
		{
			if ((EventInfo)null == eventInfo) throw new ArgumentNullException();
			if (oSender == null) throw new ArgumentNullException();
			if (commonDelegate == null) throw new ArgumentNullException();

			m_eventInfo = eventInfo;
			m_oSender = oSender;
			m_commonEventDelegate = commonDelegate;
		}

		protected void InvokeCommonEvent(object[] args)
		{
			m_commonEventDelegate?.Invoke(m_oSender, m_eventInfo.Name, args);
		}

		public void Attach()
		{
			// Binding by the name EventHandlerImpl means the subclass must define a method with
			// that name and the handler's signature for CreateDelegate to succeed.
			m_targetDelegate = Delegate.CreateDelegate(m_eventInfo.EventHandlerType, this, "EventHandlerImpl");
			m_eventInfo.AddEventHandler(m_oSender, m_targetDelegate);
		}

		public void Detatch()
		{
			// Without an earlier Attach there is no stored delegate, so nothing is removed.
			if (m_targetDelegate != null)
			{
				m_eventInfo.RemoveEventHandler(m_oSender, m_targetDelegate);
				Console.WriteLine(string.Format($"Detatched."));
			}
		}
	}
}
