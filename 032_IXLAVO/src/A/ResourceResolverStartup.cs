/*
 * Loads an assembly that is embedded as an encoded resource and serves later resource lookups from
 * it. The static constructor hooks the current AppDomain's ResourceResolve and AssemblyResolve
 * events, then loads the name built by GetResourceName. That Load call is answered by
 * OnAssemblyResolve, which reads the manifest resource with the same name, decodes it with
 * ResourceDecoder.Decode and loads the resulting bytes. OnResourceResolve then answers resource
 * requests from the loaded assembly.
 */
namespace A {
    using System;
    
    
    [ObfuscationMarker()]
    internal sealed class ObfuscationMarkerAttribute : global::System.Attribute {
        
        public ObfuscationMarkerAttribute() {
        }
    }
    
    
    internal class EmbeddedAssemblyResolver {
        
        private static readonly global::System.Reflection.Assembly embeddedAssembly;
        
        /// <summary>
        /// The handlers are registered before Assembly.Load because that load can only succeed
        /// through OnAssemblyResolve.
        /// </summary>
        static EmbeddedAssemblyResolver() {
            global::System.AppDomain.CurrentDomain.ResourceResolve += new global::System.ResolveEventHandler(OnResourceResolve);
            global::System.AppDomain.CurrentDomain.AssemblyResolve += new global::System.ResolveEventHandler(OnAssemblyResolve);
            global::System.Reflection.Assembly executingAssembly = global::System.Reflection.Assembly.GetExecutingAssembly();
            string resourceName = GetResourceName(executingAssembly);
            embeddedAssembly = global::System.Reflection.Assembly.Load(resourceName);
        }
        
        public EmbeddedAssemblyResolver() {
        }

        /// <summary>
        /// Has an empty body; calling it forces the static constructor, and with it the hooks and
        /// the load, to run.
        /// </summary>
        internal static void Initialize() {
        }

        /// <summary>
        /// Matches by prefix, so a requested name such as "Lib&amp;&amp;, Version=..." is still
        /// served.
        /// </summary>
        private static global::System.Reflection.Assembly OnAssemblyResolve(object sender, global::System.ResolveEventArgs args) {
            global::System.Reflection.Assembly executingAssembly = global::System.Reflection.Assembly.GetExecutingAssembly();
            string resourceName = GetResourceName(executingAssembly);
            if (args.Name.StartsWith(resourceName)) {
                global::System.IO.Stream resourceStream = executingAssembly.GetManifestResourceStream(resourceName);
                byte[] assemblyBytes = ResourceDecoder.Decode(97L, resourceStream);
                return global::System.Reflection.Assembly.Load(assemblyBytes);
            }
            return null;
        }
        
        private static string GetResourceName(global::System.Reflection.Assembly assembly) {
            string name = assembly.FullName;
            int commaIndex = name.IndexOf(',');
            if ((commaIndex >= 0)) {
                name = name.Substring(0, commaIndex);
            }
            return (name + '&'+ '&');
        }
        
        /// <summary>
        /// Returns the embedded assembly only when one of its manifest resource names equals the
        /// requested name exactly, and null otherwise, including when no assembly was loaded.
        /// </summary>
        private static global::System.Reflection.Assembly OnResourceResolve(object sender, global::System.ResolveEventArgs args) {
            if ((embeddedAssembly != null)) {
                string[] resourceNames = embeddedAssembly.GetManifestResourceNames();
                for (int index = 0; (index < resourceNames.Length); index = (index + 1)) {
                    string resourceName = resourceNames[index];
                    if ((resourceName == args.Name)) {
                        return embeddedAssembly;
                    }
                }
                return null;
            }
            return embeddedAssembly;
        }
    }
}
