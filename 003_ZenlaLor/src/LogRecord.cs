/*
 * Parses one tab-separated log line into a record with a timestamp, a hex level, a source code, a
 * category, an optional number and message text. Each record also gets a sortable index that stays
 * distinct for records sharing a timestamp. A static dictionary, shared by all instances, tracks
 * duplicates until ClearStaticUniqueIndex clears it. A line that fails to parse leaves Text null,
 * and the reader skips such records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZenlaLor
{
	/// <summary>
	/// Values match the level codes parsed from lines and the severity filter keys.
	/// </summary>
	public enum LogLevel
	{
		Critical = 1,
		Error=2,
		Warning=3,
		Message = 4,
		Trace = 5,
		Debug = 6
	}


	public class LogRecord
	{
	    private readonly string m_strSrcApp;
	    private string m_sText;
        
		/// <summary>
		/// Maps each timestamp to how many further records have shared it so far.
		/// </summary>
		private static readonly Dictionary<DateTime, int> sm_UIAddon=new Dictionary<DateTime, int>();
        private static readonly Regex s_rxParseLine = new Regex(@"(?<Level>\d{2})\t(?<Date>\d{4}-\d{2}-\d{2})\t(?<Time>\d{2}:\d{2}:\d{2}\.\d{3})\t(?<Src>[^\t]*)\t(?<FilterKey>[^\t]*)\t(?<FilterNum>\d*)\t(?<MessageText>.*)");

	    public long m_UniqueIndex;
        public static void ClearStaticUniqueIndex()
	    {
	        sm_UIAddon.Clear();
	    }
		public LogRecord(string line)
		{
		    try
		    {
		        var lineParse = s_rxParseLine.Match(line);

		        if (lineParse.Success)
		        {
		            Time =
		                DateTime.Parse(lineParse.Groups["Date"].Value + " " + lineParse.Groups["Time"].Value);
		            // Three records with the same time get Ticks, Ticks + 1 and Ticks + 2.
		            if (sm_UIAddon.ContainsKey(Time))
		            {
		                var nOrgNo = sm_UIAddon[Time] + 1;
		                m_UniqueIndex = Time.Ticks + nOrgNo;
		                sm_UIAddon[Time] = nOrgNo;
		            }
		            else
		            {
		                m_UniqueIndex = Time.Ticks;
		                sm_UIAddon.Add(Time, 0);
		            }
		            // The level is parsed as hex, so "0A" would give 10, which has no LogLevel
		            // name.
		            LogLevelCode = int.Parse(lineParse.Groups["Level"].Value, NumberStyles.HexNumber);
		            m_strSrcApp = lineParse.Groups["Src"].Value;
		            // An empty number field becomes 0.
		            FilterNum = lineParse.Groups["FilterNum"].Value.Length == 0 ? 0 : int.Parse(lineParse.Groups["FilterNum"].Value);
		            m_sText = lineParse.Groups["MessageText"].Value;
		            FilterKey = lineParse.Groups["FilterKey"].Value;
		        }
		        else
		        {
		            // A non-matching line leaves every field at its default, with Text null and
		            // Time at DateTime.MinValue.
		            Debugger.Log(1, "logging", (string.Format("No match of regexp for input line {0}", line)));
		        }
		    }
		    catch ( Exception ex)
		    {
		        // A failure such as DateTime.Parse rejecting the date shows a message box and
		        // leaves the record partly filled.
		        MessageBox.Show(string.Format("Exception parsing input line {0} : {1}",line,ex.Message));
		        
		    }
		}
		[DisplayName("Date / Time")]
		public DateTime Time { get; }

        [DisplayName("Detailed Description"),Browsable(false)]
        public string DetailedDescription
		{
			get
			{
			    // Expands the escapes: "¬t" becomes a tab and "¬n" becomes CRLF. Text replaces
			    // both with spaces instead.
			    return m_sText.Replace("¬t","\t")
			                .Replace("¬n","\r\n");
			}
		}
        [DisplayName("Filter Number"),Browsable(false)]
        public int LogLevelCode { get; }

		[DisplayName("Severity")]
        public LogLevel LogLevel
        {
            get { return (LogLevel) LogLevelCode; }
        }

		
        [DisplayName("Source")]
        public string SrcApp
		{
			get
			{
				// Matches two-character uppercase codes exactly, so lowercase "0a" falls to the
				// default. Unknown codes are returned as they are.
				switch (m_strSrcApp)
				{
				    case "FF":
						return "0xFF Unknown";

                    case "FE":
                        return "??_Server_Test";
                        
                        
                        case "FD":
                        return "cmd line";

                    case "00":
						return "invalid app";
					case "01":
						return "Server Tool";
					case "02":
						return "Data Server";
					case "03":
						return "DB Edit";
					case "04":
						return "Schematics";
					case "05":
						return "Site Test";
					case "06":
						return "Review";
					case "07":
						return "Panel Server";
                    case "08":
						return "License Manager";
					case "09":
						return "Archiver";

					case "0A":
						return "Launch Pad";
					case "0B":
						return "Operators";
					case "0C":
						return "Photo-ID";
					case "0D":
						return "Task Scheduler";
					case "0E":
						return "Adv Reports";
					case "0F":
						return "DB Conversion";
					case "10":
						return "Backup SQL";
					case "11":
						return "COM Interface";
					case "12":
						return "DUIM";
					case "13":
                        return "DVR Manager";
					case "14":
						return "DVR Proxy";
					case "15":
						return "Cardpool";
					case "16":
						return "Internal Com Interface";
					case "17":
						return "WinCE Control";
					case "18":
                        return "WinCE Edit";
					case "19":
						return "IP-XMIT";
					case "1A":
						return "Touch-T Edit";
					case "1B":
						return "SQL Script";
					

					default:
						return m_strSrcApp;		
				}
			}
		}
		[DisplayName("Category")]
		public string FilterKey { get; }
		[DisplayName("Filter Number"), Browsable(false)]
		public int FilterNum { get; }
		[DisplayName("Message")]
        public string Text
	    {
	        get
	        {
	            // Null is passed through unchanged so the reader can tell that a line did not
	            // parse.
	            if (m_sText == null)
	                return m_sText;
	            return m_sText.Replace("¬n", " ")
                                        .Replace("¬t", " ");
	        }
	        set { m_sText = value; }
	    }
	}
}
