/*
 * Holds one process-wide set of machine settings behind static properties. The nested holder's
 * explicit static constructor delays creating the instance until a property is first read. The
 * constructor sets the application path from a name lookup, falling back to a process-derived
 * name. It reads the machine id from the registry, passing a newly generated Guid string with the
 * call.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;

namespace Singletons
{
	public class MachineSettings
	{
		private string applicationPath;
		private string registryKey;
		private Guid machineId;
		private string customValue;

		private MachineSettings()
		{
			registryKey = Singleton013.Invoke();

			var process = Process.GetCurrentProcess();
			string name = ApplicationNames.Lookup(InstanceHolder0376.Invoke(process));

			if (name == null)
			{
				name = ValueHolder95.Invoke(process).Replace(ResourceStrings.FromMilliseconds(44507), "");
			}

			applicationPath = name;

			var machineIdText = (string)InstanceHolder1135.Invoke(Registry.LocalMachine, RegistryPaths.SettingsKey, applicationPath, Guid.NewGuid().ToString());

			machineId = new Guid(machineIdText);
		}

		public static string ApplicationPath => SettingsHolder.Instance.applicationPath;
		
		public static string RegistryKey => SettingsHolder.Instance.registryKey;

		public static string CustomValue
		{
			get { return SettingsHolder.Instance.customValue; }
			// The setter changes the shared instance, so every caller sees the new value.
			internal set { SettingsHolder.Instance.customValue = value; }
		}

		public static Guid MachineId => SettingsHolder.Instance.machineId;

		class SettingsHolder
		{
			internal static readonly MachineSettings Instance = new MachineSettings();

			static SettingsHolder()
			{
			}
		}
	}
}
