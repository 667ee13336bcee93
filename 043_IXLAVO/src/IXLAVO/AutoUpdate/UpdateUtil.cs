using IXLAVO.Util;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace IXLAVO.AutoUpdate
{
	public static class UpdateUtil
	{
		public const string CACHE_DIR_NAME = "ClientUpdateCache";
		public const string UPDATE_SVC_PROCESS_NAME = "UpdateMonitor.exe";
		public const int DEFAULT_LISTEN_PORT = 8051;
		public const string REG_UPDATESVC_LOCATION = "UpdateSvcLocation";
		public static Guid EASY_CRYPTO_KEY = new Guid("0f78c14d-2c93-456c-aa7c-0d27f042d1ed");

		/// <summary>
		/// This call checks if the current client version differs from the one offered by the server
		/// </summary>
		/// <param name="strServerVersion"></param>
		[Obsolete]
		public static bool IsUpdateRequired(string strServerVersion)
		{
			// Exact comparison, so a server version lower than the client's also counts as
			// requiring an update; a malformed string throws.
			var newServerVersion = new Version(strServerVersion);
			var currentClientVersion = new Version(Misc.GetApplicationVersionString());
			if (currentClientVersion != newServerVersion)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// This call generates a product info to send to the server in order to determine if the client needs to be updated
		/// </summary>
		public static ProductInfoV3 GetProductInfo()
		{
			return new ProductInfoV3
			{
				ProductName = IRDefaults.PRODUCT_NAME,
				CustomerFacingProductName = IRDefaults.CUSTOMER_FACING_NAME,
				ProductVersion = Misc.GetApplicationVersionString(),
				DotNetVersion = Misc.GetDotNetRuntimeVersion()
			};
		}

		/// <summary>
		/// This should be called when the client starts up, if a client was previously updated, we launch the new client to execute in new context
		/// </summary>
		public static void StartLastCachedClientVersion()
		{
			var strVersion = RegistryHelper.GetValueSetDefault(Registry.CurrentUser,
				IRDefaults.REG_SUBKEY_BASE + @"\Software", "Previous_Selfhost_Version", "") as string;
			// No recorded version means there is nothing cached to restart into.
			if (string.IsNullOrWhiteSpace(strVersion))
			{
				return;
			}

			//CHECK if the client update service is enabled, don't start from cache if it's running
			var updateServiceEnabled = updateServiceIsEnabled();
			// When already running from the cache directory, relaunching from cache would start
			// the same layout again, so nothing is done.
			if (updateServiceEnabled)
			{
				return;
			}

			var lastCachedVersion = new Version(strVersion);
			var currentClientVersion = new Version(Misc.GetApplicationVersionString());
			if (currentClientVersion == lastCachedVersion)
			{
				return;
			}

			// The recorded version is only used if its executable is actually present in the
			// cache.
			if (!IsVersionInCache(strVersion))
			{
				return;
			}

			var currentProc = Process.GetCurrentProcess();
			var strVersionProcFile = GetClientVersionPath(strVersion);
			string arguments = "";
			try
			{
				// Forwarding the original arguments is best effort; if they cannot be read the new
				// process starts with none.
				arguments = Misc.GetCommandLineArgsString();
			}
			catch { }

			var proc = Process.Start(strVersionProcFile, arguments);
			// The current process is killed right after launch so only one client version stays
			// running.
			currentProc.Kill();
		}

		public static void StartVersionedProcess(string clientInstallationRoot, string processName, string strVersion, string arguments)
		{
			var path = Path.Combine(clientInstallationRoot, CACHE_DIR_NAME, strVersion, processName);

			var currentProc = Process.GetCurrentProcess();
			var proc = Process.Start(path, arguments);
			currentProc.Kill();
		}

		public static void StartCachedVersion(string strVersion, string arguments)
		{
			var strVersionProcFile = GetClientVersionPath(strVersion);

			var currentProc = Process.GetCurrentProcess();
			var proc = Process.Start(strVersionProcFile, arguments);
			currentProc.Kill();
		}

		/// <summary>
		/// Sets the last used version for the client, this is so when the client restarts, it can execute the first valid version it finds if the current one needs to be updated
		/// </summary>
		public static void SetLastRunVersion()
		{
			var success = RegistryHelper.SetValue(Registry.CurrentUser,
				IRDefaults.REG_SUBKEY_BASE + @"\Software", "Previous_Selfhost_Version", Misc.GetApplicationVersionString());
		}

		/// <summary>
		/// This is called when the client either has been updated or they have said no to the server update. The client must make this call to clear the value in the registry
		/// </summary>
		public static void ClearLastRunVersion()
		{
			var success = RegistryHelper.DeleteValue(Registry.CurrentUser,
				IRDefaults.REG_SUBKEY_BASE + @"\Software", "Previous_Selfhost_Version");
		}

		public static bool IsVersionInCache(string strVersion)
		{
			return File.Exists(GetClientVersionPath(strVersion));
		}

		private static string GetClientVersionPath(string strVersion)
		{
			var exeName = Misc.GetProcessName();
			// Layout is root\ClientUpdateCache\version\exe, using the current process's executable
			// name.
			return Path.Combine(GetClientInstallationRoot(), CACHE_DIR_NAME, strVersion, exeName);
		}

		/// <summary>
		/// This returns the root path to the client installation
		/// </summary>
		public static string GetClientInstallationRoot()
		{
			string assemblyPath = Misc.GetAssemblyDirectory();
			if (!updateServiceIsEnabled())
			{
				return assemblyPath;
			}

			// Running from the cache the assembly sits in root\ClientUpdateCache\version, so
			// dropping the last two parts gives the root; for C:\App\ClientUpdateCache\2.1 that is
			// "C:\App". Empty parts are removed, so any leading separator is lost too.
			var splitPath = assemblyPath.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
			return string.Join(Path.DirectorySeparatorChar.ToString(), splitPath.Take(splitPath.Length - 2));
		}

		/// <summary>
		/// This helps us determine if we are currently running from the standard client directory or if we are running from the update service directory
		/// </summary>
		private static bool updateServiceIsEnabled()
		{
			var splitPath = Misc.GetAssemblyDirectory().Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
			if (splitPath.Length >= 2)
			{
				// True only when the parent of the assembly directory is named ClientUpdateCache.
				return splitPath[splitPath.Length - 2] == CACHE_DIR_NAME;
			}
			return false;
		}

		public static void InitiateClientUpdate(string strVersion, string serverAddress, int port)
		{
			object serverLocation;
			RegistryHelper.TryGetValue(Registry.LocalMachine, IRDefaults.REG_SUBKEY_BASE + @"\Software", REG_UPDATESVC_LOCATION, out serverLocation);

			// The service location is read from the machine-wide registry; a missing or non-string
			// value means the service is not installed.
			if (!(serverLocation is string))
			{
				throw new ApplicationException(TS.Translate("Update Service is not installed and couldn't update the client"));
			}

			var loc = (string)serverLocation;

			var updateServiceArgs = new AutoUpdateArgs()
			{
				AppBaseDir = GetClientInstallationRoot(),
				ProcessName = Misc.GetProcessName(),
				DesiredVersion = strVersion,
				ServerAddress = serverAddress,
				ServerPort = port,
				OriginalArgs = Misc.GetCommandLineArgsString()
			};

			// The arguments are serialized and encrypted with a time-coded header before being
			// passed on the command line to the update service.
			var encrypted = new EasyCrypto(EASY_CRYPTO_KEY)
			{
				UseTimecodedHeader = true
			};
			var crypted = encrypted.Encrypt(SerializeHelper.SerializeItem(updateServiceArgs), "ENCRYPTION_PASSPHRASE_PLACEHOLDER", null);
			var args = crypted;
			var p = Process.Start(Path.Combine(loc, UPDATE_SVC_PROCESS_NAME), args);
			// This process ends at once so the update service can replace the client files.
			Process.GetCurrentProcess().Kill();
		}
	}
}
