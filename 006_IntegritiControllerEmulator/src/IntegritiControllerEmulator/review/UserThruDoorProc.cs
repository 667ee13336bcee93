/*
 * Emits the review events for a user badging through a door, one step per Process call, with
 * EntityState values as step labels. The sequence is card access in or out, timed door unlock, and
 * timed lock auxiliary on. Then comes either door open or door not open, followed by door lock and
 * lock auxiliary off, after which Fault marks the end. bEnter picks access in or out, and bOpened
 * picks the open or not-open branch.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Emulator;
using System;

namespace IntegritiControllerEmulator.review
{
    sealed class UserThruDoorProc : IReviewProcCmds
    {
        USERID_T user;
        ENTITY_T door, reader;
        EntityState m_state;
        bool m_bOpened;
        bool m_bEnter;
        long m_timeNext = DateTime.Now.Ticks;

        public UserThruDoorProc( USERID_T  u, ENTITY_T d , ENTITY_T r,bool bOpened , bool bEnter, int nMilsecAdd = 0)
        {
            user = u;
            door = d;
            reader = r;
            m_bOpened = bOpened;
            // nMilsecAdd delays the first step at 10,000 ticks per millisecond; for example, 500
            // gives 5,000,000 ticks, which is 0.5 s.
            m_timeNext = DateTime.Now.Ticks + ( nMilsecAdd * 10000);
            m_bEnter = bEnter;
        }

        public long TimeNextVal
        {
            get { return m_timeNext; }
            private set { m_timeNext = value; }
        }

        public EntityState State
        {
            get { return m_state; }
            private set { m_state = value; }
        }

        public void Process(ReviewBuilderParent reviewBuilder)
        {
            // On the opened path the steps after the first are spaced 30 ms, 1 ms, 9 s, 2 s and
            // 0.1 s apart, about 11.13 s in all.
            switch (State)
            {
                case EntityState.None:
                    {
                        if (m_bEnter)
                        {
                            reviewBuilder.AddUserCardAccessIn(user, door, reader,0);
                        }
                        else
                        {
                            reviewBuilder.AddUserCardAccessOut(user, door, reader ,0);
                        }

                        State = EntityState.Opened;
                        // The unlock step follows 30 ms (300,000 ticks) later.
                        TimeNextVal = DateTime.Now.Ticks + 300000;

                    }
                    break;
                case EntityState.Opened:
                    {
                        // The unlock, and later the door lock, are attributed to the reader entity
                        // rather than the user.
                        reviewBuilder.AddTimedDoorUnlock((byte)door.m_door.m_num, reader, 10);
                        State = EntityState.Closed;
                        TimeNextVal = DateTime.Now.Ticks + 10000;
                    }
                    break;
                case EntityState.Closed:
                    {
                        reviewBuilder.AddLockAuxTimedOnDoor(door, 10);
                        // The door open or door not open step waits 9 s (90,000,000 ticks).
                        TimeNextVal = DateTime.Now.Ticks + 90000000;
                        if (m_bOpened)
                        {
                            State = EntityState.Locked;
                        }
                        else
                        {
                            State = EntityState.Unlocked;
                        }
                    }
                    break;
                case EntityState.Locked:
                    {
                        reviewBuilder.AddDoorOpen((byte)door.m_door.m_num);
                        State = EntityState.Forced;
                        // Door open leads to the door lock 2 s later; door not open leads there
                        // after 1.1 s (11,000,000 ticks).
                        TimeNextVal = DateTime.Now.Ticks + 20000000;
                    }
                    break;
                case EntityState.Unlocked:
                    reviewBuilder.AddDoorNotOpen((byte)door.m_door.m_num);
                    State = EntityState.Forced;
                    TimeNextVal = DateTime.Now.Ticks + 11000000;
                    break;
                case EntityState.Forced:
                    {
                        reviewBuilder.AddDoorLock((byte)door.m_door.m_num, reader);
                        State = EntityState.Held;
                        // Lock auxiliary off follows 0.1 s after the lock and then finishes the
                        // command.
                        TimeNextVal = System.DateTime.Now.Ticks + 1000000;
                    }
                    break;
                case EntityState.Held:
                    reviewBuilder.AddLockAuxOffDoor(door);
                    State = EntityState.Fault;
                    TimeNextVal = System.DateTime.Now.Ticks;
                    break;

                default:
                    // Any label without a case throws.
                    throw new Exception("Command finished:");
                case EntityState.Fault:
                    break;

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
