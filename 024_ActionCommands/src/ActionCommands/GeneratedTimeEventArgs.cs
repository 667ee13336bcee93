/*
 * Event data carrying one UTC DateTime, set once in the constructor and exposed read-only to
 * handlers as MinUtcTimeGenerated.
 */
using System;

namespace ActionCommands
{
    public class GeneratedTimeEventArgs : EventArgs
    {
        private readonly DateTime m_minUtcTimeGenerated;

        public GeneratedTimeEventArgs(DateTime minUtcTimeGenerated)
        {
            m_minUtcTimeGenerated = minUtcTimeGenerated;
        }

        public DateTime MinUtcTimeGenerated
        {
            get { return m_minUtcTimeGenerated; }
        }
    }
}
