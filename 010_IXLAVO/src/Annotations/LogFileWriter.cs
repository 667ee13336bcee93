/*
 * Buffers log entries in a locked in-memory queue and appends them in batches, as pipe-separated
 * UTF-16 lines, to per-system files in a log folder. Any thread may call Enqueue, and each call to
 * Flush drains up to a quota of entries, filters them by category and writes them. Flush also
 * rereads the folder, size limit and write switch when more than 10 seconds have passed, and trims
 * the oldest files back under the size limit when more than five minutes have passed. Entries that
 * fail to write are requeued with an attempt count. When it exists, a named mutex serialises
 * writing and trimming across processes that share the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.Util;
using Microsoft.Win32;

namespace Annotations
{
    class LogFileWriter : IDisposable
    {
        /// <summary>
        /// Seconds between settings rereads in Flush; the same value also caps how many times an
        /// unwritten entry is requeued.
        /// </summary>
        const int RefreshRegistrySeconds = 10;
        /// <summary>
        /// Default folder size limit, which IsLogOverQuota multiplies by 1024, so 10000 KB means
        /// 10,240,000 bytes.
        /// </summary>
        const int LogSizeDefaultKB = 10000;

        readonly string _systemName;
        /// <summary>
        /// Named mutex shared with other processes; it stays null when the mutex is disabled or
        /// creation failed, and every use goes through ?. so writing then proceeds without
        /// cross-process locking.
        /// </summary>
        Mutex _writeMutex;
        string _logPath;
        bool _appEnabled;
        public const string RegistryKeyPath = @"Software\DorteVio\Integriti\Log";
        int _maxSizeKb = LogSizeDefaultKB;
        bool _writeToFile = true;
        readonly ICategoryFilter _platformFilter = ConfiguredCategoryFilterFactory.Create();

        /// <summary>
        /// These ticks hold the time of the last settings reread, the last quota trim and the last
        /// reported error; MinVal lets the first write error be reported at once.
        /// </summary>
        Tick _nextConfigTick = Tick.Now;
        Tick _nextMutexThrowTick = Tick.Now;
        Tick _nextLogWriteErrorTick = Tick.MinVal;

        /// <summary>
        /// Pending entries; Enqueue and Flush both lock on this queue itself.
        /// </summary>
        readonly Queue<LogEntry> _queue = new Queue<LogEntry>();


        /// <summary>
        /// Settings are read once here so that FilePath and its folder exist before the first
        /// Flush; folder creation errors in that call are not caught and reach the caller.
        /// </summary>
        public LogFileWriter( string systemName, string logMutexName )
        {
            _systemName = systemName;
            AppEnabled = true;

            if( !Log._DisableLogMutex )
                InitMutex( systemName, logMutexName );

            RefreshRegistry();
        }


        /// <summary>
        /// Written at the start of each newly created log file, before any line.
        /// </summary>
        static readonly byte[] HeaderBytes = { 0xFF, 0xFE };


        internal string Name => _systemName ?? "";

        public string FilePath
        {
            get => _logPath;
            private set => _logPath = value;
        }

        public bool AppEnabled
        {
            get => _appEnabled;
            set => _appEnabled = value;
        }

        /// <summary>
        /// Both the application switch and the per-system WriteToFile setting must be on; when
        /// either is off, Flush keeps only categories the filter always allows.
        /// </summary>
        public bool Enabled => AppEnabled && _writeToFile;


        /// <summary>
        /// Opens or creates the mutex without taking ownership; on Windows it grants everyone and
        /// authenticated users full control, so processes under other accounts can open it too.
        /// Failures are only traced, leaving the mutex null.
        /// </summary>
        void InitMutex( string name, string mutexName )
        {
            try
            {
                bool createdNew;
                _writeMutex = new Mutex( false, mutexName, out createdNew );

                if( RuntimeInformation.IsOSPlatform( OSPlatform.Windows ) )
                {
                    _writeMutex.SetAccessControl( GetMutextSecurity() );
                }
            }
            catch( Exception e )
            {
                Trace.WriteLine( $"The log mutex '{mutexName}' couldn't be initialized. Exception {e.GetType()}: {e.Message}\n\n{e.StackTrace}" );
            }
        }

        MutexSecurity GetMutextSecurity()
        {
            MutexSecurity mutexSecurity = new MutexSecurity();

            mutexSecurity.AddAccessRule( new MutexAccessRule(
                                             new SecurityIdentifier( WellKnownSidType.WorldSid, null ),
                                             MutexRights.FullControl,
                                             AccessControlType.Allow ) );

            mutexSecurity.AddAccessRule( new MutexAccessRule(
                                             new SecurityIdentifier( WellKnownSidType.AuthenticatedUserSid, null ),
                                             MutexRights.FullControl,
                                             AccessControlType.Allow ) );

            return mutexSecurity;
        }

        /// <summary>
        /// The default log folder is the Logs child of this folder.
        /// </summary>
        public static string CommonAppFolder
        {
            get
            {
                string programData = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData );
                return Path.Combine( programData, "DorteVio" );
            }
        }


        /// <summary>
        /// FilePath comes first from Log.SystemLogFolder; only on Windows with the mutex enabled is
        /// a null path filled from the registry, and the size limit, write switch and category
        /// filter reloaded. Read errors are traced and the previous values are kept.
        /// </summary>
        void RefreshRegistry()
        {
            string oldPath = FilePath ?? "";

            try
            {
                FilePath = Log.SystemLogFolder;

                //Doesn't matter if the registry doesn't exist, we can still log.

                if( !Log._DisableLogMutex )
                {
                    if( RuntimeInformation.IsOSPlatform( OSPlatform.Windows ) )
                    {
                        if( FilePath == null )
                        {
                            FilePath = (string) RegistryHelper.GetValueSetDefault( Registry.LocalMachine, RegistryKeyPath, "FilePath", Path.Combine( CommonAppFolder, "Logs" ) );
                        }


                        // Normalises slashes and drops trailing separators, so C:/logs/ becomes
                        // C:\logs before file names are combined with it.
                        FilePath = FilePath.Replace( '/', Path.DirectorySeparatorChar )
                                           .TrimEnd( Path.DirectorySeparatorChar );

                        // Value names are prefixed with the system name, so each system has its
                        // own size limit and write switch.
                        _maxSizeKb = (int) RegistryHelper.GetValueSetDefault( Registry.LocalMachine, RegistryKeyPath, _systemName + "MaxSizeKB", LogSizeDefaultKB );
                        // Any non-zero value turns file writing on.
                        _writeToFile = (int) RegistryHelper.GetValueSetDefault( Registry.LocalMachine, RegistryKeyPath, _systemName + "WriteToFile", 1 ) != 0;

                        _platformFilter.ReloadSettings();
                    }
                }

            }
            catch( Exception e )
            {
                Trace.WriteLine( $"Couldn't read log registry values for system '{_systemName}'. Exception {e.GetType()}: {e.Message}\n\n{e.StackTrace}" );
            }


            // A null path falls back to the common application log folder; a path of 0 or 1
            // characters falls back to a fixed folder on Windows.
            if( FilePath == null )
                FilePath = Path.Combine( CommonAppFolder, "Logs" );

            if( FilePath?.Length < 2 )
            {
                if( RuntimeInformation.IsOSPlatform( OSPlatform.Windows ) )
                {
                    FilePath = @"C:\log\";
                }
            }

            // CreateDirectory sits outside the try, so a failure here reaches the caller of the
            // constructor or Flush.
            if( !Directory.Exists( FilePath ) )
            {
                DirectoryInfo info = Directory.CreateDirectory( FilePath );
            }

            // The folder ACL is set only when the path changes, which includes the first call,
            // where the old path is empty.
            if( oldPath != FilePath )
            {
                if( !Log._DisableLogMutex )
                {
                    //Inherit appropriate security
                    SetFilePathSecurity();
                }
            }

        }

        /// <summary>
        /// Grants authenticated users read, write, append and delete rights on the folder,
        /// inherited by subfolders and files, so log files created under one account stay usable
        /// from another. Any error is ignored.
        /// </summary>
        void SetFilePathSecurity()
        {
            try
            {
                if( RuntimeInformation.IsOSPlatform( OSPlatform.Windows ) )
                {
                    DirectoryInfo info = new DirectoryInfo( FilePath );
                    DirectorySecurity dSecurity = info.GetAccessControl();
                    dSecurity.AddAccessRule( new FileSystemAccessRule( new SecurityIdentifier( WellKnownSidType.AuthenticatedUserSid, null ),
                                                                       FileSystemRights.ReadData
                                                                       | FileSystemRights.WriteData
                                                                       | FileSystemRights.AppendData
                                                                       | FileSystemRights.ReadExtendedAttributes
                                                                       | FileSystemRights.WriteExtendedAttributes
                                                                       | FileSystemRights.ExecuteFile
                                                                       | FileSystemRights.ReadAttributes
                                                                       | FileSystemRights.WriteAttributes
                                                                       | FileSystemRights.Delete
                                                                       | FileSystemRights.ReadPermissions
                                                                       | FileSystemRights.Synchronize,
                                                                       InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                                       PropagationFlags.None,
                                                                       AccessControlType.Allow ) );
                    info.SetAccessControl( dSecurity );
                }
            }
            catch( Exception )
            {
                //Not sure if this is supported on all platforms yet. Will flesh this out if needed
            }
        }


        /// <summary>
        /// Returns how many unwritten entries were put back in the queue, or 0 when nothing was
        /// left over; messageQuota limits how many entries one call dequeues.
        /// </summary>
        public int Flush( int messageQuota )
        {
            // Rereads settings when more than 10 seconds have passed since the last reread.
            if( Tick.Now > _nextConfigTick + new TimeSpan( 0, 0, RefreshRegistrySeconds ) )
            {
                RefreshRegistry();
                _nextConfigTick = Tick.Now;
            }

            // Trims old files when more than five minutes have passed since the last trim, taking
            // the same mutex as writers.
            if( Tick.Now > _nextMutexThrowTick + new TimeSpan( 0, 5, 0 ) )
            {
                //Remove the oldest log files if the folder is over its size quota
                bool hr = IsLogOverQuota();
                _nextMutexThrowTick = Tick.Now;
            }

            //Pull data from queue
            List<LogEntry> messages = new List<LogEntry>();
            List<string> fileLines = new List<string>();
            lock( _queue )
            {
                // Dequeuing under the lock and writing outside it keeps Enqueue callers from
                // waiting on disk I/O.
                for( int i = 0; i < messageQuota && _queue.Count > 0; i++ )
                    messages.Add( _queue.Dequeue() );
            }


            for( int i = 0; i < messages.Count; )
            {
                LogEntry m = messages[i];
                bool remove = false;

                // When disabled, an entry survives only if its category is non-empty and
                // AlwaysAllow accepts it; when enabled, only categories AlwaysBlock rejects are
                // dropped.
                if( !Enabled && m.Category.Equals( string.Empty ) )                      remove = true;
                if( !Enabled && !_platformFilter.AlwaysAllow( m.Category ) )             remove = true;
                if( Enabled && _platformFilter.AlwaysBlock( m.Category ) )               remove = true;

                if( remove )
                {
                    // The index stays put after RemoveAt, so messages and fileLines remain
                    // parallel lists in the same order.
                    messages.RemoveAt( i );
                    continue;
                }

                fileLines.Add( GetLogMessage( m ) );
                i++;
            }


            if( fileLines.Count == 0 )
                return 0;

            // Lines are written from the start of the list until the first failure, so the
            // returned count matches a prefix of messages.
            int messagesWritten = WriteLinesToLog( fileLines );



            //Remove all the messages we successfully wrote.
            messages.RemoveRange( 0, Math.Min( messagesWritten, messages.Count ) );

            // Whatever is left goes back to the queue; for example, if 5 of 8 lines were written,
            // 3 entries are requeued.
            if( messages.Count == 0 )
                return 0;


            int messagesToRequeue = 0;
            lock( _queue )
            {
                // Leftovers are dropped once the queue holds 50000 entries, and an entry is
                // requeued only while its attempt count is below 10. This allows at most 10
                // retries, and requeued entries go behind newer ones.
                if( _queue.Count < 50000 )
                    foreach( LogEntry m in messages )
                        if( m.WriteAttempts < RefreshRegistrySeconds )
                        {
                            m.WriteAttempts++;
                            _queue.Enqueue( m );
                            messagesToRequeue++;
                        }

            }

            return messagesToRequeue;
        }

        /// <summary>
        /// Produces level|date|time|app|category|filter|message, with the level written as its
        /// integer value.
        /// </summary>
        static string GetLogMessage(LogEntry entry)
        {
            return string.Format("{0}|{1:yyyy/MM/dd}|{2:HH:mm.ss.fff}|{3}|{4}|{5}|{6}", (int) entry.Level, entry.Time, entry.Time, entry.AppName, Sanitize( entry.Category ), entry.FilterNumber, Sanitize( entry.Message ) );
        }

        /// <summary>
        /// Pipes become backslashes so the field separator stays unambiguous, and line breaks are
        /// removed so each entry stays on one line.
        /// </summary>
        static string Sanitize( string s )
        {
            return s.Replace( "|", "\\" ).Replace( "\r", "" ).Replace( "\n", " " );
        }



        /// <summary>
        /// Writes the lines to one file under the mutex and returns how many were written before
        /// any error; errors are reported at most once per second and never thrown.
        /// </summary>
        int WriteLinesToLog(List<string> lines)
        {
            int linesWritten = 0;

            try
            {
                // An AbandonedMutexException still grants ownership, so writing continues and the
                // finally block releases the mutex.
                _writeMutex?.WaitOne();
            }
            catch( AbandonedMutexException )
            {
                Log.Write( LogLevel.Debug, "{0} log mutex was abandoned but we got it anyway.", _systemName );
            }


            // The name carries the current time to the second, so flushes in different seconds
            // start different files.
            string fileName = $@"{_systemName}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.log";

            try
            {
                string fullFilePath = Path.Combine( FilePath, fileName );

                if( EnsureLogExists( fullFilePath ) )
                {
                    //Open the file, if it's open for reading or something else then don't bother.
                    using( FileStream stream = File.Open( fullFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read ) )
                    {
                        long fileLength = stream.Seek( 0, SeekOrigin.End );

                        foreach( string line in lines )
                        {
                            // A line terminator is appended to the bytes, so each entry is written
                            // on its own line.
                            byte[] bytes = Encoding.Unicode.GetBytes( line + Environment.NewLine );
                            stream.Write( bytes, 0, bytes.Length );
                            linesWritten++;
                        }
                    }
                }
            }
            catch( Exception e )
            {
                // The error timestamp is shared with IsLogOverQuota, so both kinds of error
                // together are reported at most once per second.
                if( Tick.Now > _nextLogWriteErrorTick + TimeSpan.FromSeconds( 1 ) )
                {
                    _nextLogWriteErrorTick = Tick.Now;

                    Trace.WriteLine( $"Error writing log file {fileName} '{e.Message}'. Wrote {linesWritten} of {lines.Count} lines to {FilePath}" );

                    Log.WriteException( LogLevel.Warning, e, "Error writing log file {0}, to {1}", fileName, FilePath );
                }
            }
            finally
            {
                // Released in finally, so an exception while writing does not leave other
                // processes blocked.
                _writeMutex?.ReleaseMutex();
            }

            return linesWritten;
        }

        /// <summary>
        /// Returns true for an existing file; otherwise it creates the file with the header bytes,
        /// and returns false after tracing if creation fails.
        /// </summary>
        static bool EnsureLogExists( string f )
        {
            if( File.Exists( f ) )
            {
                return true;
            }

            try
            {
                using( FileStream f2 = File.Open( f, FileMode.OpenOrCreate, FileAccess.ReadWrite ) )
                    f2.Write( HeaderBytes, 0, HeaderBytes.Length );
                return true;
            }
            catch( Exception e )
            {
                Trace.WriteLine( $"Unable to create log file '{f}'. Exception: {e.Message}" );
                return false;
            }
        }


        /// <summary>
        /// Check if the total size of registered logs are over our maximum log folder size, and remove the
        /// oldest files until we're back within tolerance.
        /// </summary>
        /// <returns></returns>
        bool IsLogOverQuota()
        {
            try
            {
                _writeMutex?.WaitOne();
            }
            catch( AbandonedMutexException )
            {
                Log.Write( LogLevel.Debug, "{0} log mutex was abandoned but we got it anyway.", _systemName );
            }


            try
            {
                DirectoryInfo directory = new DirectoryInfo(FilePath);

                if( !directory.Exists )
                {
                    return false;
                }

                long totalFileSize = 0;
                // Only files whose names start with the system name are counted, so systems
                // sharing the folder keep separate quotas.
                var files = new List<FileInfo>( directory.GetFiles( $"{_systemName}*" ) );

                //Sort by latest
                files.Sort( delegate ( FileInfo f1, FileInfo f2 )
                {
                    return f2.LastWriteTime.CompareTo( f1.LastWriteTime );
                } );

                foreach( FileInfo fi in files )
                {
                    totalFileSize += fi.Length;
                }

                //We're going to delete off the end (The oldest).
                while( totalFileSize > 1024L * _maxSizeKb && files.Count > 0 )
                {
                    // The oldest file is removed first. Example: with a 10,240,000-byte limit and
                    // files of 6, 3 and 2 MiB (newest first, 11,534,336 bytes), only the 2 MiB
                    // file is deleted, leaving 9,437,184 bytes.
                    FileInfo fi = files[files.Count - 1];
                    totalFileSize -= fi.Length;
                    files.RemoveAt( files.Count - 1 );

                    try
                    {
                        // Only FileNotFoundException is ignored; any other delete error leaves the
                        // loop through the outer catch.
                        File.Delete( fi.FullName );
                    }
                    catch( FileNotFoundException )
                    {

                    }
                }

                // True means the check ran, not that files were over quota.
                return true;
            }
            catch( Exception e )
            {
                if( Tick.Now > _nextLogWriteErrorTick + TimeSpan.FromSeconds( 1 ) )
                {
                    _nextLogWriteErrorTick = Tick.Now;
                    Log.WriteException(LogLevel.Warning, e, "Error determining if log folder {0} for system {1} is over size quota.", FilePath, _systemName );
                    Trace.WriteLine($"Error determining if log folder {FilePath} for system {_systemName} is over size quota. {e.Message}");
                }


                return false;
            }
            finally
            {
                _writeMutex?.ReleaseMutex();
            }
        }


        /// <summary>
        /// Only the mutex handle is released; entries still queued are not written.
        /// </summary>
        public void Dispose() => _writeMutex?.Close();


        /// <summary>
        /// Once the queue holds more than 100000 entries, the 100 oldest and the 100 newest are
        /// kept, in that order: newest first, then oldest. Example: at 100001 entries, 99801 are
        /// dropped, 200 remain, and this entry becomes number 201.
        /// </summary>
        internal void Enqueue( LogEntry entry )
        {
            //Limit the size of the queue to 100,000 messages. This ensures we're not hogging all the memory on low end machines.
            const int maxQueueLength = 100000;
            const int memoryRelease = 100;
            int messagesLost = 0;

            lock( _queue )
            {
                if( _queue.Count > maxQueueLength )
                {
                    Queue<LogEntry> temp = new Queue<LogEntry>();
                    for( int i = 0; i < memoryRelease; i++ )
                        temp.Enqueue( _queue.Dequeue() );
                    while( _queue.Count > memoryRelease )
                    {
                        _queue.Dequeue();
                        messagesLost++;
                    }
                    while( temp.Count > 0 )
                        _queue.Enqueue( temp.Dequeue() );
                }

                _queue.Enqueue( entry );
            }

            if( messagesLost > 0 )
            {
                // The loss is logged one level value below the entry's own, except that Fatal
                // stays Fatal.
                Log.Write( entry.Level == LogLevel.Fatal ? LogLevel.Fatal : entry.Level - 1, "The log queue for {1} reached its maximum size and we had to remove {0} messages.", messagesLost, entry.Level );
            }
        }
    }




    /// <summary>
    /// Queued log record; Time is the local time at construction, and WriteAttempts counts how many
    /// times Flush has requeued the entry.
    /// </summary>
    class LogEntry
    {
        string _appName;
        DateTime _time;
        LogLevel _level;
        int _filterNumber;
        string _category;
        string _message;
        int _writeAttempts;

        public LogEntry( string applicationName, LogLevel levelImportance, string category, string message)
        {
            Time = DateTime.Now;
            AppName = applicationName;
            Level = levelImportance;
            Category = category;
            Message = message;
        }

        #region Standard Properties

        internal string AppName
        {
            get => _appName;
            set => _appName = value;
        }

        public DateTime Time
        {
            get => _time;
            set => _time = value;
        }

        public LogLevel Level
        {
            get => _level;
            set => _level = value;
        }

        public int FilterNumber
        {
            get => _filterNumber;
            set => _filterNumber = value;
        }

        public string Category
        {
            get => _category;
            set => _category = value;
        }

        public string Message
        {
            get => _message;
            set => _message = value;
        }

        internal int WriteAttempts
        {
            get => _writeAttempts;
            set => _writeAttempts = value;
        }

        #endregion
    }
}
