using System;
using System.IO;
using System.Threading;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Transitions = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;
using Levels = IXLAVO.Integriti.DbObjects.ReviewBase.Levels;


namespace Singletons
{
	public class CsvImportService : CommunicationServiceBase
	{
		#region Members

		private FileSystemWatcher m_FileWatcher;
		NonReEntrantTimer m_ImportTimer;
		private CredentialImporterBase m_Importer;

		private ImportSettings m_Settings;
		private byte[] m_SettingsBytes;
		private ImportSettingsCSV m_SettingsDBObject;
		private DUIMServiceSettings m_Config;
		private bool m_Importing;
		private readonly object m_importLock = new object();
		#endregion

		public CsvImportService()
		{
		}

		public override void Start(CommunicationServiceSettings newSettings, DatabaseManager databaseManager)
		{
			base.Start(newSettings, databaseManager);
			m_Config = (DUIMServiceSettings)settings;
			m_SettingsDBObject = m_Config.CSVImportSettings;
		}

		protected override bool IsStartAllowed()
		{
			if (!GetImportSettings())
			{
				return false;
			}

			return CheckDirectories();
		}

		protected override bool TryStart()
		{
			if(m_Importing)
			{
				return true;
			}
			try
			{
				Reset();
				currentState2 = Level2.On;

				// The watcher only nudges the timer; the actual scan is done by Import_Timer, so a
				// missed or duplicate event just delays or repeats a scan.
				m_FileWatcher = new FileSystemWatcher(m_Config.WatchFolder, m_Config.FilePatternFilter);
				m_FileWatcher.IncludeSubdirectories = false;
				// Only LastWrite changes raise Changed; Created is wired separately below so new
				// files also trigger a scan.
				m_FileWatcher.NotifyFilter = NotifyFilters.LastWrite;

				m_FileWatcher.Changed += FileMonitor_Changed;
				m_FileWatcher.Created += FileMonitor_Changed;

				m_FileWatcher.EnableRaisingEvents = true;

				m_ImportTimer = new NonReEntrantTimer(new TimerCallback(Import_Timer), LogMessage.LogID("Data","Import","Timer"), null, -1);
				// Periodic fallback scan every 60 seconds, so files present at start or missed by
				// the watcher are still imported.
				m_ImportTimer.ChangePeriod(60000);

				RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Started, null), true);
				return true;
			}
			catch(Exception ex)
			{
				currentState2 = Level2.Maximum;
				Log.WriteException(LogLevel.Error, ex, LogMessage.LogID("Data", "Startup", nameof(ex)), m_Config.Name);
				RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Failed, ex.ToDetailedString()), true);
			}
			return false;
		}

		public override void Reset()
		{
			// Nothing to stop when the service never reached a running state; TryStart calls this
			// before every start.
			if(currentState2 == default(Level2))
				return;
			currentState2 = Level2.Off;
			try
			{
				if(m_FileWatcher != null)
					m_FileWatcher.EnableRaisingEvents = false;
				RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Stopping, null), true);

				// Waits up to 10 seconds for any import in progress to release the lock; Stopped
				// is still raised when it times out, with the reason attached.
				if(MonitorHelper.TryEnter(m_importLock, 10000, Check))
				{
					RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Stopped, null), true);
					return;
				}
				RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Stopped, "Failed to acquire lock"), true);
			}
			catch(Exception ex)
			{
				Log.WriteException(LogLevel.Error, ex, LogMessage.LogID("Data", "Shutdown", nameof(ex)), m_Config.Name);
				RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Stopped, null), true);
			}
		}

		public override void Dispose()
		{
			m_ImportTimer?.Dispose();

			m_FileWatcher?.Dispose();
			
			base.Dispose();
		}


		#region Import
		private void Import_Timer(object state)
		{
			try
			{
				// Ticks arriving after Reset are ignored even though the timer keeps running.
				if(currentState2 != Level2.On)
				{
					return;
				}
				var dborg = (DUIMServiceSettings)settings;

				var csvImportFiles =
					Directory.GetFiles(dborg.WatchFolder, dborg.FilePatternFilter, SearchOption.TopDirectoryOnly);
				if(csvImportFiles.Length > 0)
				{
					ISession session = context.GetSession();
					try
					{
						// Settings are reloaded from the database only when there is work, so
						// edits made while running apply to the next batch without a restart.
						m_SettingsDBObject = session.GetObject<ImportSettingsCSV>(dborg.CSVImportSettings.ID);
					}
					finally
					{
						session?.Dispose();
					}
				}

				foreach(var file in csvImportFiles)
				{
					// A file still held open by its writer is skipped and retried on a later tick
					// rather than treated as failed.
					if(FileHelper.IsFileLocked(file))
						continue;
					try
					{
						FileActions.Run(dborg.PreDuimTaskAction, Path.GetFullPath(file));
						
						// stop the import from happening while we ar excuting file there can be only one!
						lock(m_importLock)
						{
							ImportFile(file);
							File.Delete(file);
						}
						// Runs on the path of the already deleted file; the action receives the
						// name, not the content.
						FileActions.Run(dborg.PostDuimTaskAction, Path.GetFullPath(file));
					}
					catch(Exception ex)
					{
						RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Warning, ex.ToDetailedString()+": "+file), true);
						// Any failure in the pre action, import, delete or post action sends the
						// file to the archive, or deletes it when no archive is set, so one bad
						// file is not retried forever.
						MoveFailedFileToArchive(file);
					}
				}
			}
			catch(Exception ex)
			{
				Log.WriteException(LogLevel.Warning, ex, LogMessage.LogID("Data", "Import", nameof(ex)));
			}
		}
		private void ImportFile(string filename)
		{
			// Guards against a second import on the same instance; the flag is cleared in the
			// outer finally whatever the outcome.
			if(m_Importing)
			{
				throw new Exception("Import already in progress");
			}
			try
			{
				m_Importing = true;
				var fileNamesForLog = Path.GetFileName(filename);

				AutoLog log = Logger.AutoLog(LogLevel.Info, LogMessage.LogID("Data","Import","Start"), m_Config.Name, fileNamesForLog);

				try
				{
					RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Started, "Importing " + fileNamesForLog), true);

					m_Settings = SerializeHelper.DeserializeItem<CSVImportSettings>(m_SettingsDBObject.XmlSettings);
					m_SettingsBytes = System.IO.File.ReadAllBytes(filename);

					m_Importer = CredentialImporterBase.Create(context, context, m_Settings);
					m_Importer.Import(m_Settings);

					m_Importer.ImportFile(m_SettingsBytes, Path.GetExtension(filename).Equals(".IRCSV", StringComparison.OrdinalIgnoreCase));

					log.AppendToMessage("Importing");
					RecordTransition(
						LogMessage.LogID("Data", "Import", fileNamesForLog),
						Transitions.SoftwareUpdate,
						Levels.Diagnostics);

					RaiseStateChanged(
						new ServiceStateEventArgs(m_Config.ID, RunningStates.Started, "Imported " + fileNamesForLog), true);
				}
				finally
				{
					log?.Dispose();
				}
			}
			finally
			{
				m_Importing = false;
			}
		}
		#endregion

		#region Internal

		private bool CheckDirectories()
		{
			var directory = "";
			try
			{
				var config = (DUIMServiceSettings)settings;
				directory = config.WatchFolder;
				if(!Directory.Exists(directory))
				{
					var dirInfo = Directory.CreateDirectory(directory);
				}

				directory = config.FailedImportTargetFolder;
				// The archive directory is optional; empty means failed files are deleted rather
				// than kept.
				if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
				{
					var dirInfo = Directory.CreateDirectory(directory);
				}
			}
			catch(UnauthorizedAccessException)
			{
				RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Failed, "Cannot access import directory "+directory), true);
				return false;
			}
			return true;
		}

		private bool GetImportSettings()
		{
			// Start is refused when the stored settings row or its serialized data is absent.
			if(m_SettingsDBObject == null || m_SettingsDBObject.XmlSettings == null)
			{
				RaiseStateChanged(new ServiceStateEventArgs(m_Config.ID, RunningStates.Failed, "Missing Import Settings"), true);
				return false;
			}

			return true;
		}

		private void FileMonitor_Changed(object sender, FileSystemEventArgs e)
		{
			// Pulls the next scan forward to about one second after a file event, letting the
			// writer finish before the file is read.
			m_ImportTimer.ChangeDueTime(1000);
		}

		private void MoveFailedFileToArchive(string file)
		{
			var config = (DUIMServiceSettings)settings;
			if(string.IsNullOrEmpty(config.FailedImportTargetFolder))
			{
				File.Delete(file);
				return;
			}
			try
			{
				File.Move(file, Path.Combine(config.FailedImportTargetFolder, Path.GetFileName(file)));
			}
			catch(IOException)
			{
				// If the archive already holds a file of that name or the move fails with an IO
				// error, the failed file is discarded instead.
				File.Delete(file);
			}
		}

		private bool Check() => !m_Importing;
		#endregion
	}
}
