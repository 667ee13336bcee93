using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ProtocolDumpViewer;

namespace App
{
    /// <summary>
    /// Reads the protocol dump files of one folder (and its sub-folders), or one dump file, into packets. A line
    /// that does not start with a tab opens a packet and becomes its PacketRecord; each following
    /// tab-indented line is one sub-packet of it. Each file belongs to the controller named by
    /// the file, and its packets go out when the name of the folder holding it contains "Tx"
    /// (ignoring case). Files last written before StartUtc are skipped; each file is read on from
    /// where the previous read stopped, so a refresh only adds new lines.
    /// </summary>
    public sealed class CaptureSession
    {
        internal readonly List<WellevioPacket> dataRecords = new List<WellevioPacket>();
        private readonly Dictionary<string, long> readPositions = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
        private string folder = "";
        private volatile bool cancelled;

        public event EventHandler<RangeEventArgs> NewLine;

        public List<WellevioPacket> Packets => dataRecords;
        public List<WellevioPacket> Frames => dataRecords;
        public List<string> ExcludeFilter { get; } = new List<string>();
        public DateTime StartUtc { get; set; }
        public string CurrentFilePath { get; private set; } = "";
        public string LastFile { get; private set; } = "";

        /// <summary>
        /// Forgets what was read, so the next Open reads every file from its start.
        /// </summary>
        public void StartNewSource()
        {
            cancelled = false;
            readPositions.Clear();
            dataRecords.Clear();
            LastFile = "";
        }

        /// <summary>
        /// Stops a read in progress after the current line.
        /// </summary>
        public void Reset()
        {
            cancelled = true;
        }

        public void Open(string path)
        {
            folder = path;
            CurrentFilePath = path;
            ReadNew();
        }

        /// <summary>
        /// Reads what was added since the last read; true when that gave new packets.
        /// </summary>
        public bool StartingNewLogFile()
        {
            return ReadNew() > 0;
        }

        public void QueryDataAsync()
        {
            ThreadPool.QueueUserWorkItem(_ => { lock (dataRecords) ReadNew(); });
        }

        private int ReadNew()
        {
            bool singleFile = File.Exists(folder);
            if (!singleFile && !Directory.Exists(folder))
                return 0;
            int before = dataRecords.Count;
            var files = new List<FileInfo>();
            foreach (string file in singleFile ? new[] { folder } : Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                var info = new FileInfo(file);
                if (info.LastWriteTimeUtc >= StartUtc && !IsExcluded(info.Name))
                    files.Add(info);
            }
            files.Sort((a, b) => a.LastWriteTimeUtc.CompareTo(b.LastWriteTimeUtc));
            for (int i = 0; i < files.Count && !cancelled; i++)
            {
                LastFile = files[i].FullName;
                ReadFile(files[i], i, files.Count);
            }
            dataRecords.Sort(new LogEntryComparer());
            return dataRecords.Count - before;
        }

        private bool IsExcluded(string fileName)
        {
            foreach (string filter in ExcludeFilter)
                if (fileName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            return false;
        }

        private void ReadFile(FileInfo file, int index, int count)
        {
            readPositions.TryGetValue(file.FullName, out long position);
            if (position >= file.Length)
                return;
            string controller = System.IO.Path.GetFileNameWithoutExtension(file.Name);
            bool isOutgoing = file.Directory.Name.IndexOf("Tx", StringComparison.OrdinalIgnoreCase) >= 0;
            using (var stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = position;
                var reader = new StreamReader(stream);
                PacketRecord record = null;
                int sequence = 0;
                string line;
                while (!cancelled && (line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                        continue;
                    if (line[0] != '\t')
                    {
                        record = new PacketRecord(line);
                        sequence++;
                        continue;
                    }
                    if (record == null || record.Time.ToUniversalTime() < StartUtc)
                        continue;
                    dataRecords.Add(new WellevioPacket(line, controller, isOutgoing, sequence, record.Size, record));
                }
                readPositions[file.FullName] = stream.Length;
            }
            NewLine?.Invoke(this, new RangeEventArgs(count, index + 1, file.Name));
        }
    }
}
