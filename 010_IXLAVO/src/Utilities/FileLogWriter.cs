/*
 * Buffers log entries in memory and appends them in batches to a per-day UTF-16 file for one
 * application, using an optional named mutex so that several processes can share the log folder.
 * The constructor opens the mutex and resolves the folder. Callers add entries with EnqueueEntry
 * and call FlushBatch repeatedly. Each flush refreshes the folder and registry settings every ten
 * seconds and trims old files every five minutes. It then filters, formats and writes the dequeued
 * entries, and puts entries that failed to write back on the queue for a limited number of
 * retries.
 */
using IXLAVO.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Security.AccessControl;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;

namespace Utilities
{
    /// <summary>
    /// Only the queue is locked, so FlushBatch is expected to run on one thread at a time while any
    /// thread may call EnqueueEntry.
    /// </summary>
    class FileLogWriter : IDisposable
    {
        /// <summary>
        /// Serves two roles: the most write attempts an entry gets before it is dropped, and the
        /// number of seconds between folder refreshes in FlushBatch.
        /// </summary>
        private const int RetryCount = 10;
        /// <summary>
        /// CleanupOldFiles multiplies this by 1024, so it counts KiB: 10000 allows 10,240,000 bytes
        /// across this app's log files.
        /// </summary>
        private const int DefaultLogSize = 10000;

        private readonly string _appName;
        /// <summary>
        /// Stays null when disabled or when creation fails; every use is null-conditional, so
        /// writes then run without cross-process locking.
        /// </summary>
        private Mutex _mutex;
        private string _filePath;
        private bool _appEnabled;
        private int _maxLogSize = DefaultLogSize;
        /// <summary>
        /// Loaded from the registry on each refresh; when false, only entries whose category
        /// matches the filter are written.
        /// </summary>
        private bool _loggingEnabled = true;

        public const string LogRegistryPath = "Software\\DorteVio\\Integriti\\Log";

        private readonly IFileFilter _filter = LogFilterFactory.Create();

        /// <summary>
        /// _lastErrorReport starts at Zero so the first failure is reported at once. After that,
        /// write and cleanup errors share one report per second.
        /// </summary>
        private TickTime _lastFolderRefresh = TickTime.Now;
        private TickTime _lastCleanup = TickTime.Now;
        private TickTime _lastErrorReport = TickTime.Zero;

        /// <summary>
        /// Shared between EnqueueEntry callers and FlushBatch; every access is made inside
        /// lock(_queue).
        /// </summary>
        private readonly Queue<LogEntry> _queue = new Queue<LogEntry>();

        public FileLogWriter(string appName, string mutexName)
        {
            _appName = appName;
            AppEnabled = true; // Default to true, let the config decide.

            if (!Log._DisableLogMutex)
                CreateMutex(appName, mutexName);

            RefreshFolder();
        }

        /// <summary>
        /// The UTF-16 little-endian byte order mark, matching Encoding.Unicode used in WriteLines.
        /// </summary>
        private static readonly byte[] UnicodeBom = new byte[] { 0xFF, 0xFE };

        internal string SafeLogName => _appName ?? "";
        public string FilePath { get => _filePath; private set => _filePath = value; }
        public bool AppEnabled { get => _appEnabled; set => _appEnabled = value; }
        public bool IsLoggingEnabled => AppEnabled && _loggingEnabled;

        /// <summary>
        /// The mutex is not owned on creation. On Windows its ACL is replaced so that processes
        /// under other accounts can open the same name. Failures are only traced and leave _mutex
        /// null.
        /// </summary>
        private void CreateMutex(string appName, string mutexName)
        {
            try
            {
                bool createdNew;
                _mutex = new Mutex(false, mutexName, out createdNew);

                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    _mutex.SetAccessControl(CreateMutexSecurity());
            }
            catch (Exception e)
            {
                Trace.WriteLine($"Failed to create or open mutex '{mutexName}' previously failed: {e.GetType()}: {e.Message}\r\n{e.StackTrace}");
            }
        }

