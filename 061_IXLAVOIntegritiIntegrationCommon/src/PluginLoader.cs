/*
 * Collects plugin descriptions from two sources and merges them in LoadPlugins: the
 * InsightManager, used only in 32-bit processes, and .NET assemblies found under the Plugins
 * folder beside the running executable. Before scanning assemblies, LoadIntegritiPlugins deletes
 * root-directory files that share a name with a file in the processor's plugin subfolder, sparing
 * names that match an exclusion mask. From each assembly it instantiates the first IPluginHost
 * type and keeps descriptors that fit the processor type, holding one per PluginId and preferring
 * the higher major.minor version and then the later file creation time. The exclusion masks are
 * cached in a static field after the first successful read, and ShutDown releases the
 * InsightManager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using IXLAVO.Integriti.Integration.Common.Properties;
using IXLAVO.Integriti.Integration.COMWrapper;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Logging;

namespace IXLAVO.Integriti.Integration.Common
{
	public static class PluginLoader
	{
		/// <summary>
		/// Cached exclusion masks; null until GetFilesExcludedFromCleanup succeeds, and reset to
		/// null if a read fails.
		/// </summary>
		private static List<string> _excludedFromCleanup;

		public static List<IPluginDescription>? LoadInsightPlugins()
		{
			// In a 64-bit process this returns null and the InsightManager is never touched.
			if (Environment.Is64BitProcess)
				return default;

			// Any exception while locating the executable or initialising the manager is swallowed
			// and null is returned, which LoadPlugins treats as no Insight plugins.
			try
			{
				var rootPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule!.FileName)!;
				InsightManager.Instance.Initialize(Path.Combine(rootPath, Resources.Insight));
				return InsightManager.Instance.RetrieveWrappedPlugins();
			}
			catch { }

			return null;
		}

		public static List<IPluginDescription> LoadIntegritiPlugins(ProcessorType processorType)
		{
			// Keeps each description's assembly version and file creation time for the duplicate
			// check; the time is read back as Item3.
			var result = new List<(IPluginDescription pluginDescription, Version pluginVersion, DateTime)>();

			try
			{
				var rootPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule!.FileName)!;
				// Cleanup runs before any assembly is loaded.
				RemovePluginAssembliesFromRootDirectory(rootPath, processorType);

				var pluginAssemblyTargets = new List<string>();
				var PluginPath = Path.Combine(rootPath, Resources.Plugins);
				// The top-level Plugins folder is scanned for every processor type, and only its
				// top level, because GetFiles is called without a SearchOption.
				if (Directory.Exists(PluginPath))
				{
					pluginAssemblyTargets.AddRange(Directory.GetFiles(PluginPath, Resources.DLL));
				}

				var serverPluginsPath = Path.Combine(PluginPath, Resources.ServerPlugins);
				// The flags are tested independently, so a processor with both Server and Viewer
				// set scans both subfolders.
				if (processorType.HasFlag(ProcessorType.Server) && Directory.Exists(serverPluginsPath))
				{
					pluginAssemblyTargets.AddRange(Directory.GetFiles(serverPluginsPath, Resources.DLL));
				}

				var viewerPluginsPath = Path.Combine(PluginPath, Resources.ViewerPlugins);
				if (processorType.HasFlag(ProcessorType.Viewer) && Directory.Exists(viewerPluginsPath))
				{
					pluginAssemblyTargets.AddRange(Directory.GetFiles(viewerPluginsPath, Resources.DLL));
				}

				foreach (var file in pluginAssemblyTargets)
				{
					if (file.EndsWith(Resources.OldDLL))
						continue;

					using var loadTimer = new AutoLog(LogLevel.Debug, Resources.Scanning, file);
					// Logs a warning if scanning this one file takes longer than 5000 ms.
					loadTimer.WarningIfLongerThanMS((long)TimeSpan.FromSeconds(5).TotalMilliseconds);
					try
					{
						var assembly = Assembly.LoadFile(file);
						var assemblyCreationTime = File.GetCreationTime(file);
						var assemblyVersion = new Version(assembly.GetName().Version!.ToString());

						Type? pluginHostType = null;
						// Only the first type assignable to IPluginHost is used. An exception
						// here, such as a type load failure, skips the whole file through the
						// catch below.
						var exportedTypes = assembly.GetTypes();
						foreach (Type type in exportedTypes)
						{
							if (typeof(IPluginHost).IsAssignableFrom(type))
							{
								pluginHostType = type;
								break;
							}
						}

						if (pluginHostType == null)
						{
							Log.Write(LogLevel.Info, Resources.NoPluginHostFoundMessage, file);
							continue;
						}

						// CreateInstance needs a public parameterless constructor; if it throws,
						// the catch below logs a warning and moves to the next file.
						if (Activator.CreateInstance(pluginHostType) is not IPluginHost pluginInfo)
						{
							Log.Write(LogLevel.Info, Resources.PluginHostClassDoesNotImplementIPluginHostMessage, file);
							continue;
						}

						foreach (var pluginDesc in pluginInfo.GetPluginDescriptors())
						{
							if (!DoesPluginDescriptionFitCurrentProcessor(pluginDesc, processorType))
								continue;
							
							var tempName = pluginDesc.GetType().Name;
							Log.Write(LogLevel.Narrative, Resources.IdentifiedPlugin, pluginDesc.PluginId, tempName);

							// result never holds two entries with one PluginId, so First below is
							// the single existing entry.
							var sameIdPlugins = result.Where(x => x.pluginDescription.PluginId == pluginDesc.PluginId);
							if (!sameIdPlugins.Any())
							{
								result.Add((pluginDesc, assemblyVersion, assemblyCreationTime));
								continue;
							}

							var firstSameIdPlugin = sameIdPlugins.First();
							// The existing entry wins on a higher major, on an equal major with a
							// higher minor, or on an equal major.minor with a later creation time.
							// Build and revision are ignored. For example, existing 2.3 against
							// new 2.1 keeps 2.3; new 3.0 replaces it; a tie on version and time
							// lets the later-scanned file replace it.
							if (firstSameIdPlugin.pluginVersion.Major > assemblyVersion.Major)
							{
								continue;
							}
							if (firstSameIdPlugin.pluginVersion.Major == assemblyVersion.Major && firstSameIdPlugin.pluginVersion.Minor > assemblyVersion.Minor)
							{
								continue;
							}
							if (firstSameIdPlugin.pluginVersion.Major == assemblyVersion.Major && firstSameIdPlugin.pluginVersion.Minor == assemblyVersion.Minor && firstSameIdPlugin.Item3 > assemblyCreationTime)
							{
								continue;
							}

							result.Remove(firstSameIdPlugin);
							result.Add((pluginDesc, assemblyVersion, assemblyCreationTime));
						}
					}
					catch (Exception iE)
					{
						// A failing file is logged and scanning continues with the next one.
						Log.WriteException(LogLevel.Warning, iE, Resources.FailedToLoadPlugin, file);
					}
				}
			}
			catch (Exception collEx)
			{
				// Descriptions collected before the failure are still returned.
				Log.WriteException(LogLevel.Warning, collEx, Resources.FailedToCollectPlugins);
			}

			return result.Select(x => x.pluginDescription).ToList();
		}

		/// <summary>
		/// A description without ISpecifyTargetProcessorType counts as viewer-only. With ct =
		/// Server it is rejected; a description targeting Server|Viewer fits either.
		/// </summary>
		private static bool DoesPluginDescriptionFitCurrentProcessor(IPluginDescription pluginDesc, ProcessorType ct)
		{
			if (pluginDesc is not ISpecifyTargetProcessorType spType)
				return ct.HasFlag(ProcessorType.Viewer);

			var pluginType = spType.GetTargetProcessorType();
			return (ct.HasFlag(ProcessorType.Viewer) && pluginType.HasFlag(ProcessorType.Viewer)) ||
				(ct.HasFlag(ProcessorType.Server) && pluginType.HasFlag(ProcessorType.Server));
		}

		public static List<IPluginDescription> LoadPlugins(bool editingOnly, ProcessorType processorType)
		{
			List<IPluginDescription> result = new List<IPluginDescription>();

			// editingOnly skips Insight plugins even in a 32-bit process.
			if (!Environment.Is64BitProcess && !editingOnly)
			{
				var insightPlugins = LoadInsightPlugins();
				if (insightPlugins is not null)
					result.AddRange(insightPlugins);
			}

			var integritiPlugins = LoadIntegritiPlugins(processorType);
			if (integritiPlugins is not null)
				result.AddRange(integritiPlugins);

			return result;
		}

		public static void ShutDown()
		{
			// Mirrors LoadInsightPlugins: the manager is only used in 32-bit processes.
			if (Environment.Is64BitProcess)
				return;

			var insightManager = InsightManager.Instance;
			if (insightManager is null)
				return;

			insightManager.Shutdown();
		}

		public static void RemovePluginAssembliesFromRootDirectory(string rootDirectory, ProcessorType processorType)
		{
			// Only one subfolder is examined; Server takes precedence when both flags are set.
			var pluginPath = Path.Combine(rootDirectory, Resources.Plugins, processorType.HasFlag(ProcessorType.Server) ? Resources.ServerPlugins : Resources.ViewerPlugins);
			if (!Directory.Exists(pluginPath))
				return;

			List<string> filesToExclude;
			try
			{
				filesToExclude = GetFilesExcludedFromCleanup(pluginPath);
			}
			catch (Exception exclusionsException)
			{
				// Without the exclusion masks no root file is deleted.
				Log.WriteException(LogLevel.Warning, exclusionsException, "Cleanup exclusions could not be read; root cleanup skipped.");
				return;
			}

			// Lists files recursively but keeps bare names, so a nested
			// Plugins/ServerPlugins/sub/Foo.dll targets root/Foo.dll.
			var filesToDelete = Directory.GetFiles(pluginPath, Resources.AllDirectories, SearchOption.AllDirectories).Select(sw => Path.GetFileName(sw)).ToList();
			foreach (var file in filesToDelete)
			{
				if (filesToExclude.Any(x => FitsMask(file, x)))
					continue;

				try
				{
					// A failed delete is logged at Info and does not stop the loop.
					var f = Path.Combine(rootDirectory, file);
					if (File.Exists(f))
						File.Delete(f);
				}
				catch (Exception fileDeletingException)
				{
					Log.WriteException(LogLevel.Info, fileDeletingException, Resources.FileDeletingFailed, file);
				}
			}
		}

		public static List<string> GetFilesExcludedFromCleanup(string path)
		{
			// The cached list is returned whatever path is passed on later calls.
			if (_excludedFromCleanup != null)
				return _excludedFromCleanup;

			_excludedFromCleanup = new List<string>()
			{
				Resources.Config,
				Resources.Settings,
				Resources.IR_SECURITY_LATEST,
				Resources.IR_SECURITY_LATEST_PACKET2,
				Resources.LATEST_XML,
				Resources.LATEST_PACKET2_XML,
				Resources.LATEST_INI,
				Resources.LATEST_PACKET2_INI,
				Resources.LATEST_PACKET6_INI,
				Resources.LATEST_PACKET7_INI,
				Resources.LATEST_PACKET7_XML,
				Resources.LATEST_PACKET8_INI
			};

			try
			{
				var excludedFilesMaskList_FilePath = Path.Combine(path, Resources.PluginCleanUpRestrictionsConfigFileName);

				// A missing mask file is created empty, so only the built-in names are excluded.
				if (!File.Exists(excludedFilesMaskList_FilePath))
					File.Create(excludedFilesMaskList_FilePath).Dispose();

				using (var fileStream = File.OpenRead(excludedFilesMaskList_FilePath))
				using (var streamReader = new StreamReader(fileStream))
				{
					while (!streamReader.EndOfStream)
					{
						// Every line, including blank ones, becomes a mask.
						_excludedFromCleanup.Add(streamReader.ReadLine()!);
					}
				}
			}
			catch (Exception)
			{
				// Clearing the cache before rethrowing makes the next call rebuild the list and
				// retry the file.
				_excludedFromCleanup = null!;
				throw;
			}

			return _excludedFromCleanup;
		}

		public static bool FitsMask(string fileName, string fileMask)
		{
			// Builds a case-insensitive regex for each call, anchored with ^ and Resources.Dollar,
			// applying the Dot, Star and QuestionMark replacements in that order, so text added by
			// a later replacement is not rewritten by an earlier one.
			var wildcard = new Regex(@"^" + fileMask.Replace(Resources.Dot, Resources.EscapedDot).Replace(Resources.Star, Resources.asteriskPlusDot).Replace(Resources.QuestionMark, Resources.Dot) + Resources.Dollar, RegexOptions.IgnoreCase);
			return wildcard.IsMatch(fileName);
		}
	}
}
