/*
 * Emits review events for an auxiliary output being turned off, restored or timed, stepping
 * through EntityState labels on each Process call. None picks the path from the control value,
 * Closed emits the first event, Held emits the closing event and Fault means finished. A restore
 * emits its event with the given time, waits that many seconds, then emits a TIMED event with time
 * 0.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Emulator;
using System;

namespace IntegritiControllerEmulator.review
{
    sealed class AuxStateChange : IReviewProcCmds
    {
        AUX_T aux;
        DOER_T doer;
        AUX_CONTROL_T control;
        ushort time;

        EntityState m_state;
        long m_timeNext = DateTime.Now.Ticks;

        public AuxStateChange(AUX_T aux, DOER_T entity, AUX_CONTROL_T control, ushort time)
        {
            this.aux = aux;
            doer = entity;
            this.control = control;
            this.time = time;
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

        public bool Done()
        {
            return State == EntityState.Fault;
        }

        public void Process(ReviewBuilderParent reviewBuilder)
        {
            switch (State)
            {
                case EntityState.None:
                    {
                        // OFF and RESTORE go through the Closed step. TIMED goes straight to Held,
                        // which emits one event with time 0 and finishes.
                        if (control == AUX_CONTROL_T.OFF || control == AUX_CONTROL_T.RESTORE )
                        {
                            State = EntityState.Closed;
                        }
                        else if( control == AUX_CONTROL_T.TIMED )
                        {
                            State = EntityState.Held;
                        }

                        TimeNextVal = DateTime.Now.Ticks + 300000;
                    }
                    break;
                case EntityState.Closed:
                    {
                        if (control == AUX_CONTROL_T.OFF)
                        {
                            // OFF emits one event with time 0 and finishes 30 ms (300,000 ticks)
                            // later.
                            reviewBuilder.AddAux(aux, doer, control, 0);
                            TimeNextVal = DateTime.Now.Ticks + 300000;
                            State = EntityState.Fault;
                        }
                        else
                        {
                            reviewBuilder.AddAux(aux, doer, control, time);
                            // The next step waits time seconds. The L suffix keeps the product in
                            // long, since 65,535 × 10,000,000 would overflow int. For example,
                            // time 5 gives 50,000,000 ticks, which is 5 s.
                            TimeNextVal = DateTime.Now.Ticks  +(10000000L * time );
                            State = EntityState.Held;
                            // Switching control to TIMED makes the Held step report the auxiliary
                            // as timed.
                            control = AUX_CONTROL_T.TIMED;
                        }
                    }
                    break;
                case EntityState.Held:
                    {
                        reviewBuilder.AddAux(aux, doer, control, 0);
                        State = EntityState.Fault;
                        TimeNextVal = DateTime.Now.Ticks ;
                    }
                    break;
                default:
                    throw new Exception("Command finished:");
                case EntityState.Fault:
                    break;
            }
        }
        public long TimeNext()
        {
            return TimeNextVal;
        }

    }
}
