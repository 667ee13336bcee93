using System;
using System.Collections.Generic;
using System.Reflection.Emit;

using IXLAVO.RPC;
using IXLAVO.RPC.Client;
using IXLAVO.RPC.DynamicProxy;

using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.RPC.DynamicProxy
{
	/// <summary>
	/// This type takes an interface type and matches up all the methods with the correct dynamic
	/// proxy types.
	/// </summary>
	public class ProxyTypeProvider : AbstractDynamicTypeProvider
	{
		// Dictionary< {string}hostName, {Type}proxy >
		private Dictionary<string, Type> m_dictProxies = new Dictionary<string, Type>();

		public ProxyTypeProvider() : base("DynamiCommunicationProxies") { }
		public ProxyTypeProvider(string strAsmName) : base(strAsmName) { }

		/// <summary>
		/// This creates a proxy type for the specified interface and host class.
		/// </summary>
		public Type GetProxyType(Type[] interfaceTypes, string strHostTypename)
		{
			foreach (Type iType in interfaceTypes)
			{
				if (!iType.IsInterface)
				{
					throw new ArgumentException("GetProxyType argument must be an interface type!");
				}
			}

			// The lock covers the build as well as the lookup, so two threads cannot define the
			// same type name in the shared module.
			lock (m_dictProxies)
			{
				// Proxy types are cached by host type name alone. A later request with the same
				// name gets the first type built, whatever interfaces it asks for.
				if (!m_dictProxies.TryGetValue(strHostTypename, out Type dynType))
				{
					// The constructor, methods and events must all be generated before
					// GetProxyType seals the type.
					ProxyTypeBuilder pb = new ProxyTypeBuilder(m_moduleBuilder, interfaceTypes, strHostTypename);

					pb.GenerateProxyConstructor();
					pb.GenerateInterfaceMethods();
					pb.GenerateEventImplementations();

					dynType = pb.GetProxyType();
					m_dictProxies.Add(strHostTypename, dynType);
				}

				return dynType;
			}
		}
	}
}
