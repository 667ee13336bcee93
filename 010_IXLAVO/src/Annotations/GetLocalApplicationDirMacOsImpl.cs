/*
 * Picks the ITextChannel implementation for the current OS and stores one string setting through
 * it. On Windows the value lives under a named value in the current user's registry subkey. Send
 * writes the value, Flush overwrites it with an empty string, and TryReceive reads it back. On any
 * other OS the methods only log warnings, and TryReceive reports nothing.
 */
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Diagnostics;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace Annotations
{
	internal static class PlatformFactory
	{
		public static ITextChannel	Create()
		{
			// On Windows this returns early; any other OS writes a trace line and falls through to
			// the no-op version below.
			if( RuntimeInformation.IsOSPlatform( OSPlatform.Windows))
				return new RegistryLanguageSettings();
			else
				Trace.WriteLine( "The operating system \"" + System.Runtime.InteropServices.RuntimeInformation.OSDescription + "\" is an unrecognized OS, using no-op version of GetLocalApplicationDirMacOs.");
			return new UnsupportedLanguageSettings();
		}
	}
	internal class UnsupportedLanguageSettings: ITextChannel
	{
		public void   Flush()
		{
			Log.Write( LogLevel.Warning, "MacOs version does not notice when the application data dir has changed.");
		}
		public void	Send(string dir)
		{
			Log.Write( LogLevel.Warning, "MacOs version does not actually remember the dir set: ~/Library/Application Support.");
		}
		public bool	TryReceive( out string  appDataPath)
		{
			Log.Write( LogLevel.Warning, "MacOs version does not actually get this. Returning path to: ~/Library/Application Support.");
			// TryReceive always yields null and false here, so callers need their own fallback.
			appDataPath= null;
			return false;
		}
	}
	internal class RegistryLanguageSettings: ITextChannel
	{
		const string	valNameForAppNameInfo= "DefaultTranslationLanguage";
		public void   Flush()
		{
			// Flush stores an empty string instead of deleting the value, and TryReceive treats an
			// empty string as unset, so it returns false after Flush.
			bool ok= RegistryHelper.SetValue(
				Microsoft.Win32.Registry.CurrentUser, IRDefaults.REG_SUBKEY_BASE, valNameForAppNameInfo, "");
		}
		public void	Send(string dir)
		{
			bool ok= RegistryHelper.SetValue(
				Microsoft.Win32.Registry.CurrentUser, IRDefaults.REG_SUBKEY_BASE, valNameForAppNameInfo, dir);
		}
		public bool	TryReceive( out string  appDataPath)
		{
			object d;
			if( RegistryHelper.TryGetValue(
				Microsoft.Win32.Registry.CurrentUser, IRDefaults.REG_SUBKEY_BASE, valNameForAppNameInfo, out d)) {
				// A stored value that is not a string, or is an empty string, counts as unset.
				string myAppsDir= d as string;
				if( myAppsDir!=null) {
					if( !string.IsNullOrEmpty(myAppsDir)) {
						appDataPath= myAppsDir;
						return true;
					}
				}
			}

			appDataPath= null;
			return false;
		}
	}
}
