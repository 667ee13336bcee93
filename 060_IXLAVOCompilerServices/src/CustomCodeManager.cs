/*
 * Compiles C# source text at runtime with Roslyn and hands back a reflected method that callers
 * can invoke. GetEntryPoint is the main path: under one lock it checks a cache of compiled modules
 * keyed by the exact source text, then a set of sources that already failed, and only then calls
 * CompileStringIntoWorkingAssembly. That method may decrypt the text first, gathers references
 * through GetRefNodes, emits into memory and loads the first module.
 * GetEntryPointReflectionCallThrough then finds the class and method by name in that module.
 * TestCompile shares the reference and emit steps but treats warnings as failure and returns the
 * diagnostics as text instead of caching anything.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using IXLAVO.Logging;

namespace IXLAVO.CompilerServices
{
	/// <summary>
	/// This class handles compiling custom code from strings into an Entry Delegate call which can be executed.
	/// </summary>
	public static class CustomCodeManager
	{
        /// <summary>
        /// Holds a loaded module with the time it was last handed out; GetEntryPoint refreshes the
        /// time on each cache hit and GetCurrentModules sorts by it, newest first.
        /// </summary>
        class CachedModule
        {
            public System.DateTime LastUsedUtc = System.DateTime.UtcNow;
            public System.Reflection.Module Module;
        }

        public const string ASSEMBLY_INFO_REPLACE_TAG = "__##AssemblyInfo##__";
		/// <summary>
		/// Prefix of every assembly built by CompileStringIntoWorkingAssembly; GetRefNodes drops
		/// loaded assemblies whose full name contains it, so earlier snippets are not fed as
		/// references into later compiles.
		/// </summary>
		private const string ASSEMBLY_NAME_PREFIX = "IR.Util.RuntimeCodeSnippet_";
		/// <summary>
		/// Keyed by the source text exactly as received, before any decryption, so two requests
		/// that differ by a single character compile separately; nothing in this class removes
		/// entries.
		/// </summary>
		private static readonly Dictionary<string, CachedModule> m_SrcCodeCompiledClassCache = new Dictionary<string, CachedModule>();
		/// <summary>
		/// Sources whose compile returned no module or threw; once listed they are refused without
		/// a new attempt for the rest of the process, since nothing here clears the set.
		/// </summary>
		private static readonly HashSet<string> m_SrcCodeFailedCache = new HashSet<string>();
		/// <summary>
		/// Guards both caches; the whole lookup, compile and store sequence runs under it, so
		/// concurrent requests for the same source compile it only once.
		/// </summary>
		private static readonly object m_SrcCodeLock = new object();

        /// <summary>
        /// Provides a list of the current cached modules
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCurrentModules() => m_SrcCodeCompiledClassCache.Values.OrderByDescending(b => b.LastUsedUtc).Select(b => b.Module.FullyQualifiedName).ToList();
		/// <summary>
		/// Build the source up.
		/// </summary>
		/// <returns>The constructed source.</returns>
		/// <param name="sUsings">S usings.</param>
		/// <param name="sNamespace">S namespace.</param>
		/// <param name="sSrc">S source.</param>
		public static string ConstructSource(string sUsings, string sNamespace, string sSrc) => string.Format(@"{0}{1}{2}{0}{3}", Environment.NewLine, sUsings, sNamespace, sSrc);

        /// <summary>
        /// Deconstruct the sources to accessible individual parts, at the moment this function does nothing since the jobserver is the one who does the work.
        /// </summary>
        /// <param name="srcBlob"></param>
        /// <param name="sUsings"></param>
        /// <param name="sSrc"></param>
        public static void DeConstructSource(string srcBlob, out string sUsings, out string sSrc)
		{
			sUsings = "";
			sSrc = "";
		}

        /// <summary>
        /// Pairs an outcome with the method found; Method stays null for every result other than
        /// OK.
        /// </summary>
        public class GetEntryPointResult
        {
            public enum Results { OK, FailedCompile, ClassNotFound, MethodNotFound }
            private MethodInfo m_method;
            private Results m_result;

            public GetEntryPointResult(MethodInfo method) { Result = Results.OK; Method = method; }
            public GetEntryPointResult(Results result) => Result = result;
            public MethodInfo Method { get => m_method; set => m_method = value; }
            public Results Result { get => m_result; set => m_result = value; }
        }
        public static GetEntryPointResult GetEntryPoint(CallPointRequest cpr)
        {
            // Empty or whitespace source is reported as FailedCompile without touching either
            // cache.
            if (string.IsNullOrWhiteSpace(cpr.SrcCode))
                return new GetEntryPointResult(GetEntryPointResult.Results.FailedCompile);

            lock (m_SrcCodeLock)
            {
                if (m_SrcCodeCompiledClassCache.TryGetValue(cpr.SrcCode, out var cccc))
                {
                    cccc.LastUsedUtc = System.DateTime.UtcNow;
                    // A cached module can still give ClassNotFound or MethodNotFound, because the
                    // class and method names come from each request and are not part of the cache
                    // key.
                    return GetEntryPointReflectionCallThrough(cpr.ClassName, cpr.MethodName, cccc.Module);
                }
                else if (m_SrcCodeFailedCache.Contains(cpr.SrcCode))
                {
                    Log.Write(LogLevel.WARNING, "Previously failed compile for \"{0}\", not trying again.", cpr.LogName);
                    return new GetEntryPointResult(GetEntryPointResult.Results.FailedCompile);
                }

                try
                {
                    // try to compile
                    var module = CompileStringIntoWorkingAssembly(cpr);
                    // A null module means decryption failed, the emit failed or no module was
                    // found; it falls through to the failed cache just as an exception does.
                    if (module != null)
                    {
                        var cccc2 = new CachedModule
                        {
                            Module = module
                        };
                        // Only the module is cached, not the method, so one source can serve
                        // requests for different classes and methods.
                        m_SrcCodeCompiledClassCache[cpr.SrcCode] = cccc2;
                        return GetEntryPointReflectionCallThrough(cpr.ClassName, cpr.MethodName, module);
                    }
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.WARNING, e, "Exception in CallAPointInSourceCode( \"{0}\" ). ま!Did you restart your API Service since you most recently changed Plugin Code so that it reloaded the new implementation? Reloading BuildMaster-API won't help you here!", cpr.LogName);
                }
                // Reached both on a null module and on an exception, so an error such as an
                // unresolved reference also blocks this exact source from then on.
                var added = m_SrcCodeFailedCache.Add(cpr.SrcCode);
                return new GetEntryPointResult(GetEntryPointResult.Results.FailedCompile);
            }
		}
		/// <summary>
		/// Test compiles the given source.
		/// </summary>
		/// <param name="src">Source code.</param>
		/// <param name="strErrors">The build errors, empty on success.</param>
		/// <returns></returns>
		public static bool TestCompile(string src, out string strErrors) => TestCompile(new CallPointRequest("Test Compile", src, ""), out strErrors);

        /// <summary>
        /// Unlike CompileStringIntoWorkingAssembly this never decrypts, caches or names the
        /// assembly, and it uses warning level 4 with warnings counted as failure.
        /// </summary>
        public static bool TestCompile(CallPointRequest cpr, out string strErrors)
        {
            var tree = CSharpSyntaxTree.ParseText($"{cpr.SrcCode}");

            var refNode = GetRefNodes(cpr);
            var references = refNode.Select(ri => AssemblyMetadata.CreateFromFile(ri).GetReference());
            var compilation = CSharpCompilation.Create(null, new[] { tree }, references,
                new CSharpCompilationOptions(
                    outputKind: OutputKind.DynamicallyLinkedLibrary,
                    optimizationLevel: OptimizationLevel.Debug,
                    allowUnsafe: false,
                    warningLevel: 4,
                    reportSuppressedDiagnostics: false));

            using (var ms = new System.IO.MemoryStream())
            {
                var result = compilation.Emit(ms);

                if (result.Success)
                {
                    // A successful emit with any warning still falls through to the failure text
                    // below; for example, one unused-variable warning yields "Build Failed: 1
                    // Issues".
                    if (!result.Diagnostics.Any(d => d.Severity >= DiagnosticSeverity.Warning))
                    {
                        // Loading checks that the emitted bytes form a loadable assembly; the
                        // result is not stored in either cache.
                        var testAssembly = Assembly.Load(ms.GetBuffer());

                        var types = testAssembly.GetModules();
                        var firstModule = types.Length > 0 ? types[0] : null;
                        if (firstModule == null)
                        {
                            strErrors = "Build OK but no type exported";
                            return false;
                        }

                        strErrors = "";
                        return true;
                    }
                }

                var sb = new StringBuilder();
                foreach (var diagnostic in result.Diagnostics)
                {
                    if (diagnostic.Severity >= DiagnosticSeverity.Warning)
                    {
                        sb.AppendFormat("ErrorMessage: \"{0}\"\r\n", diagnostic);
                    }
                }

                // The count includes warnings and errors alike, matching the filter used for the
                // message lines.
                strErrors = $"Build Failed: {result.Diagnostics.Count(d => d.Severity >= DiagnosticSeverity.Warning)} Issues \r\n{sb.ToString()}";
                return false;
            }
        }


        
        /// <summary>
        /// Type.GetMethod(string) only finds public members and throws AmbiguousMatchException when
        /// several overloads share the name.
        /// </summary>
        private static GetEntryPointResult GetEntryPointReflectionCallThrough(string className, string methodName, Module module)
        {
            // Module.GetType needs the namespace-qualified name, for example "Ns.Cls" rather than
            // "Cls", and returns null when nothing matches.
            var classType = module.GetType(className);

            if (classType == null)
            {
                Log.Write(LogLevel.DEBUG, "Could not find class '{0}' in compiled code with method '{1}'", className, methodName);
                return new GetEntryPointResult(GetEntryPointResult.Results.ClassNotFound);
            }

            var method = classType.GetMethod(methodName);
            if (method != null)
            {
                return new GetEntryPointResult(method);
            }

            return new GetEntryPointResult(GetEntryPointResult.Results.MethodNotFound);
        }

        /// <summary>
        /// Compiles the string into an assembly and returns its first module.
        /// </summary>
        /// <param name="cpr"></param>
        /// <returns></returns>
        private static Module CompileStringIntoWorkingAssembly(CallPointRequest cpr)
        {
            string srcCode = cpr.SrcCode;
            // A null key means the text is plain source; any non-null key makes the text be
            // treated as encrypted and decrypted first.
            if (cpr.EncryptionKey != null)
            {
                var crypto = new IXLAVO.Util.EasyCrypto();
                if (!crypto.TryDecrypt(cpr.SrcCode, out srcCode, cpr.EncryptionKey == "" ? "ENCRYPTION_KEY_PLACEHOLDER" : cpr.EncryptionKey, null))
                {
                    // Returning null here sends the caller down the failed path, so this source is
                    // added to the failed cache.
                    Log.Write(LogLevel.DEBUG, "Couldn't decrypt encrypted src code snippet assigned to \"{0}\"", cpr.LogName);
                    return null;
                }
            }

            string assemblyFriendlyName;
            using (var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
            {
                // The name is built from the hash of the received text, not the decrypted text,
                // giving 32 hex digits once the dashes are removed; identical sources therefore
                // get identical assembly names.
                assemblyFriendlyName = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(cpr.SrcCode))).Replace("-", string.Empty);
            }

            var tree = CSharpSyntaxTree.ParseText($"{srcCode}");
            // Both compile paths resolve references the same way, so a snippet that passes
            // TestCompile sees the same reference set here.
            var refNodes = GetRefNodes(cpr);
            
            var references = refNodes.Select(ri => AssemblyMetadata.CreateFromFile(ri).GetReference());
            var compilation = CSharpCompilation.Create
                                        (
                                          ASSEMBLY_NAME_PREFIX + assemblyFriendlyName,
                                          new[] { tree },
                                          references,
                                          new CSharpCompilationOptions
                                          (
                                            outputKind: OutputKind.DynamicallyLinkedLibrary,
                                            optimizationLevel: OptimizationLevel.Debug,
                                            allowUnsafe: false
                                          )
                                        );
            using (var ms = new System.IO.MemoryStream())
			{
				EmitResult result = compilation.Emit(ms);
				
				if (result.Success)
				{
                    // Only the first module is kept, which for a single-module in-memory assembly
                    // is its manifest module.
                    var module = Assembly.Load(ms.GetBuffer()).GetModules().FirstOrDefault();
                    if (module == null)
                        Log.Write(LogLevel.WARNING, "No module found even though reflection load was successful");

                    return module;
                }
				else
				{
					StringBuilder sb = new StringBuilder();
					
					foreach (Diagnostic diagnostic in result.Diagnostics)
					{
						// Only errors are gathered here, unlike TestCompile, which also reports
						// warnings.
						if (diagnostic.Severity >= DiagnosticSeverity.Error)
						{
							sb.AppendFormat("ErrorMessage: \"{0}\"\r\n", diagnostic);
						}
					}

					Log.Write(LogLevel.WARNING, "Failed compile for \"{0}\"({2}) into assembly. Failure Reason {1}.", cpr.ClassName, cpr.MethodName, result.Diagnostics.Count(d => d.Severity >= DiagnosticSeverity.Error), sb);
				}
			}
            
            return null;
        }

        /// <summary>
        /// Gets the current reference paths from request, or from the app domain
        /// </summary>
        /// <param name="cpr"></param>
        /// <returns></returns>
        private static string[] GetRefNodes(CallPointRequest cpr)
        {
            // build references
            var refNodes = (cpr.References ?? "")
                .Split(new[] { '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries);

            // With no listed references, every non-dynamic loaded assembly with a .dll file
            // location is referenced instead, excluding earlier snippet assemblies by their name
            // prefix.
            if (!refNodes.Any())
            {
                var lAssemblyNames = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(b => !b.IsDynamic && !string.IsNullOrWhiteSpace(b.Location) && !b.FullName.Contains(ASSEMBLY_NAME_PREFIX) && b.Location.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
                    .Select(b => b.Location)
                    .ToArray();

                Log.Write(Logging.LogLevel.TRACE, @"Using list of all current references {0}", string.Join("|", lAssemblyNames));
                return lAssemblyNames;
            }

            var paths = new List<string>();
            // Lines starting with "#" are skipped as comments; the check runs before trimming, so
            // " #x" is kept and becomes "#x".
            foreach (var dllReference in refNodes.Where(b => !b.StartsWith("#")).Select(b => b.Trim()))
            {
                try
                {
                    // Each entry is first matched, ignoring case, against the manifest module
                    // names of loaded assemblies such as "Foo.dll"; otherwise it is loaded from
                    // that path, which also loads it into the app domain.
                    var asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(b => (b.ManifestModule?.Name ?? "").Equals(dllReference, StringComparison.InvariantCultureIgnoreCase)) ?? Assembly.LoadFrom(dllReference);
                    paths.Add(asm.Location);
                }
                catch (Exception e)
                {
                    // A reference that cannot be found is logged and skipped, so compilation goes
                    // on with the rest and may then fail on missing types.
                    Log.WriteException(Logging.LogLevel.WARNING, e, "Failed to locate assembly {0} to reference in \"{1}\" would have to install it on the server, please refer to the manual.", dllReference, cpr.LogName);
                }
            }
            // An empty array here does not trigger the app domain fallback, which runs only when
            // no entries were listed at all.
            return paths.ToArray();
        }
       



    }// end class
}
