/*
 * Answers assembly resolve requests from resources of the containing assembly. The static
 * constructor registers two ResolveEventHandler callbacks and then obtains resourceAssembly.
 * LoadEmbeddedAssembly builds an assembly from resource bytes when the requested name matches, and
 * FindResourceAssembly returns resourceAssembly when one of its listed names matches.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace App.Schematics
{
internal class EmbeddedAssemblyLoader
{
	private static readonly Assembly resourceAssembly;

	static EmbeddedAssemblyLoader()
	{
		// The handlers are registered before resourceAssembly is assigned. A request raised in
		// between reaches FindResourceAssembly while the field is still null, and that handler
		// returns null.
		SingletonHolder100.Call(AssemblyHost.Invoke(), new ResolveEventHandler(FindResourceAssembly));
		SingletonHolder04.Call(AssemblyHost.Invoke(), new ResolveEventHandler(LoadEmbeddedAssembly));
		var containingAssembly = SingletonHolder09.Invoke();
		var resourceName = GetResourceName(containingAssembly);
		resourceAssembly = SingletonHolder53.Invoke(resourceName);
	}

	public EmbeddedAssemblyLoader()
	{
	}

	internal static void EnsureInitialized()
	{
	// This method exists as a way to eagerly invoke the type initializer.
	}

	private static Assembly LoadEmbeddedAssembly(object sender, ResolveEventArgs args)
	{
		var containingAssembly = SingletonHolder09.Invoke();
		var resourceName = GetResourceName(containingAssembly);
		if ( SingletonHolder14.Call(SingletonHolder99.Call(args), resourceName) )
		{
			var stream = SingletonHolder16.Call(containingAssembly, resourceName);
			var data = StreamBytesReader.Read(97L, stream);
			return AssemblyFactory.Invoke(data);
		}
		
		return null;
	}

	private static string GetResourceName(Assembly assembly)
	{
		var name = SingletonHolder18.Call(assembly);
	
		var firstCommaIndex = StringSearch.Call(name, ',');
		// With no comma, the search gives a negative index and the whole name is kept.
		if ( firstCommaIndex >= 0 )
		{
			name = SingletonHolder01.Call(name, 0, firstCommaIndex);
		}
	
		return MnemonicEscaper.Invoke(name, '&', '&');
	}

	private static Assembly FindResourceAssembly(object sender, ResolveEventArgs args)
	{
		if ( resourceAssembly != null )
		{
			foreach ( var componentName in SingletonHolder65.Call(resourceAssembly) )
			{
				if ( NameMatcher.Invoke(componentName, SingletonHolder99.Call(args)) )
				{
					return resourceAssembly;
				}
			}
		}
	
		return null;
	}

}
}