        /// <summary>
        /// Grants full control to the Everyone and Authenticated Users groups.
        /// </summary>
        private MutexSecurity CreateMutexSecurity()
        {
            MutexSecurity security = new MutexSecurity();
            security.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow));
            security.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null), MutexRights.FullControl, AccessControlType.Allow));
            return security;
        }

        public static string CommonLogFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DorteVio", "Integriti", "Log");

        /// <summary>
        /// Resolves the folder in this order: Log.SystemLogFolder, then the registry LogFolder
        /// value (written with the default if missing), then the default folder. The registry is
        /// only read on Windows with the mutex enabled. fp keeps the previous path so that ACLs are
        /// set only when the path changes.
        /// </summary>
        private void RefreshFolder()
        {
            string fp = FilePath ?? "";
            try
            {
                FilePath = Log.SystemLogFolder;

                if (!Log._DisableLogMutex)
                {
                    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    {
                        if (FilePath == null)
                            FilePath = (string)RegistryHelper2.GetOrSetValue(Registry.LocalMachine, @"Software\DorteVio\Integriti\Log", "LogFolder", Path.Combine(CommonLogFolder, "Logs"));
                        // Normalizes separators and drops a trailing one, so "D:/Logs/" becomes
                        // "D:\Logs".
                        FilePath = FilePath.Replace('/', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                        _maxLogSize = (int)RegistryHelper2.GetOrSetValue(Registry.LocalMachine, @"Software\DorteVio\Integriti\Log", _appName + "LogSizeMb", DefaultLogSize);
                        // A stored value of 0 turns off general logging; GetOrSetValue writes 1
                        // when the value is absent.
                        _loggingEnabled = ((int)RegistryHelper2.GetOrSetValue(Registry.LocalMachine, @"Software\DorteVio\Integriti\Log", _appName + "Fatal", 1)) != 0;
                        _filter.Reset();
                    }
                }
            }
            catch (Exception e) { Trace.WriteLine($"Failed to get custom folder for '{_appName}': {e.GetType()}: {e.Message}\r\n{e.StackTrace}"); }

            // Reached when the lookups above threw before assigning a path.
            if (FilePath == null)
                FilePath = Path.Combine(CommonLogFolder, "Logs");

            // An empty or one-character path becomes the drive root "C:" on Windows.
            if (FilePath?.Length < 2)
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    FilePath = "C:";

            try
            {
                if (!Directory.Exists(FilePath))
                    Directory.CreateDirectory(FilePath);
            }
            catch (Exception e) { Trace.WriteLine($"Failed to create log folder '{FilePath}' for '{_appName}': {e.GetType()}: {e.Message}\r\n{e.StackTrace}"); }

            // On the first call fp is "", so access is always granted once when a folder is set.
            if (fp != FilePath)
                if (!Log._DisableLogMutex)
                    GrantFolderAccess();
        }

        /// <summary>
        /// Adds an inheritable rule giving authenticated users read, write and delete rights on the
        /// folder and its files, but no right to change permissions. Any failure is ignored.
        /// </summary>
        private void GrantFolderAccess()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    DirectoryInfo directory = new DirectoryInfo(FilePath);
                    DirectorySecurity security = directory.GetAccessControl();
                    security.AddAccessRule(new FileSystemAccessRule(
                        new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                        FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes
                        | FileSystemRights.ExecuteFile | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.Delete | FileSystemRights.ReadPermissions | FileSystemRights.Synchronize,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.None,
                        AccessControlType.Allow));
                    directory.SetAccessControl(security);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns how many entries were put back for retry. It returns 0 when the batch was empty,
        /// when all entries were filtered out, or when all were written.
        /// </summary>
        public int FlushBatch(int maxCount)
        {
            // Ensure that we have an up-to-date folder.
            if (TickTime.IsLaterThan(TickTime.Now, TickTime.Add(_lastFolderRefresh, new TimeSpan(0, 0, RetryCount))))
            {
                RefreshFolder();
                _lastFolderRefresh = TickTime.Now;
            }

            // Cleanup the folder by deleting the oldest files.
            if (TickTime.IsLaterThan(TickTime.Now, TickTime.Add(_lastCleanup, new TimeSpan(0, 5, 0))))
            {
                CleanupOldFiles();
                _lastCleanup = TickTime.Now;
            }

            var entries = new List<LogEntry>();
            var lines = new List<string>();

            lock (_queue)
            {
                for (int i = 0; i < maxCount && _queue.Count > 0; i++)
                    entries.Add(_queue.Dequeue());
            }

            for (int i = 0; i < entries.Count;)
            {
                var entry = entries[i];
                // With logging off, an entry is kept only if its category is non-empty and matches
                // the filter. With logging on, it is kept unless excluded. i advances only on
                // keep, so entries and lines stay index-aligned.
                if (!IsLoggingEnabled && entry.Category.Equals(string.Empty) ||
                    !IsLoggingEnabled && !_filter.IsMatch(entry.Category) ||
                    IsLoggingEnabled && _filter.IsExcluded(entry.Category))
                    entries.RemoveAt(i);
                else
                {
                    lines.Add(FormatEntry(entry));
                    ++i;
                }
            }

            if (lines.Count == 0)
                return 0;

            int written = WriteLines(lines);

            // WriteLines writes in order, so the written count is a prefix. With 5 lines and 3
            // written, entries 3 and 4 remain.
            entries.RemoveRange(0, Math.Min(written, entries.Count));

            if (entries.Count == 0)
                return 0;

            // Failed entries go to the back of the queue, after newer ones. Entries at RetryCount
            // attempts, or any arriving while 50000 or more are queued, are dropped.
            int requeued = 0;
            lock (_queue)
                if (_queue.Count < 50000) // Don't re-add logs if we're getting logs at a faster rate than we're writing them.
                    foreach (var entry in entries)
                        if (entry.WriteAttempts < RetryCount)
                        {
                            ++entry.WriteAttempts;
                            _queue.Enqueue(entry);
                            ++requeued;
                        }
            return requeued;
        }

        /// <summary>
        /// Produces one tab-separated line: numeric level, local time with milliseconds, "T" plus
        /// hex ticks, app, category, filter number, and message, ending in CRLF.
        /// </summary>
        private static string FormatEntry(LogEntry entry)
        {
            return $"{(int)entry.Level}\t{entry.Time:yyyy-MM-dd HH:mm:ss.fff}\tT{entry.Time.Ticks:X}\t{entry.AppName}\t{Sanitize(entry.Category)}\t{entry.FilterNumber}\t{Sanitize(entry.Message)}\r\n";
        }

        /// <summary>
        /// Strips line breaks so each entry stays on one line, and turns tabs into spaces so the
        /// column layout holds.
        /// </summary>
        private static string Sanitize(string text)
        {
            return text.Replace("\r", "").Replace("\n", "").Replace("\t", "    ");
        }

        /// <summary>
        /// Holds the mutex for the whole append. The file name is the app name, an underscore, the
        /// local date as yyyyMMdd, and ".log". Returns the count of lines written before any
        /// failure.
        /// </summary>
        private int WriteLines(List<string> lines)
        {
            int c = 0;
            // An abandoned mutex is still acquired by this thread, so logging goes on after the
            // debug note.
            try { _mutex?.WaitOne(); } catch (AbandonedMutexException) { Log.Write(LogLevel.Debug, "Abandoned mutex exception when waiting for '{0}' to log.", _appName); }
            var filePath = $"{_appName}_{DateTime.Now.ToString("yyyyMMdd")}.log";
            try
            {
                string flp = Path.Combine(FilePath, filePath);
                // Returning here still passes through finally, which releases the mutex.
                if (!EnsureFileExists(flp))
                    return 0;

                // FileShare.Read lets readers open the file while it is being appended to; the
                // seek makes every write an append.
                using (var fileStream = File.Open(flp, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
                {
                    fileStream.Seek(0, SeekOrigin.End);
                    foreach (var txt in lines)
                    {
                        var bytes = System.Text.Encoding.Unicode.GetBytes(txt);
                        fileStream.Write(bytes, 0, bytes.Length);
                        c++;
                    }
                }
            }
            catch (Exception e)
            {
                if (TickTime.IsLaterThan(TickTime.Now, TickTime.Add(_lastErrorReport, TimeSpan.FromSeconds(1))))
                {
                    _lastErrorReport = TickTime.Now;
                    Trace.WriteLine($"Failed to write app log to '{filePath}' Error: {e.Message}. Dropping {c} logs, queued {lines.Count}, and disabling app logging to {FilePath}.");
                    Log.WriteException(LogLevel.Warning, e, "Failed to write logs to file '{0}' in folder '{1}'. App logging will be disabled for this service.", filePath, FilePath);
                }
            }
            finally { _mutex?.ReleaseMutex(); }
            return c;
        }

        /// <summary>
        /// Writes the BOM only when it creates the file, so existing logs never get a second one.
        /// </summary>
        private static bool EnsureFileExists(string path)
        {
            if (File.Exists(path))
                return true;

            try
            {
                using (var fileStream = File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    fileStream.Write(UnicodeBom, 0, UnicodeBom.Length);
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine($"Failed to append '{path}' Error: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Sorts newest first and deletes from the end of the list, oldest first, until the total
        /// fits. With files of 6,000,000, 4,000,000 and 3,000,000 bytes (newest to oldest) and the
        /// default limit, only the 3,000,000-byte file is deleted, leaving 10,000,000 bytes.
        /// </summary>
        private bool CleanupOldFiles()
        {
            try { _mutex?.WaitOne(); } catch (AbandonedMutexException) { Log.Write(LogLevel.Debug, "Abandoned mutex exception when waiting for '{0}' to deleted extra files.", _appName); }
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(FilePath);
                if (!directoryInfo.Exists)
                {
                    return false;
                }

                long length = 0;
                var list = new List<FileInfo>(directoryInfo.GetFiles($"{_appName}_*.log"));
                // Arguments are compared in reverse, which gives descending LastWriteTime.
                list.Sort((f,F) => F.LastWriteTime.CompareTo(f.LastWriteTime));

                foreach (FileInfo file in list)
                    length += file.Length;

                while (length > 1024L * _maxLogSize && list.Count > 0)
                {
                    FileInfo fileInfo = list[list.Count - 1];
                    length -= fileInfo.Length;
                    list.RemoveAt(list.Count - 1);

                    // A file that is already gone is skipped; other delete errors end the whole
                    // pass through the outer catch.
                    try { File.Delete(fileInfo.FullName); }
                    catch (FileNotFoundException) { }
                }
            }
            catch (Exception e)
            {
                if (TickTime.IsLaterThan(TickTime.Now, TickTime.Add(_lastErrorReport, TimeSpan.FromSeconds(1))))
                {
                    _lastErrorReport = TickTime.Now;
                    Log.WriteException(LogLevel.Warning, e, "Could not clean up log files in folder '{0}' for service '{1}'.", FilePath, _appName);
                    Trace.WriteLine($"Could not clean up log files in folder '{FilePath}' for service '{_appName}': {e.Message}");
                }
                return false;
            }
            finally { _mutex?.ReleaseMutex(); }
            return true;
        }

        public void Dispose() => _mutex?.Close();

        /// <summary>
        /// Past 100000 entries, only the 100 oldest and the 100 newest are kept before appending.
        /// With 100001 queued, 99801 are dropped and 201 remain.
        /// </summary>
        internal void EnqueueEntry(LogEntry newEntry)
        {
            int c = 0;
            lock (_queue)
            {
                if (_queue.Count > 100000)
                {
                    var kept = new Queue<LogEntry>();
                    for (int i = 0; i < 100; i++)
                        kept.Enqueue(_queue.Dequeue());

                    while(_queue.Count > 100)
                    {
                        var dropped = _queue.Dequeue();
                        ++c;
                    }

                    while (kept.Count > 0)
                        _queue.Enqueue(kept.Dequeue());
                }
                _queue.Enqueue(newEntry);
            }
            // Written outside the lock, one level below the entry's level, or at FatalPlus1 for
            // Fatal entries.
            if(c > 0)
                Log.Write(newEntry.Level == LogLevel.Fatal ? LogLevel.FatalPlus1 : newEntry.Level - 1, "Max queue size reached! Multiple logs ({0}) could not be logged. This is likely due to a log at {1} being written after all writes finished. Ensure all logging occurs before all writes are done.", c, newEntry.Level);
        }
    }
}
