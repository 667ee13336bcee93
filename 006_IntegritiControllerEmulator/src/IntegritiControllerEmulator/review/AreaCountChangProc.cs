/*
 * Queues a single area count change for a user as a delayed review event. The first Process call
 * while the state is None emits the count through the review builder. It then sets the state to
 * Fault, which here is the finished label that Done checks, so Done turns true after one step.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Emulator;
using System;

namespace IntegritiControllerEmulator.review
{
    sealed class AreaCountChangProc : IReviewProcCmds
    {
        ENTITY_T m_user;
        byte m_area;
        uint m_nCount;
        bool m_bIcrement;

        EntityState m_state;
        long m_timeNext = DateTime.Now.Ticks;

        public AreaCountChangProc(ENTITY_T user, byte area, uint nCount, bool bIcrement)
        {
            m_user = user;
            m_area = area;
            m_nCount = nCount;
            m_bIcrement = bIcrement;
            // The first step is due 6 s out (60,000,000 ticks of 100 ns) for an increment and 4 s
            // out for a decrement.
            m_timeNext = DateTime.Now.Ticks + ( bIcrement ? 60000000 : 40000000);
        }

        public EntityState State
        {
            get { return m_state; }
            set { m_state = value; } }

        public long TimeNextVal
        {
            get { return m_timeNext; }
            set { m_timeNext = value; }
        }


        public void Process(ReviewBuilderParent reviewBuilder)
        {
            if (State == EntityState.None )
            {
                reviewBuilder.AddAreaCount(m_user, m_area, m_nCount, m_bIcrement);
                State = EntityState.Fault;
                TimeNextVal = DateTime.Now.Ticks + 300000;
            }
        }
        long IReviewProcCmds.TimeNext()
        {
            return TimeNextVal;
        }

        public bool Done()
        {
            return State == EntityState.Fault;
        }
    }
}
