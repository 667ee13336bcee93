/*
 * Parses backtick-delimited system records and works out how the current process was started. It
 * does this by matching process names against a resource string and by comparing the executable's
 * directory with a registry value. IsLaunchedFromInstallDir, IsLaunchedByParent and ExitWithParent
 * all rely on ProcessNameMatches. ExitWithParent ties this process's lifetime to a matching
 * parent, so the process kills itself when that parent exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using IXLAVO.Util;
using Newtonsoft.Json;

namespace App.Mqtt
{
	public class SystemRecord
	{
		public string SystemName { get => systemName; set => systemName = value; }
		public string ClientCode { get => clientCode; set => clientCode = value; }
		public string Notes { get => notes; set => notes = value; }
		public string LastModifiedBy { get => lastModifiedBy; set => lastModifiedBy = value; }
		private string systemName;
		private string clientCode;
		private string notes;
		private string lastModifiedBy;
	}
	public static class ProcessHelper
	{
		/// <summary>
		/// Fields are filled by position as SystemName, ClientCode, LastModifiedBy, Notes. For
		/// example, "A`B`C" leaves Notes null, and any parts after the fourth are ignored.
		/// </summary>
		public static SystemRecord ParseRecord(string record)
		{
			var result = new SystemRecord();
			var parts = record.Split(new char[] { '`' });
			if (parts.Length > 0)
				result.SystemName = parts[0];
			if (parts.Length > 1)
				result.ClientCode = parts[1];
			if (parts.Length > 2)
				result.LastModifiedBy = parts[2];
			if (parts.Length > 3)
				result.Notes = parts[3];
			return result;
		}
		public static string BuildMessage(string first, string second, string third, string fourth)
		{
			// The last two arguments are passed in swapped order, so fourth fills placeholder {2}
			// and third fills {3}.
			return String.Format(ResourceStrings.GetString(4721), first, second, fourth, third);
		}
		public static bool IsLaunchedFromInstallDir()
		{
			if (ProcessNameMatches(System.Diagnostics.Process.GetCurrentProcess()))
				return true;

			if (ProcessNameMatches(IXLAVO.Util.ParentProcessUtilities.GetParentProcess()))
				return true;

			// This is the fallback check. The running executable's directory must equal the
			// normalized registry path exactly, with case-sensitive string equality.
			var currentDir = Directory.GetParent(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName).FullName;
			object installDir = null;
			if (IXLAVO.Util.RegistryHelper.TryGetValue(Microsoft.Win32.Registry.LocalMachine, ResourceStrings.GetString(4752), ResourceStrings.GetString(4930), out installDir))
			{
				var installPath = Path.GetFullPath(installDir.ToString());
				if (currentDir == installPath)
					return true;
			}
			return false;
		}
		public static bool IsLaunchedByParent()
		{
			return ProcessNameMatches(ParentProcessUtilities.GetParentProcess());
		}
		public static bool ProcessNameMatches(Process process)
		{
			if (process == null)
				return false;
			try
			{
				// ProcessName throws InvalidOperationException once the process has exited, and
				// that case counts as no match.
				return process.ProcessName.Contains(ResourceStrings.GetString(4971));
			}
			catch (InvalidOperationException)
			{ return false; }
		}
		public static void ExitWithParent()
		{
			try
			{
				var parent = ParentProcessUtilities.GetParentProcess();

				if (parent != null)
				{
					if(ProcessNameMatches(parent))
					{

						// Exited is raised only when EnableRaisingEvents is true, so it must be
						// set before subscribing.
						parent.EnableRaisingEvents = true;

						// ??= stores one shared delegate in the holder and reuses it for any later
						// subscription.
						parent.Exited += ExitHandlerHolder.ExitHandler ??= new EventHandler(OnParentExited);
					}
				}
			}
			catch
			{
			}
		}
		private static void OnParentExited(object sender, EventArgs e)
		{
			Process.GetCurrentProcess().Kill();
		}
		private static class ExitHandlerHolder
		{
			public static EventHandler ExitHandler;
		}
	}
}
