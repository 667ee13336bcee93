using System;
using System.Reflection;
using App.Networking;

#pragma warning disable IDE0044 // Add readonly modifier. Turbo bork regardless so ignoring
#pragma warning disable IDE1006 // Add _ to stuff
namespace CellGuardSupport
{
    /// <summary>
    /// Holds the assembly unpacked from this plugin's own manifest resource, so resource lookups
    /// the plugin cannot satisfy can be answered from it.
    /// </summary>
    internal class EmbeddedAssemblyLoader
    {
        static readonly Assembly _subAssembly = null;

        static EmbeddedAssemblyLoader()
        {
            // Only init the one assembly once.
            if (_subAssembly == null)
            {
                var entryAssembly = Assembly.GetExecutingAssembly(); // Is the plugin (not GlobalViewAmin)
                var entryName = entryAssembly.GetName().Name;

                foreach (var assemblyName in entryAssembly.GetManifestResourceNames())
                {
                    if (entryName == assemblyName)
                    {
                        // The resource whose name equals the assembly's simple name carries the
                        // packed sub-assembly; it is decoded to raw bytes before loading.
                        var uncompressedBytes = PayloadDecoder.DecodeWithFallback(97L, entryAssembly.GetManifestResourceStream(entryName));

                        _subAssembly = Assembly.Load(uncompressedBytes);

                        // Stops at the first matching resource, so only one sub-assembly is ever
                        // loaded.
                        return;
                    }
                }
            }
        }

        public EmbeddedAssemblyLoader()
        {
        }

        internal static void RegisterResourceResolver()
        {
            // Must run before the first missed resource lookup, or that lookup fails without
            // reaching this handler.
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(FindEmbeddedLibrary);
        }

        //Handler for the ResourceResolve event
        private static Assembly FindEmbeddedLibrary(object sender, ResolveEventArgs eventArgs)
        {
            if (_subAssembly != null)
            {
                foreach (var resource in _subAssembly.GetManifestResourceNames())
                {
                    if (resource == eventArgs.Name)
                    {
                        return _subAssembly;
                    }

                }

                // Returning null lets the runtime report the resource as not found, rather than
                // handing back an assembly that lacks it.
                return null;
            }
            else
            {
                return _subAssembly;
            }
        }
    }
}
#pragma warning restore IDE1006 // Add _ to stuff
#pragma warning restore IDE0044 // Add readonly modifier
