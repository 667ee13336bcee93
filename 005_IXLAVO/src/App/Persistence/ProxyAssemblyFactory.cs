/*
 * Each instance builds its own dynamic assembly with one module inside it, into which types can be
 * emitted through Reflection.Emit.
 */
namespace App.Persistence
{
	using System;
	using System.Reflection.Emit;
	using System.Reflection;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;

	internal sealed class ProxyAssemblyFactory
	{
		protected AssemblyBuilder ProxyAssembly;
		protected ModuleBuilder ProxyModule;
		/// <summary>
		/// Maps names to types that have already been built.
		/// </summary>
		private readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();

		public ProxyAssemblyFactory()
		{
			// Run access means the assembly can be executed but not saved.
			ProxyAssembly = AssemblyBuilder.DefineDynamicAssembly(
				new AssemblyName("DomainModelProxyAssembly"), AssemblyBuilderAccess.Run);
			ProxyModule = ProxyAssembly.DefineDynamicModule("DomainModelProxyModule");
		}
	}
}
