using System;
using System.IO;
using System.Reflection;

namespace Embedded
{
	internal class EmbeddedAssemblyLoader
	{
		private static readonly Assembly _embeddedAssembly;
		
		/// <summary>
		/// Hooks both resolve events before loading, so the Assembly.Load call below can be
		/// satisfied by OnAssemblyResolve.
		/// </summary>
		static EmbeddedAssemblyLoader()
		{
			AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
            AppDomain.CurrentDomain.AssemblyResolve +=
				new ResolveEventHandler(OnAssemblyResolve);

            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string name = GetResourceName(executingAssembly);
            _embeddedAssembly = Assembly.Load(name);
        }
		
		/// <summary>
		/// Empty on purpose: calling it forces the static constructor to run once.
		/// </summary>
		internal static void Initialize()
		{
		}
		
		private static Assembly OnAssemblyResolve(object sender,
			ResolveEventArgs args)
		{
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string name = GetResourceName(executingAssembly);
            // Only requests whose name starts with the resource name are served; others return
            // null so other resolvers can try.
            if (args.Name.StartsWith(name))
            {
                Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(name);
                byte[] numArray = IXLAVO.Skytunnel.Common.ResourceStreamDecoder.DecodeWithFallback(97L,
                    manifestResourceStream);
                return Assembly.Load(numArray);
            }

            return (Assembly) null;
        }

		private static string GetResourceName(Assembly assembly)
		{
			string assemblyfullname = assembly.FullName;
			int num = assemblyfullname.IndexOf(',');
			if (num >= 0)
			{
				assemblyfullname = assemblyfullname.Substring(0, num);
			}
			
			// Resource name is the simple assembly name with "&&" appended, e.g. "Client,
			// Version=..." gives "Client&&".
			return assemblyfullname + '&' + '&';
		}

		private static Assembly OnResourceResolve(object sender,
			ResolveEventArgs args)
		{
			// Returns null when the embedded assembly failed to load.
			if (_embeddedAssembly == null)
			{
				return _embeddedAssembly;
			}
			string[] manifestResourceNames = _embeddedAssembly.GetManifestResourceNames();
			for (int i = 0; i < manifestResourceNames.Length; i++)
			{
				// Exact, case-sensitive match on the requested resource name.
				if (manifestResourceNames[i] == args.Name)
				{
					return _embeddedAssembly;
				}
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
	[GeneratedMarker]
	internal sealed class ModuleVersionAttribute : Attribute
	{
		public readonly int Version;
		
		public ModuleVersionAttribute(int version)
		{
			this.Version = version;
		}
	}

	[GeneratedMarker]
	internal sealed class GeneratedMarkerAttribute : Attribute
	{
		
	}
}
