/*
 * Loads an assembly that is stored compressed as a manifest resource of the executing assembly,
 * and answers resource lookups from it. The static constructor runs once, before the first call to
 * RegisterResourceResolver, so the embedded assembly is already loaded when the handler is hooked.
 */
using System;
using System.Reflection;

namespace AssemblyLoading
{
    internal class EmbeddedAssemblyLoader
    {
        private static readonly Assembly _assemblyToLoad;

        static EmbeddedAssemblyLoader()
        {
            if (_assemblyToLoad == null)
            {
                var current = Assembly.GetExecutingAssembly();
                var currname = current.GetName().Name;

                // The embedded resource is the one whose name equals this assembly's simple name;
                // if no name matches, the field stays null.
                foreach (var x in current.GetManifestResourceNames())
                {
                    if (currname == x)
                    {
                        var stream = current.GetManifestResourceStream(currname);
                        var bytes = ResourceDecoder.Decompress(stream);

                        _assemblyToLoad = Assembly.Load(bytes);
                        return;
                    }
                }
            }
        }

        internal static void RegisterResourceResolver()
        {
            AppDomain.CurrentDomain.ResourceResolve += CurrentDomain_ResourceResolve;
        }

        /// <summary>
        /// Returns the embedded assembly only when it contains a resource named args.Name;
        /// otherwise, or when nothing was loaded, it returns null.
        /// </summary>
        static Assembly CurrentDomain_ResourceResolve(object sender, ResolveEventArgs args)
        {
            if (_assemblyToLoad != null)
            {
                foreach (var x in _assemblyToLoad.GetManifestResourceNames())
                {
                    if (x == args.Name)
                    {
                        return _assemblyToLoad;
                    }
                }
                return null;
            }
            else
            {
                return _assemblyToLoad;
            }
        }
    }
}
