using System;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;
using IXLAVO.Logging;

namespace Utilities
{
	public static partial class CompiledCodeCache
	{
		/// <summary>
		/// Runtime Code Container module
		/// </summary>
		private const string RUNTIME_CODE_CONTAINER_MODULE_KEY = "IXLAVO.Util.RuntimeCodeSnippet_";

		/// <summary>
		/// Cached compiled module
		/// </summary>
		private class CacheEntry
		{
			/// <summary>
			/// Compiled Runtime Module
			/// </summary>
			public Module Module;

			/// <summary>
			/// Last time the cached module was accessed
			/// </summary>
			public DateTime LastAccessUtc = DateTime.UtcNow;
		}

		/// <summary>
		/// Method is set only for Success. For every other status it stays null.
		/// </summary>
		public class LookupResult
		{
			private MethodInfo _method;

			private LookupStatus _result;

			public LookupResult(MethodInfo methodInfo)
			{
				Result = LookupStatus.Success;

				Method = methodInfo;
			}

			public LookupResult(LookupStatus result)
			{
				Result = result;
			}

			public MethodInfo Method { get => _method; set => _method = value; }
			public LookupStatus Result { get => _result; set => _result = value; }

			/// <summary>
			/// Unavailable covers empty source, failed decryption or compilation, and snippets that
			/// failed before.
			/// </summary>
			public enum LookupStatus
			{
				Success = 0,
				Unavailable = 1,
				TypeNotFound = 2,
				MethodNotFound = 3
			}
		}
	}
}
