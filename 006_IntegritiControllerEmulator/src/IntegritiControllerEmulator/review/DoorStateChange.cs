/*
 * Emits the review events for a door being unlocked, optionally opened, and locked again, one step
 * per Process call, with EntityState values used as step labels. An unlock request starts at None
 * and emits the unlock. Without open, it then switches the lock auxiliary on and finishes. With
 * open, it runs the timed lock auxiliary, door open, door lock and lock auxiliary off steps in
 * turn. Fault marks the end, which Done checks.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Emulator;
using System;

namespace IntegritiControllerEmulator.review
{
    sealed class DoorStateChange : IReviewProcCmds
    {
        DOER_T user;
        ENTITY_T door;
        EntityState m_state;
        bool m_bOpened;
        long m_timeNext = DateTime.Now.Ticks;

        public DoorStateChange(DOER_T user, ENTITY_T door, bool bUnlock, bool open = false )
        {
            this.user = user;
            this.door = door;
            m_bOpened = open;

            // A lock request (bUnlock false) skips the unlock steps and starts at Forced, so it
            // emits only the door lock and lock auxiliary off events.
            if (!bUnlock)
                m_state = EntityState.Forced;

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

            switch (State)
            {
                case EntityState.None:
                    {
                        if( m_bOpened)
                        {
                            // The door number is cast to byte, so only its low 8 bits are passed.
                            // The opened path uses a timed unlock with 10 as its time argument.
                            reviewBuilder.AddTimedDoorUnlock( (byte)door.m_door.m_num, user, 10);
                        }
                        else
                        {
                            reviewBuilder.AddDoorUnlock((byte)door.m_door.m_num, user);
                        }
                        State = EntityState.Closed;
                        TimeNextVal = DateTime.Now.Ticks + 10000;
                    }
                    break;
                case EntityState.Closed:
                    {
                        // Both branches wait 9 s (90,000,000 ticks) before the next step; the
                        // not-opened branch finishes here.
                        TimeNextVal = DateTime.Now.Ticks + 90000000;
                        if (m_bOpened)
                        {
                            reviewBuilder.AddLockAuxTimedOnDoor(door, 10);
                            State = EntityState.Locked;
                        }
                        else
                        {
                            reviewBuilder.AddLockAuxOnDoor(door);
                            State = EntityState.Fault;
                        }

                    }
                    break;
                
                case EntityState.Locked:
                    {
                        reviewBuilder.AddDoorOpen((byte)door.m_door.m_num);
                        State = EntityState.Forced;
                        // Door open is followed 2 s later by the door lock.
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
                        reviewBuilder.AddDoorLock((byte)door.m_door.m_num, user);
                        State = EntityState.Held;
                        // The lock auxiliary off step follows 0.1 s (1,000,000 ticks) after the
                        // lock.
                        TimeNextVal =  DateTime.Now.Ticks + 1000000;
                    }
                    break;
                case EntityState.Held:
                    reviewBuilder.AddLockAuxOffDoor(door);
                    State = EntityState.Fault;
                    TimeNextVal = DateTime.Now.Ticks;
                    break;
                default:
                    // Any label without a case throws.
                    throw new Exception("Command finished:");
                case EntityState.Fault:
                        break;

            }
        }
        public bool Done()
        {
            return State == EntityState.Fault;
        }
        public long TimeNext()
        {
            return TimeNextVal;
        }
    }
}
