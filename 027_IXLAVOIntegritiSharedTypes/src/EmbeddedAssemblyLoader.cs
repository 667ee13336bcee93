/*
 * Loads an assembly stored as an encoded manifest resource of the executing assembly and answers
 * resource lookups from it. The static constructor hooks both resolve events and then asks for an
 * assembly named after the executing one plus a suffix. If the runtime cannot find that name,
 * AssemblyResolve fires, and OnAssemblyResolve decodes the resource and loads the bytes. The
 * result is kept in resourceAssembly for OnResourceResolve.
 */
using System;
using System.IO;
using System.Reflection;

internal class EmbeddedAssemblyLoader
{
	private static readonly Assembly resourceAssembly;

    static EmbeddedAssemblyLoader()
    {
        AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
        AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		string text = GetResourceName(executingAssembly);
		resourceAssembly = Assembly.Load(text);
    }

    /// <summary>
    /// The body is empty; calling it forces the static constructor to run, which registers the
    /// handlers.
    /// </summary>
    internal static void EnsureInitialized()
    {
    }

	private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args) {
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		string text = GetResourceName(executingAssembly);
		if (args.Name.StartsWith(text)) {
			Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(text);
			byte[] array = ResourceDecoder.Decode(97L, manifestResourceStream);
			return Assembly.Load(array);
		}
		return null;
	}

    private static string GetResourceName(Assembly assembly)
    {
        string text = assembly.FullName;
        int num = text.IndexOf(',');
        if (num >= 0) {
            text = text.Substring(0, num);
        }
        return text + "&&";
    }

	private static Assembly OnResourceResolve(object sender, ResolveEventArgs args) {
		if (resourceAssembly != null) {
			string[] manifestResourceNames = resourceAssembly.GetManifestResourceNames();
			foreach (string text in manifestResourceNames) {
				if (text == args.Name) {
					return resourceAssembly;
				}
			}
			return null;
		}
		return resourceAssembly;
	}
}
