/*
 * Serializable request to call a named method on a remote instance, carrying the argument values
 * and generic type arguments. Declared parameter types are kept only for null arguments, because a
 * null value has no runtime type; ArgumentTypes rebuilds the full type list from the values and
 * that side list. Receivers dispatch it through Accept to HandleMethodInvoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Networking;

namespace IXLAVO.RPC.Protocol
{
	[Serializable]
	public class NetMethodInvoke : NetObject
	{
		private Guid m_instanceId;
		private string m_strMethodName;
		private object[] m_arguments;
		private Type[] m_nullArgumentTypes;
		private Type[] m_genericParameters;

		public NetMethodInvoke(Guid instanceId, string methodName, Type[] intentParamType, object[] arguments, Type[] genericParameterTypes)
		{
			m_instanceId = instanceId;
			m_strMethodName = methodName;
			m_arguments = arguments;
			m_genericParameters = genericParameterTypes;
			List<Type> nullTypes = new List<Type>();

			// Example: arguments (5, null, "x") with declared types (int, string, string) store
			// only [string]. intentParamType must be at least as long as arguments.
			for (int iIndex = 0; iIndex < arguments.Length; ++iIndex)
			{
				if (arguments[iIndex] == null) nullTypes.Add(intentParamType[iIndex]);
			}

			m_nullArgumentTypes = nullTypes.ToArray();
		}

		public Guid InstanceId { get { return m_instanceId; } }
		public string MethodName { get { return m_strMethodName; } }
		public object[] Arguments { get { return m_arguments; } }

		public Type[] ArgumentTypes 
		{ 
			get 
			{
				Type[] result = new Type[m_arguments.Length];

				// iNullIndex advances only on null slots, in the same order the constructor stored
				// them; non-null slots report their runtime type, which can be more derived than
				// the declared one.
				for (int iIndex = 0, iNullIndex = 0; iIndex < result.Length; ++iIndex)
				{
					if (m_arguments[iIndex] != null) result[iIndex] = m_arguments[iIndex].GetType();
					else result[iIndex] = m_nullArgumentTypes[iNullIndex++];
				}

				return result;
			} 
		}

		public Type[] GenericParameters { get { return m_genericParameters; } }
		public bool HasGenericParameters { get { return m_genericParameters.Length > 0; } }

		internal override void Accept(IMessageHandler invoker)
		{
			invoker.HandleMethodInvoke(this);
		}

		public override string ToString()
		{
			try
			{
				// Only the first two arguments are described, which keeps the text short.
				string escape = m_arguments != null ? string.Join(", ", m_arguments.Take(2).Select(arg => Util.DescribeObject(arg))) : "null";

				return "MethodInvoke {" + m_strMethodName + "(" + escape + ") }";
			}
			catch (Exception)
			{
				return base.ToString();
			}
		}
	}
}
