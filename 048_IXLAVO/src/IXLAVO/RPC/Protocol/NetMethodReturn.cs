/*
 * Reply messages for a method call, matched to their request by a Guid: NetDefaultReply carries a
 * result object and NetExceptionThrow carries an exception. Both dispatch through the shared
 * Accept to HandleMethodReturn.
 */
using System;
using System.Reflection;
using App.Networking;

namespace IXLAVO.RPC.Protocol
{
	[Serializable]
	public abstract class NetMethodReturn : NetObject
	{
		protected Guid m_requestId;

		public NetMethodReturn(Guid requestId)
		{
			m_requestId = requestId;
		}

		public Guid RequestId { get { return m_requestId; } }

		internal override void Accept(IMessageHandler invoker)
		{
			invoker.HandleMethodReturn(this);
		}
	}

	[Serializable]
	public class NetDefaultReply : NetMethodReturn
	{
		protected object m_result;

		public NetDefaultReply(Guid requestId, object result)
			: base(requestId)
		{
			m_result = result;
		}
		public object Result { get { return m_result; } }

		public override string ToString()
		{
			try
			{
				return m_result != null ? string.Format("{0} [{1}]", base.ToString(), Util.DescribeObject(m_result)) : base.ToString();
			}
			catch (Exception)
			{
				return base.ToString();
			}
		}
	}

	[Serializable]
	public class NetExceptionThrow : NetMethodReturn
	{
		/// <summary>
		/// Looked up once by reflection; if Exception has no non-public SetMessage method, the
		/// field is null and the constructor skips the call.
		/// </summary>
		private static MethodInfo m_excepMessageField = typeof(Exception).GetMethod("SetMessage", BindingFlags.Instance | BindingFlags.NonPublic);

		private Exception m_exception;

		public NetExceptionThrow(Guid requestId, Exception exception)
			: base(requestId)
		{
			m_excepMessageField?.Invoke(exception, null);
			m_exception = exception;
		}

		public Exception Exception { get { return m_exception; } }

		public override string ToString()
		{
			try
			{
				// A null exception still formats, with null printed as its message.
				return string.Format("{0} [{1}: {2}]", base.ToString(), Util.DescribeObject(m_exception), m_exception != null ? m_exception.Message : "null");
			}
			catch (Exception)
			{
				return base.ToString();
			}
		}
	}
}
