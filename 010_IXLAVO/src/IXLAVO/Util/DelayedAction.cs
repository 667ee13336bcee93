/*
 * Holds one scheduled unit of work: an identifier, the Tick at which it becomes due, and the
 * delegate to run. DelayedActionManager matches entries by ActionId when rescheduling or
 * cancelling.
 */
using System;

namespace IXLAVO.Util
{
    public class DelayedAction
    {
        private Guid m_ActionId;
        private Tick m_ExecuteTime;
        private Action m_ActionToRun;     

        public Guid ActionId
        {
            get { return m_ActionId; }
            set { m_ActionId = value; }
        }

        public Tick ExecuteTime
        {
            get { return m_ExecuteTime; }
            set { m_ExecuteTime = value; }
        }

        public Action ActionToRun
        {
            get { return m_ActionToRun; }
            set { m_ActionToRun = value; }
        }
    }
}
