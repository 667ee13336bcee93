/*
 * Emits review events for an input changing state and, unless the new state is already normal, a
 * later restore. The constructor derives the change kind and a local state number from the global
 * state. Process then emits the change. For a non-normal state it waits TimeToRestore, then emits
 * a restore and resets the controller's stored input record to OK. EntityState values serve as
 * step labels, with Fault meaning finished.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Emulator;
using System;

namespace IntegritiControllerEmulator.review
{
    public class InputChangeProc : IReviewProcCmds
    {
        ENTITY_T m_input;
        GLOBAL_STATES_T m_globalState;
        RV_INPUT_CHG_T m_change;
        ushort m_localState;

        DOER_T m_doer;

        EntityState m_state;
        long m_timeNext = DateTime.Now.Ticks;
        /// <summary>
        /// Delay before the restore step, in ticks: 8 × 100,000,000 = 800,000,000 ticks, which is
        /// 80 s.
        /// </summary>
        public long TimeToRestore { get; set; } = 8 * 100000000;

        public InputChangeProc( ENTITY_T input, DOER_T doer, GLOBAL_STATES_T s)
        {
            m_input = input;
            m_globalState = s;
            // OK and INPUT_STATE_OVERRIDDEN_OPEN count as restored; every other state counts as
            // changed.
            m_change = s == GLOBAL_STATES_T.OK || s == GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_OPEN ? RV_INPUT_CHG_T.RV_INPUT_RESTORED : RV_INPUT_CHG_T.RV_INPUT_CHANGED;
            m_doer = doer;
            // Maps INPUT_STATE_OVERRIDDEN_n to n and OVERRIDDEN_OPEN to 16. Any other state leaves
            // m_localState at its default of 0. For example, INPUT_STATE_OVERRIDDEN_3 gives 3.
            switch(s)
            {
                default:break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_0: m_localState = 0; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_1: m_localState = 1; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_2: m_localState = 2; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_3: m_localState = 3; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_4: m_localState = 4; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_5: m_localState = 5; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_6: m_localState = 6; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_7: m_localState = 7; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_8: m_localState = 8; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_9: m_localState = 9; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_10: m_localState = 10; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_11: m_localState = 11; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_12: m_localState = 12; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_13: m_localState = 13; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_14: m_localState = 14; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_15: m_localState = 15; break;
                case GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_OPEN:
                    m_localState = 16; break;
            }

        }
      
        public EntityState State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        public long TimeNextVal
        {
            get { return m_timeNext; }
            set { m_timeNext = value; }
        }
        public bool Done()
        {
            return State == EntityState.Fault;
        }

        public void Process(ReviewBuilderParent reviewBuilder)
        {
            // States other than None and Tamper pass through with no effect.
            switch (State)
            {
                case EntityState.None:
                    reviewBuilder.AddInputChanged(m_input, m_doer, m_globalState, m_localState, m_change);
                    // A restored state needs no follow-up, so it finishes; any other state moves
                    // to Tamper for the restore step.
                    if (m_globalState == GLOBAL_STATES_T.OK || m_globalState == GLOBAL_STATES_T.INPUT_STATE_OVERRIDDEN_OPEN)
                        State = EntityState.Fault;
                    else
                        State = EntityState.Tamper;
                    TimeNextVal = DateTime.Now.Ticks + TimeToRestore;
                    break;
                case EntityState.Tamper:
                    // The restore always reports local state 0 and global state OK, whatever the
                    // original change was.
                    m_localState = 0;
                    m_globalState = GLOBAL_STATES_T.OK;
                    reviewBuilder.AddInputChanged(m_input, m_doer, m_globalState, m_localState, RV_INPUT_CHG_T.RV_INPUT_RESTORED);
                    State = EntityState.Fault;
                    TimeNextVal = DateTime.Now.Ticks + 300000;
                    // The input record is looked up by module type, module number and input
                    // number, with the last two cast to byte. When a record is found, its current
                    // state is kept in LastInputState and then set to OK.
                    InputEntry ip = reviewBuilder.m_controller.GetEntityRecord(m_input.m_input.m_mod_type, (byte)m_input.m_input.m_mod_num, (byte)m_input.m_input.m_input_num);
                    if (ip != null)
                    {
                        ip.LastInputState = ip.InputState;
                        ip.InputState = GLOBAL_STATES_T.OK;
                    }
                    break;
            }
        }
        public  long TimeNext()
        {
            return TimeNextVal;
        }
    }


}
