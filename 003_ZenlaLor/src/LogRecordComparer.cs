/*
 * Orders records by descending unique index, which puts the newest records first when used to
 * sort.
 */
using System.Collections.Generic;


namespace ZenlaLor
{

	public class LogRecordComparer : IComparer<LogRecord> {
            public int Compare(LogRecord l, LogRecord r) {
                return r.m_UniqueIndex.CompareTo(l.m_UniqueIndex);
        }
	}
}
