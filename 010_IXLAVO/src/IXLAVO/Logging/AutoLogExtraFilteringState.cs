/*
 * Tracks, for each log level, a mute window and a count of muted messages. ResetMute zeroes the
 * count and opens a window of the configured length, ShouldMute tests whether that window is still
 * open, MsgMuted adds one to the count, and GetMutingInfo returns a snapshot copy of both values.
 */
using System;
using Newtonsoft.Json;

using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using IXLAVO.Util;

namespace IXLAVO.Logging
{
	public class AutoLogExtraFilteringState
	{
		/// <summary>
		/// Only these six levels are seeded, so any other level makes the indexer throw
		/// KeyNotFoundException.
		/// </summary>
		readonly ConcurrentDictionary<LogLevel, InfoForMuting> m_mapLevel_MutingInfo = new ConcurrentDictionary<LogLevel, InfoForMuting> {
			[LogLevel.Fatal]   = new InfoForMuting(),
			[LogLevel.Error]   = new InfoForMuting(),
			[LogLevel.Warning] = new InfoForMuting(),
			[LogLevel.Message] = new InfoForMuting(),
			[LogLevel.Trace]   = new InfoForMuting(),
			[LogLevel.Debug]   = new InfoForMuting(),
		};
		/// <summary>
		/// Stays 0 when the parameterless constructor is used.
		/// </summary>
		private readonly long m_muteRepeatedForMS;

		internal class InfoForMuting{
			internal int mutedCount;
			internal Tick muteUntil = Tick.MinVal;
		}

		public AutoLogExtraFilteringState() { }
		public AutoLogExtraFilteringState(long muteFor_t_ms_onRepeat) {
			m_muteRepeatedForMS = muteFor_t_ms_onRepeat;
		}

		internal void MsgMuted(LogLevel lv) {
			Interlocked.Increment(ref m_mapLevel_MutingInfo[lv].mutedCount);
		}
		internal void ResetMute(LogLevel lv) {
			Interlocked.Exchange(ref m_mapLevel_MutingInfo[lv].mutedCount, 0);
			m_mapLevel_MutingInfo[lv].muteUntil = Tick.Now + TimeSpan.FromMilliseconds(m_muteRepeatedForMS);
		}
		internal bool ShouldMute(LogLevel lv){
			return m_mapLevel_MutingInfo[lv].muteUntil > Tick.Now;
		}
		internal InfoForMuting GetMutingInfo(LogLevel lv){
			// CompareExchange with 0 and 0 reads the count atomically without changing it.
			int cnt = Interlocked.CompareExchange(ref m_mapLevel_MutingInfo[lv].mutedCount, 0, 0);
			return new InfoForMuting{
				mutedCount = cnt,
				muteUntil = m_mapLevel_MutingInfo[lv].muteUntil,
			};
		}
	}

}
