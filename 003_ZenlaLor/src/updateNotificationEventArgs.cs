/*
 * Carries one progress update: a total, the current position and a stage label. The label is empty
 * for plain progress ticks.
 */
using System;

namespace ZenlaLor
{
    public class updateNotificationEventArgs : EventArgs
    {
        public int m_total_records;
        public int m_current_record;
        public string m_current;
        public updateNotificationEventArgs(int total_records, int current_record, string current)
        {
            m_total_records=total_records;
            m_current_record=current_record;
            m_current=current;
        }
    }
}
