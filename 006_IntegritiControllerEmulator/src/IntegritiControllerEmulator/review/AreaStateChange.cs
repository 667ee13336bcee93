/*
 * Plays out an area arm or disarm as a short sequence of review events, one step per Process call.
 * AccessLevel values serve only as step labels: None picks the path, Read emits an arm or an arm
 * abort, Write emits a disarm, and Admin means finished. Each step sets the next due time to the
 * current tick count plus a delay, and TimeNext returns that value.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Emulator;
using System;

namespace IntegritiControllerEmulator.review
{
    sealed class AreaStateChange : IReviewProcCmds
    {
        private DOER_T causeEntity;
        private ENTITY_T area;
        AccessLevel m_state;
        bool m_bArmed;
        bool m_bSealed;
        AREA_ACTION_TYPE_T actionType;
        /// <summary>
        /// This starts at construction time, so the first step is due at once.
        /// </summary>
        long m_timeNext = DateTime.Now.Ticks;

        public AreaStateChange(DOER_T causeEntity, ENTITY_T area, bool armed, AREA_ACTION_TYPE_T at, bool bSealed = true)
        {
            this.causeEntity = causeEntity;
            this.area = area;
            m_bArmed = armed;
            actionType = at;
            m_bSealed = bSealed;
        }
       

        public long TimeNextVal
        {
            get { return m_timeNext; }
            private set { m_timeNext = value; }
        }

        public AccessLevel State
        {
            get { return m_state; }
            private set { m_state = value; }
        }

        public bool Done()
        {
            // Admin is the finished label, set after the arm or disarm event.
            return State == AccessLevel.Admin;
        }

        public void Process(ReviewBuilderParent reviewBuilder)
        {
            switch (State)
            {
                case AccessLevel.None:
                    // Armed requests go to the arm step (Read) and all others go to the disarm
                    // step (Write); either step is due 1 ms (10,000 ticks) later.
                    if (m_bArmed)
                    {
                        State = AccessLevel.Read;
                    }
                    else
                    {
                        State = AccessLevel.Write;
                    }
                    TimeNextVal = DateTime.Now.Ticks + 10000;
                    break;
                case AccessLevel.Read:
                    // An unsealed area yields an arm abort instead of an arm. With a sealed area,
                    // action types other than NORMAL and HOME_24H emit nothing but still finish.
                    if( !m_bSealed)
                    {
                        reviewBuilder.AddAreaArmAbort(area.m_area.m_num, causeEntity);
                    }
                    else
                    if (actionType == AREA_ACTION_TYPE_T.NORMAL)
                    {
                        reviewBuilder.AddAreaArm(area.m_area.m_num, causeEntity);
                    }
                    else if (actionType == AREA_ACTION_TYPE_T.HOME_24H)
                    {
                        reviewBuilder.AddAreaArm24Hr(area.m_area.m_num, causeEntity);
                    }


                    // Sets the next due time 9 s (90,000,000 ticks) out and marks the command
                    // finished.
                    TimeNextVal = DateTime.Now.Ticks + 90000000;
                    State = AccessLevel.Admin;
                    break;
                case AccessLevel.Write:
                    if (actionType == AREA_ACTION_TYPE_T.NORMAL)
                    {
                        reviewBuilder.AddAreaDisarm(area.m_area.m_num, causeEntity);
                    }
                    else if (actionType == AREA_ACTION_TYPE_T.HOME_24H)
                    {
                        reviewBuilder.AddAreaDisarm24Hr(area.m_area.m_num, causeEntity);
                    }
                    State = AccessLevel.Admin;
                    TimeNextVal = DateTime.Now.Ticks + 20000000;
                    break;
                default:
                    // Any state outside the four handled labels throws.
                    throw new Exception("Command finished:");
                case AccessLevel.Admin:
                    break;
            }
        }
        public long TimeNext()
        {
            return TimeNextVal;
        }

    }
}
