/*
 * Loads records from severity-named log files in a folder into a sorted, bindable list, and reads
 * each file incrementally across passes. StartMonitoring clears all state, sets the folder and
 * runs Update with stage messages enabled. Update gathers the files for enabled severities and
 * drops old or unchanged ones through GetReadableBytes. ReadLogEntries then decodes each file from
 * its saved byte offset and keeps the records that pass the time, severity and MessageFilter
 * checks. m_FileTimes, m_FileUpTo and HiddenRows persist between Update calls until ClearDS resets
 * them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ionic.Zip;

namespace ZenlaLor
{
	public class LogDataSource
	{
		/// <summary>
		/// Keyed by level code 1 to 6, like LogLevel. Both Update and ReadLogEntries index it
		/// directly, so SetSeverityFilter must have set every level first. A missing key in Update
		/// is caught and makes it return false.
		/// </summary>
		private readonly Dictionary<int,bool> m_SeverityFilter = new Dictionary<int, bool>();
		public string LogPath { get; private set; }
	
		/// <summary>
		/// Holds a file's last write time, recorded the first time GetReadableBytes sees that file.
		/// </summary>
		private readonly Dictionary<string,DateTime> m_FileTimes = new Dictionary<string, DateTime>();
        /// <summary>
        /// Holds the byte offset where the next read of each file resumes, as stored by
        /// ReadLogEntries.
        /// </summary>
        private readonly Dictionary<string,int> m_FileUpTo = new Dictionary<string, int>();


		public event EventHandler<updateNotificationEventArgs> updateNotification;
		private void RaiseUpdateNotification(int total_records, int current_record, string current)
		{
		    // Messages with empty text (progress ticks) are always raised. Stage labels are raised
		    // only while bSendUpdates is true.
		    if (bSendUpdates || current.Length==0)
            updateNotification?.Invoke(this, new updateNotificationEventArgs(total_records, current_record,
		        current));
		}
		
		

		public LogDataSource()
		{
			// The BindingList wraps m_logs, which is initialised before this constructor body
			// runs. Update therefore sorts and trims m_logs directly and then calls ResetBindings
			// to refresh bound views.
			LogRecords = new BindingList<LogRecord>(m_logs);
		}

		private bool m_bUpdateCancelled;
		public void CancelUpdate()
		{
			// Update and ReadLogEntries poll this flag between steps. Update clears it at its
			// start.
			m_bUpdateCancelled = true;
		}

		public BindingList<LogRecord> LogRecords { get; }

		public int VisibleRows { get { return LogRecords.Count; } }

		/// <summary>
		/// Counts records dropped by the severity or message filter. It accumulates over passes
		/// until ClearDS.
		/// </summary>
		public int HiddenRows { get; private set; }

		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
        public text_filter MessageFilter { get; set; }

        public void ClearDS()
		{
			LogRecords.Clear();
			// Also resets LogRecord's static duplicate-timestamp counters, so unique indexes start
			// over for the new data.
			LogRecord.ClearStaticUniqueIndex();
			m_FileTimes.Clear();
            m_FileUpTo.Clear();
            
			HiddenRows = 0;
		}

		public bool bSendUpdates = false;
		public async Task StartMonitoring(string sPath)
		{
			ClearDS();

			LogPath = sPath;

			bSendUpdates = true;
             await Update();
            bSendUpdates = false;
        }

        public async Task<bool> Update()
        {
            
            
            m_bUpdateCancelled = false;
            try
            {
                RaiseUpdateNotification(10, 0, "1 of 2: Scanning folder");
                // Index 0 is a placeholder so that each array index equals a level code. Files are
                // matched by patterns such as "Error__*.log".
                string[] logTypes = {"dummy, because Fatal starts at 1", "Fatal", "Error", "Warning", "Message", "Trace", "Debug"};
                var nCount = LogRecords.Count;
                List<string> all_files = new List<string>(); 
                    
                for (int i = 1; i <= logTypes.GetUpperBound(0); i++)
                {
                    if (m_SeverityFilter[i])
                    {
                        var names = Directory.GetFiles(this.LogPath, logTypes[i] + "__*.log");
                        all_files.AddRange(names);
                    }
                }

                long nTotalSize = 0;
                long nCurrentSize = 0;
                // With fewer than 50 files every file raises a tick; otherwise about 50 ticks are
                // raised, e.g. 230 files gives a step of 4.
                int nStep = all_files.Count < 50 ? 1 : all_files.Count / 50;
                var nPlayTotal = all_files.Count;
                int nPlay = 0;
                for (int n = 0; n < all_files.Count;n++)
                {
                    nPlay++;
                    if (nPlay % nStep == 0)
                    {
                        RaiseUpdateNotification(nPlayTotal, nPlay,"");
                    }
                    if (m_bUpdateCancelled)
                        break;

                    var readablebytes = GetReadableBytes(all_files[n]);
                    if (readablebytes == 0)
                    {
                        // Decrementing n after RemoveAt keeps the file that moved into this slot
                        // from being skipped.
                        all_files.RemoveAt(n--);
                    }
                    else
                    {
                        // Bytes are halved because the text is UTF-16 and ReadLogEntries counts
                        // progress per character.
                        nTotalSize += (readablebytes / 2);
                    }
                    
                }
                if (nTotalSize > 0)
                    RaiseUpdateNotification((int)nTotalSize, 0,"2 of 2: Parsing logs");
                for (int ii = 0; ii < all_files.Count;ii++)
                {
                    // Each call returns the running totals, which carry the progress count from
                    // one file into the next.
                    var res =
                        await ReadLogEntries(all_files[ii],
                            nTotalSize,
                            nCurrentSize);
                    if (m_bUpdateCancelled)
                        break;

                    nTotalSize = res.Item1;
                    nCurrentSize = res.Item2;
                    
                }
                if (nCount != LogRecords.Count)
                {
                    // LogRecordComparer orders by descending unique index, so the newest records
                    // come first.
                    m_logs.Sort(new LogRecordComparer());
                    if (nCount > 0)
                    {
                        // The 500000-record cap applies only when records already existed before
                        // this pass. Since the list is sorted newest first, trimming removes the
                        // oldest records.
                        var nExcess = m_logs.Count - 500000;
                        if (nExcess > 0)
                        {
                            m_logs.RemoveRange(500000, nExcess);
                        }
                    }

                    LogRecords.ResetBindings();
                    return true;
                }
            }
            catch (Exception)
            {
            }
            // Returns false when the record count did not change or when an exception was
            // swallowed.
            return false;
        }
		/// <summary>
		/// Returns the file size to read, or 0 to skip the file. A file is skipped when its info
		/// cannot be read, when it was last written before StartTime, or when its write time equals
		/// the stored one.
		/// </summary>
		private  long GetReadableBytes(string fileName)
		{
			DateTime modified;
			long nSize=0;
			
			try
			{
				var fInfo = new FileInfo(fileName);
				modified = fInfo.LastWriteTime;
				nSize = fInfo.Length;
			}
			catch ( Exception )
			{
				return 0;
			}

			if (StartTime > modified)
			    return 0;
			
			if (m_FileTimes.ContainsKey(fileName))
			{
				if (modified == m_FileTimes[fileName])
				{
					return 0;
				}
			}
			else
			{
				m_FileTimes[fileName] = modified;
			}
			
						

			return nSize;
		}


		public void SetSeverityFilter(int nLevel,bool bValue)
		{
            m_SeverityFilter[nLevel]=bValue;
		}
		private readonly List<LogRecord> m_logs = new List<LogRecord>(); // master storage
        

        /// <summary>
        /// Returns the updated (total, current) character counts for progress reporting. As a side
        /// effect it appends accepted records to m_logs and stores the next resume offset.
        /// </summary>
        private async Task<Tuple<long,long>> ReadLogEntries(string fileName, long nTotalChars, long nCurrentChars)
        {
            int readOffset = 0;
            byte[] bytes;
            try
            {
                var dFileTime = File.GetLastWriteTime(fileName);
                if (m_FileUpTo.ContainsKey(fileName))
                {
                    readOffset = m_FileUpTo[fileName];
                    // A file that shrank below the stored offset was truncated or recreated, so it
                    // is read again from the start.
                    if (readOffset > new FileInfo(fileName).Length)
                        readOffset = 0;
                    // Characters read in earlier passes count as already-done progress.
                    nCurrentChars += (readOffset / 2);
                }

                bytes = await Read_Bytes_From_File(fileName, readOffset);

            }
            catch ( Exception )
            {
                // On a read failure the counters come back unchanged and the offset is not
                // updated, so the next pass retries from the same place.
                return new Tuple<long,long>(nTotalChars,nCurrentChars);
                
            }
            
            
            // Encoding.Unicode is UTF-16 little-endian, so offsets in bytes are twice the
            // character positions.
            var strContent = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
            var lastPos = 0;
            var lastEOLPos = 0;
            var recordStartPos = 0;
            var nLineCount = 0;
            int n = 0;
            int length = strContent.Length;
            long nStep = nTotalChars < 50 ? 50 : (nTotalChars / 50);
            for (n = 0; n < length; n++)
            {
                if (++nCurrentChars % nStep == 0)
                {
                    RaiseUpdateNotification((int) nTotalChars, (int) nCurrentChars,"");
                }
                if (strContent[n] == '\n')
                {
                    lastEOLPos = n;
                    // The length leaves out both the '\n' and the character before it, assumed to
                    // be '\r': with lastPos 0, "ab\r\n" at n = 3 gives "ab".
                    var strLine = strContent.Substring(lastPos, Math.Max(0,n - lastPos - 1));
                    if (strLine == "")
                        continue;
                    var newLogRecord = new LogRecord(strLine);

                    // Skips the run of CR/LF characters so that lastPos lands on the first
                    // character of the next line, without passing the last character.
                    while (((strContent[n] == '\r') || (strContent[n] == '\n')) && (n < length-1))
                        n++;

                    nLineCount++;
                    if (m_bUpdateCancelled)
                        break;

                    lastPos = n;
                    if (newLogRecord.Text == null)
                        continue;
                    // Only lines that parsed advance recordStartPos. Lines outside the time window
                    // still advance it, so they are not re-read.
                    recordStartPos = n;
                    if (StartTime > newLogRecord.Time) continue;
                    if (EndTime < newLogRecord.Time) continue;

                    // Any exception from the filter checks is ignored, and the record is then
                    // kept.
                    try
                    {
                        if (!m_SeverityFilter[newLogRecord.LogLevelCode])
                        {
                            HiddenRows++;
                            continue;
                        }

                        if (MessageFilter.ShouldHide(newLogRecord.Text))
                        {
                            HiddenRows++;
                            continue;
                        }
                    }
                    catch ( Exception)
                    {
                    }
                    m_logs.Add(newLogRecord);
                }
            }
            // driver sometimes split lines over writes so that the next write doesnt' contain
            // a newline at the end.  We will let this slide for now... assumes it will get
            // completed by next pass
            var nExtra = (recordStartPos != lastEOLPos) ? 1 : 0;

            // Positions are multiplied by 2 to turn UTF-16 characters into bytes, and are added to
            // the offset this read started from.
            m_FileUpTo[fileName] = readOffset + Math.Min(recordStartPos,lastEOLPos+nExtra)*2;
            return new Tuple<long,long>(nTotalChars, nCurrentChars);
        }
        /// <summary>
        /// Opens the file with FileShare.ReadWrite so a writer may keep it open. It reads
        /// everything from offset to the end, looping because ReadAsync may return fewer bytes than
        /// asked for.
        /// </summary>
        private async Task<byte[]> Read_Bytes_From_File(string path, int offset)
        {
            byte[] buffer;
            using (var stream = new FileStream(path,
                FileMode.Open,
                FileAccess.Read,
                FileShare.ReadWrite))
            {
                stream.Seek(offset, SeekOrigin.Begin);

                var length = stream.Length;
                // Files over the int range are rejected because the count and buffer below are
                // int-sized.
                if (length > 0x7fffffff)
                {
                    throw new IOException("IO.IO_FileTooLong2GB");
                }

                int index;
                var count = (int) length - offset;
                buffer = new byte[count];
                for (offset = 0; count > 0; offset += index)
                {
                    index = await stream.ReadAsync(buffer, offset, count);
                    if (index == 0)
                    {
                        // If the stream ends before the expected byte count, an exception is
                        // thrown and ReadLogEntries catches it.
                        throw new EndOfStreamException("IO.EOF_ReadBeyondEOF");
                    }
                    count -= index;
                }
            }
            return buffer;

        }
    }
}
