/*
 * Writes the packets of one controller connection to timestamped text files in a folder under the
 * user's Documents directory, keeping separate log and error files. Packets are queued in two
 * waitable queues, and a timer calls Flush on a fixed interval to drain them. Flush writes each
 * packet in a readable form, with hex payloads, and then deletes the oldest files of each kind
 * once their total size passes the limit. Start must run before flushing, because it sets the
 * directory and file patterns; Stop ends the timer and does one last flush.
 */
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    /// <summary>
    /// Writes the packets of a controller connection to size limited log files.
    /// </summary>
    public sealed class FileLogWriter
    {
        private ControllerConnection3 ConnectionType;
        protected string errorLogPattern;
        protected string logPattern;
        protected string logDirectory;

        //
        // Timers
        //
        private NonReEntrantTimer mPersistTimer = null;

        /// <summary>
        /// Packets taken from this queue go to files named by errorLogPattern; null entries are
        /// skipped with a warning.
        /// </summary>
        protected WaitableQueue<ReceivedPacket> errorQueue = new WaitableQueue<ReceivedPacket>();
        protected WaitableQueue<ReceivedPacket> logQueue = new WaitableQueue<ReceivedPacket>();

        /// <summary>
        /// The limit is checked separately for log files and error files, so the two kinds together
        /// can use twice this much.
        /// </summary>
        protected int maxDirectorySizeKb = 50000;

        protected object syncRoot = new object();

        /// <summary>
        /// Constructor for the FileLogWriter class
        /// </summary>
        /// <param name="eConnectionType">The controller connection whose packets are logged</param>
        /// <param name="EventsToBeResent">Packets that are queued when the writer is created</param>
        public FileLogWriter(ControllerConnection3 eConnectionType, List<ReceivedPacket> EventsToBeResent)
        {
            ConnectionType = eConnectionType;
            // The list must hold at least three packets. The first and third are queued as errors
            // and the second as a log entry; the counts returned are not used.
            int MissingEventCount = errorQueue.Enqueue(EventsToBeResent[0]);
            int QueueInitialCapacity = logQueue.Enqueue(EventsToBeResent[1]);
            int InitialCapacity = errorQueue.Enqueue(EventsToBeResent[2]);
        }

        /// <summary>
        /// This value is read only when Start creates the timer, so a change affects only timers
        /// created afterwards.
        /// </summary>
        public static int FlushIntervalMs = 5000;

        public WaitableQueue<ReceivedPacket> ErrorQueue { get { return errorQueue; } }
        public WaitableQueue<ReceivedPacket> LogQueue { get { return logQueue; } }

        public override string ToString()
        {
            // The controller name produced here identifies this writer in every error and warning
            // it logs.
            return string.Format(StringResources.GetString(7612), ConnectionType.Controller.Name);
        }

        /// <summary>
        /// Prepares the log directory and file patterns and starts the flush timer.
        /// </summary>
        public void Start()
        {
            // Failures are logged and not rethrown, so a failed Start leaves the writer without a
            // timer or file patterns.
            try
            {
                string MyDocumentPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                string PersistPath = Path.Combine(MyDocumentPath, StringResources.GetString(7012));
                logDirectory = Path.Combine(PersistPath, StringResources.GetString(7679));
                DirectoryInfo myDirInfor = Directory.CreateDirectory(logDirectory);
                // Each pattern includes the controller ID, so writers for different controllers
                // use different file names in the shared directory.
                errorLogPattern = string.Format(StringResources.GetString(7700), ConnectionType.Controller.ID);
                logPattern = string.Format(StringResources.GetString(7749), ConnectionType.Controller.ID);

                this.mPersistTimer = new NonReEntrantTimer(new TimerCallback(Flush), StringResources.GetString(7798), null, FlushIntervalMs);
            }
            catch (Exception ex)
            {
                Logger.Write(LogLevel.Error, ex, StringResources.GetString(7829), new object[] { ToString() });
            }
        }

        private void UpdatePersistingFiles(ReceivedPacket cEvent, string pattern)
        {
            // The placeholder in the pattern is replaced by the current time in the format given
            // by the resource string. Files are opened in append mode, so packets written within
            // the same timestamp period share one file.
            string timestamp = DateTime.Now.ToString(StringResources.GetString(8239));
            using (StreamWriter sw = new StreamWriter(Path.Combine(logDirectory, pattern.Replace(StringResources.GetString(8172), timestamp)), true))
            {
                sw.WriteLine(StringResources.GetString(8262), new object[] { cEvent.TimeReceived, cEvent.TimeReceived, cEvent.Header.Command, cEvent.Header.Address, 0, 0, cEvent.Header.Length });
                sw.WriteLine(StringResources.GetString(8406), new object[] { cEvent.Source.Host, cEvent.Source.Port, cEvent.Source.ControllerId, cEvent.Source.SessionId });
                sw.Write(StringResources.GetString(8507));
                sw.WriteLine();
                foreach (Frame item in cEvent.ChannelPackets)
                {
                    string flagFormat = StringResources.GetString(8546);
                    IC_FLAGS_T flags = item.Header.Flags;
                    string encrypted = flags.IsEncrypted ? StringResources.GetString(8559) : "";
                    string acknowledged = flags.IsAckRequired ? StringResources.GetString(8576) : "";
                    string flagText = string.Format(flagFormat, encrypted, acknowledged);
                    // If the formatted flag text is empty, a fallback string is written in its
                    // place.
                    sw.WriteLine(StringResources.GetString(8593), new object[] { item.Header.Channel, item.Header.Sequence, item.Header.Size, flagText.Length > 0 ? flagText : StringResources.GetString(8698), item.Header.Command });
                    // A null payload is written as the hex of an empty array, so the frame still
                    // gets its own payload line.
                    sw.Write(HexConverter.ToHexString(item.Payload ?? new byte[0]));
                    sw.WriteLine();
                }
            }
        }

        protected void Flush(object state)
        {
            try
            {
                // Each packet has its own try block, so one failed write is logged and the loop
                // moves on to the next packet. The failed packet is not queued again.
                while (0 < logQueue.Count)
                {
                    ReceivedPacket dEvent = logQueue.Dequeue();
                    try
                    {
                        UpdatePersistingFiles(dEvent, logPattern);

                    }
                    catch (Exception ex)
                    {
                        Logger.Write(LogLevel.Error, ex, StringResources.GetString(7937), new object[] { ToString() });
                    }
                }
                while (0 < errorQueue.Count)
                {
                    ReceivedPacket item = errorQueue.Dequeue();
                    if (item == null)
                    {
                        Logger.Write(LogLevel.Warning, StringResources.GetString(8002), new object[] { ToString() });
                        continue;
                    }
                    try
                    {
                        UpdatePersistingFiles(item, errorLogPattern);

                    }
                    catch (Exception ex)
                    {
                        Logger.Write(LogLevel.Error, ex, StringResources.GetString(8107), new object[] { ToString() });
                    }
                }
                // The timestamp placeholder is replaced with a search token so that one pattern
                // matches the files from every timestamp. The bool results are not used.
                bool SentFileSizeCheck = RemoveOldestEventFiles(logPattern.Replace(StringResources.GetString(8172), StringResources.GetString(8175)));
                bool UnsentFileSizeCheck = RemoveOldestEventFiles(errorLogPattern.Replace(StringResources.GetString(8172), StringResources.GetString(8175)));
            }
            catch (Exception ex)
            {
                Logger.Write(LogLevel.Warning, ex, StringResources.GetString(8178), new object[] { ToString() });
            }
        }

        private bool RemoveOldestEventFiles(string searchPattern)
        {
            try
            {
                var EventsPersistenceSent = new DirectoryInfo(logDirectory);
                if (!EventsPersistenceSent.Exists)
                    return false;
                long TotalPersistenceSizeSecondFolder = 0;
                var PersistExtensionFiles = EventsPersistenceSent.GetFiles(searchPattern).ToList();
                // The files are sorted newest first, so the last item in the list is always the
                // oldest file.
                PersistExtensionFiles.Sort((a, b) => b.LastWriteTime.CompareTo(a.LastWriteTime));
                foreach (var item in PersistExtensionFiles)
                {
                    TotalPersistenceSizeSecondFolder += item.Length;
                }
                // With the default of 50000, the limit is 51,200,000 bytes. For example, files of
                // 30 MB, 20 MB and 10 MB (newest to oldest) add up to 60,000,000 bytes, so the 10
                // MB file is deleted and the remaining 50,000,000 bytes are within the limit.
                while (TotalPersistenceSizeSecondFolder > 1024 * maxDirectorySizeKb && PersistExtensionFiles.Count > 0)
                {
                    var Oldest = PersistExtensionFiles[PersistExtensionFiles.Count - 1];
                    TotalPersistenceSizeSecondFolder -= Oldest.Length;
                    PersistExtensionFiles.RemoveAt(PersistExtensionFiles.Count - 1);
                    try
                    {
                        File.Delete(Oldest.FullName);
                    }
                    catch (FileNotFoundException)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // This method returns false if the directory is missing or any other exception
                // occurs, and true only when the pruning finished.
                return false;
            }
            return true;
        }

        public void Stop()
        {
            try
            {
                if (mPersistTimer != null)
                {
                    // The timer is disposed before the final flush, so that flush does not run
                    // alongside a timer tick. Setting the field to null lets Stop be called again
                    // without disposing twice.
                    this.mPersistTimer.Dispose();
                    this.mPersistTimer = null;
                }
                Flush(null);
            }
            catch (Exception ex)
            {
                Logger.Write(LogLevel.Error, ex, StringResources.GetString(7884), new object[] { ToString() });
            }
        }
    }
}
