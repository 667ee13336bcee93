/*
 * Compiles C# snippets at run time with the CodeDom C# provider and hands back a public method
 * from them. GetEntryPoint is the way in: under one lock it looks the source text up in a cache of
 * compiled modules and skips sources whose earlier attempt failed. Otherwise it calls CompileCode,
 * which decrypts when a key is given, strips the assembly-info tag, gets references from
 * GetParameterReferences and compiles to a temp DLL. FetchMethod then finds the class and method
 * by name. TestCompile runs a similar compile with warnings treated as errors and returns the
 * error text instead of caching anything.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Microsoft.CSharp;

namespace IXLAVO.Util
{
  public static class CodeSnippetManager
  {
    /// <summary>
    /// Marker that both TestCompile and CompileCode remove from the source before compiling, by
    /// replacing it with an empty string.
    /// </summary>
    public const string ASSEMBLY_INFO_REPLACE_TAG = "__##AssemblyInfo##__";
    /// <summary>
    /// Prefix of the temp output DLL names; GetParameterReferences uses it to keep snippet
    /// assemblies compiled here out of the default reference list.
    /// </summary>
    private const string CLASS_PREFIX = "IXLAVO.Util.RuntimeCodeSnippet_";

    /// <summary>
    /// Compiled modules keyed by the raw request source, which is still encrypted when a key is
    /// used; the code shown only ever adds entries.
    /// </summary>
    private static readonly Dictionary<string, CachedModule> s_cache = new Dictionary<string, CachedModule>();
    /// <summary>
    /// Keys made from source, key and references of attempts that failed; a key listed here is not
    /// compiled again.
    /// </summary>
    private static readonly HashSet<string> s_sourcecodeFailed = new HashSet<string>();
    /// <summary>
    /// Guards both collections; GetEntryPoint holds it for the whole compile, so concurrent
    /// requests compile one at a time.
    /// </summary>
    private static readonly object objectLock = new object();

    public static string ConstructSource(string sUsings, string sNamespace, string sSrc)
    {
      return string.Format(@"{1}{2}{3}
", Environment.NewLine, sUsings, sNamespace, sSrc);
    }

    public static void DeConstructSource(string srcBlob, out string sUsings, out string sSrc)
    {
      sUsings = "";
      sSrc = "";
    }

    public static List<string> GetCurrentModules()
    {
      lock (objectLock)
      {
        // Most recently used first, giving each cached module's FullyQualifiedName.
        return s_cache.Values.OrderByDescending(a => a.LastAccessUtc).Select(a => a.LoadedModule.FullyQualifiedName).ToList();
      }
    }

    /// <summary>
    /// Dynamically loads and compiles a block of source code.  Will only reverify if the src code changes.
    /// </summary>
    /// <returns>Result holding the method info of the entry point, or the reason it could not be found</returns>
    public static GetEntryPointResult GetEntryPoint(CallPointRequest cpr)
    {
      // Blank source fails at once and is neither cached nor recorded as failed.
      if (string.IsNullOrWhiteSpace(cpr.SrcCode))
      {
        return new GetEntryPointResult(GetEntryPointResult.Results.FailedCompile);
      }

      lock (objectLock)
      {
        // Only the source text is the cache key, so a hit is reused even if the key or references
        // differ from the request that built it.
        if (s_cache.TryGetValue(cpr.SrcCode, out CachedModule cacheItem))
        {
          cacheItem.LastAccessUtc = DateTime.UtcNow;
          return FetchMethod(cpr.ClassName, cpr.MethodName, cacheItem.LoadedModule);
        }

        //this code has been tried before and has failed
        var failKey = string.Join("\u0001", cpr.SrcCode, cpr.EncryptionKey == null ? "" : "k" + cpr.EncryptionKey, cpr.References ?? "");
        // Parts are separated by U+0001 and a key gets a k prefix, so a null key adds nothing
        // while an empty key adds "k", giving different entries.
        if (s_sourcecodeFailed.Contains(failKey))
        {
          Logging.Log.Write(Logging.LogLevel.Warning, @"Code has failed to build, skipping load for '{0}'", cpr.LogName);
          return new GetEntryPointResult(GetEntryPointResult.Results.FailedCompile);
        }

        try
        {
          // Null comes back on failed decryption, compile errors or a missing module; like an
          // exception, each of these falls through to recording the fail key.
          var m = CompileCode(cpr);
          if (m != null)
          {
            var item = new CachedModule {LoadedModule = m};
            // Only successful builds are cached; a missing class or method in the result is
            // returned without marking the source as failed.
            s_cache[cpr.SrcCode] = item;
            return FetchMethod(cpr.ClassName, cpr.MethodName, m);
          }
        }
        catch (Exception ex)
        {
          Logging.Log.WriteException(Logging.LogLevel.Warning, ex,
            @"Code has failed to compile for '{0}', skipping this code in the future", cpr.LogName);
        }

        //it failed, don't even try in the future
        s_sourcecodeFailed.Add(failKey);

        return new GetEntryPointResult(GetEntryPointResult.Results.FailedCompile);
      }
    }

    /// <summary>
    /// Verify the code is valid
    /// </summary>
    public static bool TestCompile(string src, out string strErrors)
    {
      // Empty references make GetParameterReferences fall back to every loaded DLL.
      return TestCompile(new CallPointRequest("testcompile", src, ""), out strErrors);
    }

    public static bool TestCompile(CallPointRequest cpr, out string strErrors)
    {
      var source = cpr.SrcCode;
      // Unlike CompileCode, warnings count as errors here, so source with only warnings fails this
      // check while CompileCode would still accept it.
      var compileParams = new CompilerParameters
      {
        GenerateInMemory = true,
        GenerateExecutable = false,
        TreatWarningsAsErrors = true
      };
      compileParams.ReferencedAssemblies.AddRange(GetParameterReferences(cpr));

      var compiler = new CSharpCodeProvider();
      // The source is compiled as given, without decryption.
      var results = compiler.CompileAssemblyFromSource(compileParams,
        source.Replace(CodeSnippetManager.ASSEMBLY_INFO_REPLACE_TAG, "")); //load as text
      if (results.Errors.HasErrors == false)
      {
        if (results.CompiledAssembly.GetModules().Any() == false)
        {
          strErrors = @"Compilation error - Invalid Module";
          return false; //no module
        }

        strErrors = "";
        return true; //ok
      }

      var sbErrors = new StringBuilder();
      foreach (CompilerError ce in results.Errors)
      {
        sbErrors.AppendFormat(@"
======{0}, Error: {1} Line: {2}, Text: {3}",
          ce.IsWarning ? "warning" : "error",
          ce.ErrorNumber,
          ce.Line,
          ce.ErrorText);
      }

      // The count includes warnings as well as errors, and each one is listed with its number,
      // line and text.
      strErrors = string.Format(@"{0} errors detected
{1}",
        results.Errors.Count.ToString(),
        sbErrors.ToString());

      return false; //failed, invalid reference(s) or syntax
    }

    private static GetEntryPointResult FetchMethod(string className, string methodName, Module module)
    {
      // Module.GetType needs the namespace-qualified name and matches it case-sensitively.
      var type = module.GetType(className);
      if (type == null)
      {
        Logging.Log.Write(Logging.LogLevel.Message, @"Failed to find class '{0}' in method '{1}'", className, methodName);
        return new GetEntryPointResult(GetEntryPointResult.Results.ClassNotFound);
      }

      // This overload of GetMethod finds public methods only.
      var method = type.GetMethod(methodName);
      if (method != null)
      {
        return new GetEntryPointResult(method);
      }

      return new GetEntryPointResult(GetEntryPointResult.Results.MethodNotFound);
    }

    private static Module CompileCode(CallPointRequest request)
    {
      var source = request.SrcCode;

      if (request.EncryptionKey != null)
      {
        var crypto = new EasyCrypto();
        // A key of "default" is swapped for a fixed key before TryDecrypt; if decryption fails,
        // null is returned and the caller records the fail key.
        if (!crypto.TryDecrypt(request.SrcCode, out source, request.EncryptionKey == "default" ? "DEFAULT_KEY_PLACEHOLDER" : request.EncryptionKey, null))
        {
          Logging.Log.Write(Logging.LogLevel.Message, @"Failed to decrypt source Code '{0}'", request.LogName);
          return null;
        }
      }

      string hashName;
      using (var md5 = new MD5CryptoServiceProvider())
      {
        // The hash is taken over the request source before decryption. It names the temp DLL:
        // IXLAVO.Util.RuntimeCodeSnippet__ followed by 32 hex digits, since the MD5 bytes lose
        // their dashes.
        hashName = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(request.SrcCode))).Replace("-",
          string.Empty);
      }

      //so long as the code doesn't have the tag, don't even worry about it
      var sReplaceWithAssemblyNames = "";
      source = source.Replace(CodeSnippetManager.ASSEMBLY_INFO_REPLACE_TAG, sReplaceWithAssemblyNames);

      var compileParams = new CompilerParameters
      {
        GenerateInMemory = true,
        GenerateExecutable = false,
        TreatWarningsAsErrors = false
      };
      
      compileParams.ReferencedAssemblies.AddRange(GetParameterReferences(request));
      compileParams.OutputAssembly = Path.Combine(Path.GetTempPath(), string.Format("{0}_{1}.dll", CLASS_PREFIX,  hashName));

      var compiler = new CSharpCodeProvider();
      var results = compiler.CompileAssemblyFromSource(compileParams, source); //load as text
      if (results.Errors.HasErrors)
      {
        var sbErrors = new StringBuilder();
        foreach (CompilerError ce in results.Errors)
        {
          sbErrors.AppendFormat(@"
======{0}, Error: {1} Line: {2}, Text: {3}",
            ce.IsWarning ? "warning" : "error",
            ce.ErrorNumber,
            ce.Line,
            ce.ErrorText);
        }

        Logging.Log.Write(Logging.LogLevel.Warning, @"{0}.{1} has failed to compile with {2} errors{3}", request.ClassName, request.MethodName, results.Errors.Count.ToString(),
          sbErrors.ToString());
        return null; //failed
      }

      // A build with no module returns null after the warning, and GetEntryPoint treats that as a
      // failure.
      var module = results.CompiledAssembly.GetModules().FirstOrDefault();
      if (module == null)
      {
        Logging.Log.Write(Logging.LogLevel.Warning, @"Compilation completed, but no module was detected");
      }

      return module;
    }

    private static string[] GetParameterReferences(CallPointRequest request)
    {
      var sRefs = request.References ?? "";
      // References may be separated by CR, LF or semicolons; empty pieces are dropped.
      var assemblyReferences = sRefs.Split(new[]
      {
        '\r',
        '\n',
        ';'
      }, StringSplitOptions.RemoveEmptyEntries);

      // With no references listed, every loaded non-dynamic assembly whose location ends in .dll
      // is used. Assemblies whose full name contains CLASS_PREFIX, the snippets compiled here, are
      // left out.
      if (!assemblyReferences.Any())
      {
        //default to all assemblies
        var assemblyNames = AppDomain.CurrentDomain.GetAssemblies()
          .Where(a =>
            a.IsDynamic == false && string.IsNullOrWhiteSpace(a.Location) == false &&
            a.FullName.Contains(CLASS_PREFIX) == false &&
            a.Location.EndsWith(@".dll", StringComparison.InvariantCultureIgnoreCase)).Select(a => a.Location)
          .ToArray();

        Logging.Log.Write(Logging.LogLevel.Debug, @"Defaulting to use referenced assemblies {0}",
          string.Join(@"
", assemblyNames));

        return assemblyNames;
      }

      var referenceList = new List<string>();
      // The // check runs before trimming, so an indented "  //x" is kept. For example
      // "System.dll;\n//Old.dll;Foo.dll" yields System.dll and Foo.dll.
      foreach (var r in assemblyReferences.Where(a => a.StartsWith("//") == false).Select(a => a.Trim()))
      {
        try
        {
          // A loaded assembly whose manifest module name matches, ignoring case, is reused;
          // otherwise the text is loaded as a path. Failures are logged and the entry is dropped,
          // so the compile goes ahead with fewer references.
          var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => (a.ManifestModule?.Name ?? "").Equals(r, StringComparison.InvariantCultureIgnoreCase)) ?? Assembly.LoadFrom(r);
          referenceList.Add(assembly.Location);
        }
        catch (Exception ex)
        {
          Logging.Log.WriteException(Logging.LogLevel.Warning, ex, @"Failed to find referenced assembly '{0}' in use by '{1}'", r,
            request.LogName);
        }
      }

      return referenceList.ToArray();
    }

    #region Nested type: GetEntryPointResult

    /// <summary>
    /// Holds either a method with Result OK, or a failure code with Method left null.
    /// </summary>
    public class GetEntryPointResult
    {
      public GetEntryPointResult(MethodInfo method)
      {
        Result = Results.OK;
        Method = method;
      }

      public GetEntryPointResult(Results result)
      {
        Result = result;
      }

      public MethodInfo Method { get; set; }

      public Results Result { get; set; }

      #region Results enum

      public enum Results
      {
        OK,
        FailedCompile,
        ClassNotFound,
        MethodNotFound
      }

      #endregion
    }

    #endregion

    #region Nested type: CachedModule

    private class CachedModule
    {
      /// <summary>
      /// Set when the entry is created and refreshed on each cache hit; GetCurrentModules orders by
      /// it.
      /// </summary>
      public DateTime LastAccessUtc = DateTime.UtcNow;
      public Module LoadedModule;
    }

    #endregion
  }
}
