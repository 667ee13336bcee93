/*
 * Picks the registry-backed filter on Windows; on any other OS it writes a trace line and returns
 * the filter that allows and blocks nothing.
 */
using IXLAVO.Util;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace IXLAVO.Logging
{
	public static class ConfiguredCategoryFilterFactory
	{
		public static ICategoryFilter Create() {
			if(RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {
				return new Annotations.RegistryCategoryFilter();
			} else {
				System.Diagnostics.Trace.WriteLine("CategoryFilterFactory: creating dummy category filter for " + RuntimeInformation.OSDescription + ".");
				return new Annotations.NullCategoryFilter();
			}
		}
	}
}
