/*
 * Compiles C# snippets in memory with CodeDom and caches each compiled module under the snippet's
 * exact source text, so ResolveMethod can hand back a reflected MethodInfo for a requested class
 * and method without compiling again. ResolveMethod holds one lock while it checks the cache, then
 * checks the set of snippets that failed before, and only then calls CompileSourceCode.
 * CompileSourceCode decrypts the source when a key is given, removes the assembly-info marker and
 * gets its references from GetRuntimeModelReferences. Any failure puts the source into the failure
 * set, and a snippet in that set is not compiled again. TryCompile is a separate check that
 * compiles with warnings treated as errors and returns the diagnostics as text.
 */
using IXLAVO.Logging;
using Microsoft.CSharp;
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Utilities
{
	public static partial class CompiledCodeCache
	{
		/// <summary>
		/// Assembly Info marker. Removed from the source code before compiling
		/// </summary>
		public const string AssemblyInfoMarker = "__##AssemblyInfo##__";

		/// <summary>
		/// Only the {0} slot exists, so formatting yields this using block followed by the given
		/// code.
		/// </summary>
		private const string FULL_CODE_TEMPLATE = @"
using System;
using System.Xml;
using IXLAVO;
using IXLAVO.Logging;
using IXLAVO.ExecuteCode;
using IXLAVO.PackagingAndSecurity;
using System.Collections.Generic;

{0}";

		#region Static Methods

		/// <summary>
		/// Keyed by SrcCode exactly as received, before any decryption, so a difference in
		/// whitespace alone gives a separate entry and a separate compile.
		/// </summary>
		static Dictionary<string, CacheEntry> s_compiledMethods = new Dictionary<string, CacheEntry>();

		/// <summary>
		/// Holds sources whose compile or decryption failed; ResolveMethod checks it before
		/// compiling and returns Unavailable for them.
		/// </summary>
		static HashSet<string> s_errorSnippetCodes = new HashSet<string>();

		static object s_lockCompiling = new object();

		/// <summary>
		/// The className and methodName arguments have no slot in the template, so the result
		/// depends on srcCode alone.
		/// </summary>
		public static string BuildReport(string srcCode, string className, string methodName)
		{
			return String.Format(FULL_CODE_TEMPLATE, srcCode, className, methodName);
		}

		/// <summary>
		/// Clears the source code and references outputs.
		/// </summary>
		public static void ClearOutputs(string srcCode, out string sourceCode, out string references)
		{
			// Both outputs are set to empty whatever srcCode holds.
			sourceCode = "";

			references = "";
		}

		public static List<string> ListCachedModuleNames()
		{
			// Most recently accessed module first.
			List<CacheEntry> sorted = s_compiledMethods.Values.OrderByDescending(_ => _.LastAccessUtc).ToList();

			return sorted.Select(_ => _.Module.FullyQualifiedName).ToList();
		}

		public static LookupResult ResolveMethod(CodeRunRequest info)
		{
			// Blank input returns early, is not logged and is not added to the failure set.
			if (string.IsNullOrWhiteSpace(info.SrcCode))
			{
				// fail silently
				return new LookupResult(LookupResult.LookupStatus.Unavailable);
			}

			lock (s_lockCompiling)
			{
				// A cache hit refreshes LastAccessUtc; a missing class or method then yields
				// TypeNotFound or MethodNotFound without marking the snippet failed.
				if (s_compiledMethods.TryGetValue(info.SrcCode, out var rec))
				{
					Module module = rec.Module;

					rec.LastAccessUtc = DateTime.UtcNow;

					return GetRuntimeMethodFromModel(info.ClassName, info.MethodName, module);
				}

				// Errored on this before
				// We don't want the logging spam again.
				if (s_errorSnippetCodes.Contains(info.SrcCode))
				{
					Log.Write(LogLevel.Warning, "Skip execute known failing code snippet {0}.", info.LogName);

					return new LookupResult(LookupResult.LookupStatus.Unavailable);
				}

				try
				{
					// Returns null on failed decryption, failed compilation or no modules; each of
					// these falls through to the failure set below.
					Module module = CompileSourceCode(info);

					if (module != null)
					{
						var record = new CacheEntry { Module = module };

						// The module is cached before the lookup, so later requests naming another
						// class or method in the same source reuse it.
						s_compiledMethods[info.SrcCode] = record;

						return GetRuntimeMethodFromModel(info.ClassName, info.MethodName, module);
					}
				}
				catch (Exception ex)
				{
					// Log as warning only. Code engine's broken when it's broken
					Log.WriteException(LogLevel.Warning, ex, "Exception when executing engine {0}", info.LogName);
				}

				// Reached on a null module or an exception.
				s_errorSnippetCodes.Add(info.SrcCode);

				return new LookupResult(LookupResult.LookupStatus.Unavailable);
			}
		}

		public static bool TryCompile(string filePath, out string compileResult)
		{
			return TryCompile(new CodeRunRequest("src-code-file-path", filePath, ""), out compileResult);
		}

		public static bool TryCompile(CodeRunRequest info, out string compileResult)
		{
			string srcCode = info.SrcCode;

			// Unlike CompileSourceCode, this path does not decrypt, writes no output file and
			// turns warnings into errors, so a snippet can resolve through ResolveMethod yet fail
			// here.
			CompilerParameters cp = new CompilerParameters
			{
				GenerateInMemory = true,
				GenerateExecutable = false,
				TreatWarningsAsErrors = true,
			};

			cp.ReferencedAssemblies.AddRange(GetRuntimeModelReferences(info));

			CodeDomProvider provider = new CSharpCodeProvider();
			CompilerResults results = provider.CompileAssemblyFromSource(cp, srcCode.Replace(AssemblyInfoMarker, ""));

			if (!results.Errors.HasErrors)
			{
				if (results.CompiledAssembly.GetModules().Any() == false)
				{
					compileResult = "Compiled Successfully, but no modules.";

					return false;
				}

				compileResult = "";

				return true;
			}

			StringBuilder vSb = new StringBuilder();

			foreach (CompilerError vError in results.Errors)
			{
				// Warnings are listed too, and the count below includes them.
				vSb.AppendFormat("   ({0}) Error #{1} (Line {2}):\n\n{3}", vError.IsWarning ? "Warning" : "Error", vError.ErrorNumber, vError.Line, vError.ErrorText);
			}

			compileResult = string.Format("Compiled Failed with {0} errors: {1}", results.Errors.Count.ToString(), vSb.ToString());

			return false;
		}

		private static LookupResult GetRuntimeMethodFromModel(string className, string methodName, Module module)
		{
			// The name must be namespace-qualified, because Module.GetType matches full type
			// names.
			Type type = module.GetType(className);

			if (type == null)
			{
				Log.Write(LogLevel.Message, "Cannot get class {0} from module {1}.", className, methodName);

				return new LookupResult(LookupResult.LookupStatus.TypeNotFound);
			}

			// GetMethod(string) matches public members only and throws AmbiguousMatchException
			// when the name is overloaded.
			MethodInfo methodInfo = type.GetMethod(methodName);

			if (methodInfo != null)
			{
				return new LookupResult(methodInfo);
			}

			return new LookupResult(LookupResult.LookupStatus.MethodNotFound);
		}

		/// <summary>
		/// Produces an in memory cached module.
		/// </summary>
		private static Module CompileSourceCode(CodeRunRequest info)
		{
			string srcCode = info.SrcCode;

			// Decrypt source code snippets before compiling. This encryption is deterrent only.
			if (info.EncryptionKey != null)
			{
				EasyCrypto vM2M = new EasyCrypto();

				// When the key equals the first literal, the second literal is passed in its
				// place; a failed decryption returns null.
				if (!vM2M.TryDecrypt(info.SrcCode, out srcCode, info.EncryptionKey == "Magic_Key" ? "Magic_IV" : info.EncryptionKey, null))
				{
					Log.Write(LogLevel.Message, "Decryption Failed {0}.", info.LogName);

					return null;
				}
			}

			string vLocalUID;

			using (MD5 md5Hash = MD5.Create())
			{
				// Hex MD5 of the received text with the dashes removed, for example bytes 0A 1B
				// give "0A1B", which makes the output file name unique per snippet.
				vLocalUID = BitConverter.ToString(md5Hash.ComputeHash(Encoding.UTF8.GetBytes(info.SrcCode))).Replace("-", string.Empty);
			}

			string vCodeWithoutUsings;

			string vUsingStatements = "";

			vCodeWithoutUsings = srcCode.Replace(AssemblyInfoMarker, vUsingStatements);

			var cp = new CompilerParameters
			{
				GenerateInMemory = true,

				GenerateExecutable = false,

				TreatWarningsAsErrors = false
			};

			cp.ReferencedAssemblies.AddRange(GetRuntimeModelReferences(info));

			// The ".g." in the file name becomes part of the assembly name, and
			// GetRuntimeModelReferences uses it to keep compiled snippets out of its default
			// references.
			cp.OutputAssembly = Path.Combine(Path.GetTempPath(), string.Format("code_snippet_{0}_{1}.dll", ".g.", vLocalUID));

			CodeDomProvider provider = new CSharpCodeProvider();

			CompilerResults results = provider.CompileAssemblyFromSource(cp, vCodeWithoutUsings);

			if (results.Errors.HasErrors)
			{
				var sb = new StringBuilder();

				foreach (CompilerError vError in results.Errors)
				{
					sb.AppendFormat("   ({0}) Error #{1} (Line {2}):\n\n{3}", vError.IsWarning ? "Warning" : "Error", vError.ErrorNumber, vError.Line, vError.ErrorText);
				}

				Log.Write(LogLevel.Warning, "Compile Failed {0}.{1} : {2} : {3}", info.ClassName, info.MethodName, results.Errors.Count.ToString(), sb.ToString());

				return null;
			}

			// Only the first module is kept.
			Module module = results.CompiledAssembly.GetModules().FirstOrDefault();

			if (module == null)
			{
				Log.Write(LogLevel.Warning, "Compiled Successfully, but no modules.");
			}

			return module;
		}

		private static string[] GetRuntimeModelReferences(CodeRunRequest info)
		{
			var references = info.References ?? "";

			// For example, "a.dll;\r\nb.dll" splits into ["a.dll", "b.dll"].
			var refs = references.Split(new[] { '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries);

			if (!refs.Any())
			{
				// With no explicit references, every loaded non-dynamic .exe that has a disk
				// location is referenced, and snippet assemblies are skipped.
				var assemblies = AppDomain.CurrentDomain.GetAssemblies()
					.Where(_ => !_.IsDynamic &&
						!String.IsNullOrWhiteSpace(_.Location) &&
						!_.FullName.Contains(".g.") &&
						_.Location.EndsWith(".exe", StringComparison.InvariantCultureIgnoreCase))
					.Select(_ => _.Location)
					.ToArray();

				Log.Write(LogLevel.Debug, "Runtime Assemblies Referenced: [ \r\n{0} \r\n]", String.Join("\r\n", assemblies));

				return assemblies;
			}

			var l = new List<string>();

			// The "//" test runs before trimming, so an indented "//" line is not skipped.
			foreach (var addl in refs
				.Where(_ => !_.StartsWith("//"))
				.Select(_ => _.Trim()))
			{
				try
				{
					// An already loaded assembly is matched by its manifest module file name,
					// ignoring case; otherwise the entry is loaded as a path.
					var loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(_ => (_.ManifestModule?.Name ?? "").Equals(addl, StringComparison.InvariantCultureIgnoreCase));

					var assembly = loaded ?? Assembly.LoadFrom(addl);

					l.Add(assembly.Location);
				}
				catch (Exception ex)
				{
					// A reference that fails is logged, and the remaining entries are still
					// processed.
					Log.WriteException(LogLevel.Warning, ex, "Could not add references: {0}. Executing engine {1}", addl, info.LogName);
				}
			}

			return l.ToArray();
		}
		#endregion
	}
}
