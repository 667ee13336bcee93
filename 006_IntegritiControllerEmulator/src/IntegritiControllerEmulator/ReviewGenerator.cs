/*
 * Turns simulated door passages, simulated input state changes and action commands passed to
 * CreateActionReview into review commands on one shared queue. A command thread takes commands
 * from that queue, processes each one whose time has come into the review builder, and requeues
 * any command that is not done. A second thread polls the builder about once per millisecond. It
 * sends ready review packets through the packet processor, numbered from sequence slot 4. It also
 * tries to send a status packet when the door stamp is over five seconds old or after more than
 * 150 reviews. CreateMoreInputEvents and CreateMoreDoorAccess tell callers when the per-hour rates
 * allow another simulated event. StartGenerating with bStart true creates both threads, and
 * StopGenerating ends both loops.
 */
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Collections.Concurrent;
using System.Threading;
using IntegritiControllerEmulator.review;

namespace IntegritiControllerEmulator
{
    public class ReviewGenerator
    {
        /// <summary>
        /// Taken by the review thread around each poll and by StopGenerating when it clears the
        /// processor and thread references, so a poll does not see the processor vanish halfway
        /// through.
        /// </summary>
        readonly private Object m_lock = new object();

        private ControllerBase m_controller;

        /// <summary>
        /// Set by StartGenerating and CreateActionReview and cleared by StopGenerating; the review
        /// thread sends nothing while it is null.
        /// </summary>
        private PacketProcessor m_packetProcessor;

        /// <summary>
        /// Either a ReviewBuilder or a ReviewWithTextBuilder, chosen in the constructor; the review
        /// thread casts it back to pick the matching send method.
        /// </summary>
        private ReviewBuilderParent m_reviewBuilder;

        /// <summary>
        /// Shared run flag: both worker loops test it on each pass, and the rate checks and
        /// simulations do nothing while it is false.
        /// </summary>
        private bool m_bRunning = false;

        private Thread m_ReviewThread;

        private Thread m_CmdThread;

        /// <summary>
        /// Tick stamp of the last allowed door access. Besides pacing doors, it drives the review
        /// thread, which tries to send a status packet whenever this stamp is more than five
        /// seconds behind the clock.
        /// </summary>
        private long m_lastDoorSend = DateTime.Now.Ticks;

        private long m_lastInputSend = DateTime.Now.Ticks;

        /// <summary>
        /// Pending review commands from actions, simulations and area resets; only the command
        /// thread takes them out, and it puts unfinished ones back at the tail.
        /// </summary>
        private ConcurrentQueue<IReviewProcCmds> m_cmds = new ConcurrentQueue<IReviewProcCmds>();

        /// <summary>
        /// Wakes the command thread early when something is queued or when stopping; otherwise that
        /// thread waits 25 or 100 ms.
        /// </summary>
        private ManualResetEvent mCmdEvent = new ManualResetEvent(false);

        /// <summary>
        /// Ticks between two door accesses, derived from NumberOfDoorAccessPerHour, or one day when
        /// that rate is zero or less.
        /// </summary>
        private readonly long m_doorSentWait;

        /// <summary>
        /// Ticks between two input events, derived from NumberOfInputEventsPerHour, with the same
        /// one-day fallback.
        /// </summary>
        private readonly long m_inputSentWait;

        /// <summary>
        /// One hour in ticks: 10,000 ticks per millisecond times 3,600,000 ms gives 36,000,000,000.
        /// </summary>
        private readonly long m_tickInHour = 1000 * 60 * 60 * 10000L;

        /// <summary>
        /// Makes the null check and the start of each worker thread one step, so concurrent
        /// StartGenerating calls cannot both create the same thread.
        /// </summary>
        readonly private Object m_reviewStartLock = new object();

        public ReviewGenerator(ReviewController em, bool bWithText = false)
        {
            Controller = em.Host;
            // ReviewSendSize is set to 4 for the text builder and to 14 for the plain builder.
            if (bWithText)
            {
                m_reviewBuilder = new ReviewWithTextBuilder(Controller, em.StateWorker) { ReviewSendSize = 4 };
            }
            else
            {
                m_reviewBuilder = new ReviewBuilder(Controller, em.StateWorker) { ReviewSendSize = 14 };
            }

            // Example: 120 accesses per hour gives 36,000,000,000 / 120 = 300,000,000 ticks, one
            // access every 30 seconds. A rate of zero would divide by zero, so the wait falls back
            // to a day instead.
            if (Controller.NumberOfDoorAccessPerHour > 0)
            {
                m_doorSentWait = m_tickInHour / Controller.NumberOfDoorAccessPerHour;
            }
            else
            {
                m_doorSentWait = m_tickInHour * 24;
            }

            // Same rule for inputs: 3,600 events per hour gives 10,000,000 ticks, one event per
            // second.
            if (Controller.NumberOfInputEventsPerHour > 0)
            {
                m_inputSentWait = m_tickInHour / Controller.NumberOfInputEventsPerHour;
            }
            else 
            {
                m_inputSentWait = m_tickInHour * 24;
            }

            // Restarts the door stamp at construction, so the first door access comes one full
            // interval later.
            m_lastDoorSend = DateTime.Now.Ticks;

            // Starts signalled, so the command thread's first wait returns at once.
            mCmdEvent.Set();
        }

        public ControllerBase Controller
        {
            get { return m_controller; }
            set { m_controller = value; }
        }

        /// <summary>
        /// The processor is stored even when bStart is false; in that case only the processor
        /// changes and no thread is started.
        /// </summary>
        public void StartGenerating(PacketProcessor packetProcessor, bool bStart)
        {
            m_packetProcessor = packetProcessor;
            if (bStart)
            {

                // Area-count resets are queued before the flag is set and before the command
                // thread starts, so they come ahead of anything the simulations queue after the
                // start.
                ResetAreaCounts();

                m_bRunning = true;
                // A thread is created only while its reference is null, and StopGenerating resets
                // both references, so a start after a stop creates fresh threads.
                lock (m_reviewStartLock)
                {
                    if (m_ReviewThread == null)
                    {
                        m_ReviewThread = new Thread(SendReviewThreadProc) { Name = "Emulator ReviewGenerator ReviewThread" };
                        m_ReviewThread.Start();
                    }

                    if (m_CmdThread == null)
                    {
                        m_CmdThread = new Thread(RunReviewCmds) { Name = "Emulator ReviewGenerator CmdThread" };
                        m_CmdThread.Start();
                    }
                }
            }
        }

        public void StopGenerating()
        {
            // Clearing the flag ends both loops at their next check; Set wakes the command thread
            // from its wait so it sees the flag without waiting up to 100 ms.
            m_bRunning = false;

            mCmdEvent.Set();

            // Uses the same lock as the review poll: once this block ends, the review thread finds
            // the processor null and sends nothing more.
            lock (m_lock)
            {
                m_packetProcessor = null;
                m_ReviewThread = null;
                m_CmdThread = null;
            }
            m_reviewBuilder.ClearEvents();
        }

        /// <summary>
        /// Review sender loop, running until stopped and doing all its work under m_lock.
        /// nStatusCounter carries the sequence reported by the last contiguous status packet into
        /// the next one, and prevSentCounter counts reviews sent since the last status attempt.
        /// </summary>
        private void SendReviewThreadProc()
        {
            uint nStatusCounter = 0;
            uint prevSentCounter = 0;

            while (m_bRunning)
            {

                int nTimeToSleep = 1;

                lock (m_lock)
                {
                    if (m_packetProcessor != null)
                    {
                        // At most one review packet is sent per pass of the loop.
                        if (m_reviewBuilder.ReadyToSendReview())
                        {
                            ReviewBuilder reviewBuilder = m_reviewBuilder as ReviewBuilder;
                            if (reviewBuilder != null)
                            {
                                // Slot 4 of channel_sequences_put numbers the packets sent here:
                                // each packet takes the current value and advances it by one, so
                                // packets sent as 7 and 8 leave it at 9.
                                var cmd = reviewBuilder.GetSubpkt(m_packetProcessor.channel_sequences_put[4]++);

                                m_packetProcessor.SendReview(cmd);
                            }
                            else
                            {
                                // Tried only after the ReviewBuilder cast fails; a builder
                                // matching neither type sends nothing, yet the pass is still
                                // counted as sent below.
                                ReviewWithTextBuilder reviewWithTextBuilder = m_reviewBuilder as ReviewWithTextBuilder;

                                if (reviewWithTextBuilder != null)
                                {
                                    var cmd2 = reviewWithTextBuilder.GetSubpkt(m_packetProcessor.channel_sequences_put[4]++);

                                    m_packetProcessor.SendReview2(cmd2);
                                }
                            }
                            prevSentCounter++;
                        }

                        // 50,000,000 ticks is five seconds. A status attempt happens when the door
                        // stamp is older than that, or when more than 150 reviews have gone out
                        // since the last attempt; the 151st review forces one.
                        if ((m_lastDoorSend + 50000000 < DateTime.Now.Ticks) || (prevSentCounter > 150) )
                        {
                            // Built with the current sequence without advancing it; the sequence
                            // moves on only when the packet is actually sent.
                            WELLEVIO_REVIEW_STAT_CMD_T cmd = m_reviewBuilder.GetStatusPkt(m_packetProcessor.channel_sequences_put[4], nStatusCounter);

                            // Only contiguous-type status packets are sent. Other types are
                            // dropped, but prevSentCounter is still reset below, so the next
                            // attempt waits for another trigger.
                            if (cmd.m_type == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_RV_STAT_T.RIRP_RV_REV_CONTIGUOUS )
                            {
                                // Kept so the next status packet is built from the sequence this
                                // one reported.
                                nStatusCounter = cmd.m_data.m_rev_contiguous.m_sequence;
                                m_packetProcessor.channel_sequences_put[4]++;
                                m_packetProcessor.SendReviewStatus(cmd);
                            }

                            prevSentCounter = 0;

                        }
                    }

                }

                // The sleep happens outside the lock, so StopGenerating can take m_lock between
                // polls.
                Thread.Sleep(nTimeToSleep);
            }
        }

        /// <summary>
        /// Turns one action command into queued review commands, with controller entity 1 as doer
        /// and the emulator as context. ActionOption chooses whether PrimaryAction or
        /// SecondaryAction sets the direction. Action types other than area, door, aux and input
        /// isolation queue nothing.
        /// </summary>
        public void CreateActionReview(PacketProcessor packetProcessor, ActionCommand action)
        {
            DOER_T doer;
            doer = new DOER_T();
            doer.m_context = DOER_CONTEXT_T.CONTEXT_FROM_EMULATOR;
            doer.m_entity = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_CONTROLLER, 1);

            // Replaces the stored processor with the caller's; it is the same field the review
            // thread sends through.
            m_packetProcessor = packetProcessor;

            switch (action.ActionType)
            {
                case ACTION_TYPE_T.ACTION_AREA:
                    {
                        // Set when any input in the area is neither inactive nor isolated; the
                        // TAKE_ACTION change then gets false as its last argument, so one active
                        // input in the area gives false.
                        bool bFlip = false;
                        var ar = m_controller.GetRecordByIndex((byte)action.Action.m_adata.m_area_action.m_object.m_area.m_num);
                        if (ar != null)
                        {
                            foreach (var inp in m_controller.GetEntityItemList(ar))
                            {
                                if (inp.InputState != GLOBAL_STATES_T.GSTATE_INACTIVE &&
                                    inp.InputState != GLOBAL_STATES_T.GSTATE_ISOLATION )
                                {
                                    bFlip = true;
                                }
                            }
                        }


                        // When no area entity with this number exists, a bare area entity holding
                        // only the number and type is built so the review can still name it. The
                        // door, aux and input cases and the helper methods below use the same
                        // fallback.
                        var aloc = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_AREA, (byte)action.Action.m_adata.m_area_action.m_object.m_area.m_num);
                        if (aloc.TYPE != ENTITY_ENUM_T.ENT_AREA)
                        {
                            var aie = new AREA_T();
                            aie.m_num = action.Action.m_adata.m_area_action.m_object.m_area.m_num;
                            aie.m_etf.Type = ENTITY_ENUM_T.ENT_AREA;
                            aloc = new ENTITY_T();
                            aloc.Set(aie);
                        }
                        if (action.ActionOption == true)
                        {
                            // TAKE_ACTION queues the change with true and the flip result; any
                            // other value queues false with true as the last argument. The
                            // secondary branch below uses the same mapping.
                            if (action.PrimaryAction == ACTION_T.ActionToTake.TAKE_ACTION)
                            {
                                var asc = new AreaStateChange(doer, aloc, true, action.Action.m_adata.m_area_action.m_atype, bFlip == false);
                                m_cmds.Enqueue(asc);
                                mCmdEvent.Set();
                            }
                            else
                            {
                                var asc = new AreaStateChange(doer, aloc, false, action.Action.m_adata.m_area_action.m_atype, true);
                                m_cmds.Enqueue(asc);
                                mCmdEvent.Set();
                            }
                        }
                        else
                        {
                            if (action.SecondaryAction == ACTION_T.ActionToTake.TAKE_ACTION)
                            {
                                var asc = new AreaStateChange(doer, aloc, true, action.Action.m_adata.m_area_action.m_atype, bFlip == false);
                                m_cmds.Enqueue(asc);
                                mCmdEvent.Set();
                            }
                            else
                            {
                                var asc = new AreaStateChange(doer, aloc, false, action.Action.m_adata.m_area_action.m_atype, true);
                                m_cmds.Enqueue(asc);
                                mCmdEvent.Set();
                            }
                        }
                    }
                    break;

                case ACTION_TYPE_T.ACTION_DOOR:
                    {
                        var aloc = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_DOOR, (byte)action.Action.m_adata.m_door_action.m_object.m_door.m_num);
                        if (aloc.TYPE != ENTITY_ENUM_T.ENT_DOOR)
                        {
                            var aie = new DOOR_T();
                            aie.m_num = action.Action.m_adata.m_door_action.m_object.m_door.m_num;
                            aie.m_etf.Type = ENTITY_ENUM_T.ENT_DOOR;
                            aloc = new ENTITY_T();
                            aloc.Set(aie);
                        }

                        // Door time value; on the non-TAKE_ACTION path, a nonzero value makes the
                        // last argument true.
                        var tmo = action.Action.m_adata.m_door_action.m_time.m_value;
                        if (action.ActionOption == true)
                        {
                            // TAKE_ACTION queues a change with both flags false; otherwise the
                            // first flag is true and the second reports whether the time is
                            // nonzero.
                            if (action.PrimaryAction == ACTION_T.ActionToTake.TAKE_ACTION)
                            {
                                var dsc = new DoorStateChange(doer, aloc, false, false);
                                m_cmds.Enqueue(dsc);
                                mCmdEvent.Set();
                            }
                            else
                            {
                                var dsc = new DoorStateChange(doer, aloc, true, tmo != 0);
                                m_cmds.Enqueue(dsc);
                                mCmdEvent.Set();

                            }
                        }
                        else
                        {
                            if (action.SecondaryAction == ACTION_T.ActionToTake.TAKE_ACTION)
                            {
                                var dsc = new DoorStateChange(doer, aloc, false, false);
                                m_cmds.Enqueue(dsc);
                                mCmdEvent.Set();
                            }
                            else
                            {
                                var dsc = new DoorStateChange(doer, aloc, true, tmo != 0);
                                m_cmds.Enqueue(dsc);
                                mCmdEvent.Set();
                            }
                        }
                    }
                    break;


                case ACTION_TYPE_T.ACTION_AUX:
                    {
                        var aloc = m_controller.FindAuxEntity(
                            action.Action.m_adata.m_aux_action.m_object.m_aux.m_mod_type,
                            (byte)action.Action.m_adata.m_aux_action.m_object.m_aux.m_mod_num,
                            (byte)action.Action.m_adata.m_aux_action.m_object.m_aux.m_aux_num);
                        if (aloc.TYPE != ENTITY_ENUM_T.ENT_AUX)
                        {
                            var aie = new AUX_T();
                            aie.m_aux_num = action.Action.m_adata.m_aux_action.m_object.m_aux.m_aux_num;
                            aie.m_mod_type = action.Action.m_adata.m_aux_action.m_object.m_aux.m_mod_type;
                            aie.m_mod_num = action.Action.m_adata.m_aux_action.m_object.m_aux.m_mod_num;
                            aie.m_etf.Type = ENTITY_ENUM_T.ENT_AUX;
                            aloc = new ENTITY_T();
                            aloc.Set(aie);
                        }

                        if (action.ActionOption == true)
                        {
                            if (action.PrimaryAction == ACTION_T.ActionToTake.TAKE_ACTION)
                            {
                                // A nonzero on-time makes the aux timed for that time, and zero
                                // keeps AUX_NORMAL; an on-time of 30 gives AUX_TIMED with 30.
                                var tmo = action.Action.m_adata.m_aux_action.m_on_time;
                                var aus = AUX_CONTROL_T.AUX_NORMAL;
                                if (tmo.m_value != 0)
                                {
                                    aus = AUX_CONTROL_T.AUX_TIMED;
                                }
                                var doc = new AuxStateChange((AUX_T)aloc.m_aux, doer, aus, tmo.m_value);
                                m_cmds.Enqueue(doc);
                                mCmdEvent.Set();
                            }
                            else
                            {
                                // Clearing passes the off-time value as it is, without checking it
                                // for zero.
                                var tmo = action.Action.m_adata.m_aux_action.m_off_time;
                                var aus = AUX_CONTROL_T.AUX_CLEAR;
                                var doc = new AuxStateChange((AUX_T)aloc.m_aux, doer, aus, tmo.m_value);
                                m_cmds.Enqueue(doc);
                                mCmdEvent.Set();
                            }
                        }
                        else
                        {
                            if (action.SecondaryAction == ACTION_T.ActionToTake.TAKE_ACTION)
                            {
                                var tmo = action.Action.m_adata.m_aux_action.m_on_time;
                                var aus = AUX_CONTROL_T.AUX_NORMAL; 
                                if (tmo.m_value != 0)
                                {
                                    aus = AUX_CONTROL_T.AUX_TIMED;
                                }
                                var doc = new AuxStateChange((AUX_T)aloc.m_aux, doer, aus, tmo.m_value);
                                m_cmds.Enqueue(doc);
                                mCmdEvent.Set();
                            }
                            else
                            {
                                var tmo = action.Action.m_adata.m_aux_action.m_off_time;
                                var aus = AUX_CONTROL_T.AUX_CLEAR;
                                var doc = new AuxStateChange((AUX_T)aloc.m_aux, doer, aus, tmo.m_value);
                                m_cmds.Enqueue(doc);
                                mCmdEvent.Set();
                            }
                        }
                    }
                    break;

                case ACTION_TYPE_T.ACTION_INPUT_ISOLATION:
                    {
                        var aloc = m_controller.FindEntityByModule(
                            action.Action.m_adata.m_isolate_action.m_input.m_mod_type,
                            (byte)action.Action.m_adata.m_isolate_action.m_input.m_mod_num,
                            (byte)action.Action.m_adata.m_isolate_action.m_input.m_input_num);

                        // Local input record, looked up separately from the entity so its
                        // InputState can be changed below; the input simulation skips inputs by
                        // this state.
                        var inp = m_controller.GetEntityRecord(
                            action.Action.m_adata.m_isolate_action.m_input.m_mod_type,
                            (byte)action.Action.m_adata.m_isolate_action.m_input.m_mod_num,
                            (byte)action.Action.m_adata.m_isolate_action.m_input.m_input_num);

                        if (aloc.TYPE != ENTITY_ENUM_T.ENT_INPUT)
                        {
                            var aie = new INPUT_T();
                            aie.m_input_num = action.Action.m_adata.m_isolate_action.m_input.m_input_num;
                            aie.m_mod_type = action.Action.m_adata.m_isolate_action.m_input.m_mod_type;
                            aie.m_mod_num = action.Action.m_adata.m_isolate_action.m_input.m_mod_num;
                            aie.m_etf.Type = ENTITY_ENUM_T.ENT_INPUT;
                            aloc = new ENTITY_T();
                            aloc.Set(aie);
                        }

                        if (action.ActionOption == true)
                        {
                            // Here TAKE_ACTION isolates the input and any other value restores
                            // normal; in the secondary branch it is the reverse, and TAKE_ACTION
                            // restores normal.
                            if (action.PrimaryAction == ACTION_T.ActionToTake.TAKE_ACTION)
                            {
                                var inc = new InputChangeProc(aloc, doer, GLOBAL_STATES_T.GSTATE_ISOLATION); 
                                m_cmds.Enqueue(inc);
                                mCmdEvent.Set();
                                if (inp != null)
                                {
                                    // Set directly, alongside the queued command, so
                                    // StartInputSimulating and the area flip check see the new
                                    // state at once.
                                    inp.InputState = GLOBAL_STATES_T.GSTATE_ISOLATION;
                                }
                            }
                            else
                            {
                                var inc = new InputChangeProc(aloc, doer, GLOBAL_STATES_T.GSTATE_NORMAL);
                                m_cmds.Enqueue(inc);
                                mCmdEvent.Set();

                                if (inp != null)
                                {
                                    inp.InputState = GLOBAL_STATES_T.GSTATE_NORMAL;
                                }
                            }
                        }
                        else
                        {
                            if (action.SecondaryAction == ACTION_T.ActionToTake.TAKE_ACTION)
                            {
                                var inc = new InputChangeProc(aloc, doer, GLOBAL_STATES_T.GSTATE_NORMAL);
                                m_cmds.Enqueue(inc);
                                mCmdEvent.Set();
                                if (inp != null)
                                {
                                    inp.InputState = GLOBAL_STATES_T.GSTATE_NORMAL;
                                }
                            }
                            else
                            {
                                var inc = new InputChangeProc(aloc, doer, GLOBAL_STATES_T.GSTATE_ISOLATION);
                                m_cmds.Enqueue(inc);
                                mCmdEvent.Set();
                                if (inp != null)
                                {
                                    inp.InputState = GLOBAL_STATES_T.GSTATE_ISOLATION;
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rate check for simulated input events; while not running it returns false and leaves the
        /// stamp unchanged.
        /// </summary>
        public bool CreateMoreInputEvents()
        {
            var nTmpstmp = DateTime.Now.Ticks - m_lastInputSend;

            if (m_bRunning)
            {
                // Example: with a 10,000,000-tick wait and a stamp 25,000,000 ticks old, this call
                // and the next return true, each moving the stamp forward 10,000,000, and the
                // third returns false. A gap exactly equal to the wait also gives false.
                if (nTmpstmp > m_inputSentWait || nTmpstmp < 0)
                {
                    // Moves forward by one interval instead of to now. After a pause, each later
                    // call returns true until the backlog is caught up, one event per call.
                    // After the clock went backwards the stamp restarts from now.
                    m_lastInputSend = nTmpstmp < 0 ? DateTime.Now.Ticks : m_lastInputSend + m_inputSentWait;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same pacing as CreateMoreInputEvents, applied to doors with m_doorSentWait; the stamp it
        /// moves also drives the review thread's five-second status trigger.
        /// </summary>
        public bool CreateMoreDoorAccess()
        {
            var nTmpstmp = DateTime.Now.Ticks - m_lastDoorSend;

            if (m_bRunning)
            {
                if (nTmpstmp > m_doorSentWait || nTmpstmp < 0)
                {
                    m_lastDoorSend = nTmpstmp < 0 ? DateTime.Now.Ticks : m_lastDoorSend + m_doorSentWait;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This will create some Input events.
        /// </summary>
        public void StartInputSimulating()
        {
            // Counts the inputs and empty areas skipped in the search. More than twice RecordCount skips ends the
            // search with an exception, so a controller where every input is isolated cannot loop
            // forever.
            int nCounter = 0;

            if (m_bRunning)
            {

                bool bFound = false;
                InputEntry inp = null;

                // Searches area by area for an input that is not isolated. The loop relies on
                // repeated calls to GetRecordEntries and GetEntityItems yielding further areas and
                // inputs, and a null area ends the search with an exception.
                while (!bFound)
                {
                    var ar = m_controller.GetRecordEntries();
                    if (ar == null)
                    {
                        throw new Exception("no next area");
                    }
                    ar.LastUsed = DateTime.Now.Ticks;
                    inp = m_controller.GetEntityItems(ar);
                    // An area with no inputs counts toward the same skip limit as an isolated
                    // input; with RecordCount 3 the limit is 6, so the seventh skip throws.
                    if (inp == null && ++nCounter > (2*m_controller.RecordCount))
                    {
                        throw new Exception("no next input");
                    }
                    while (inp != null)
                    {
                        // The first input that is not isolated ends the search, whatever its other
                        // state is.
                        if (inp.InputState != GLOBAL_STATES_T.GSTATE_ISOLATION)
                        {
                            bFound = true;
                            ar.LastUsed = DateTime.Now.Ticks;
                            break;
                        }
                        inp.LastUsed = DateTime.Now.Ticks;
                        inp = m_controller.GetEntityItems(ar);
                        if (ar == null)
                        {
                            throw new Exception("no next area");
                        }
                        ar.LastUsed = DateTime.Now.Ticks;
                        nCounter++;
                        if (nCounter > (2*m_controller.RecordCount))
                        {
                            throw new Exception("no next input");
                        }
                    }
                }
                if (inp != null )
                {
                    inp.LastUsed = DateTime.Now.Ticks;
                    // Steps the chosen input through a cycle keyed on LastInputState: normal to
                    // active, active to tampering, tampering to short, and short back to active.
                    // Each step queues a change with the new state and sets InputState to match.
                    if (inp.LastInputState == GLOBAL_STATES_T.GSTATE_NORMAL)
                    {
                        ChangeInputState(inp.Entity, GLOBAL_STATES_T.GSTATE_ACTIVE);
                        inp.InputState = GLOBAL_STATES_T.GSTATE_ACTIVE;
                    }
                    else if (inp.LastInputState == GLOBAL_STATES_T.GSTATE_ACTIVE)
                    {
                        ChangeInputState(inp.Entity, GLOBAL_STATES_T.GSTATE_TAMPERING);
                        inp.InputState = GLOBAL_STATES_T.GSTATE_TAMPERING;
                    }
                    else if (inp.LastInputState == GLOBAL_STATES_T.GSTATE_TAMPERING)
                    {
                        ChangeInputState(inp.Entity, GLOBAL_STATES_T.GSTATE_SHORT);
                        inp.InputState = GLOBAL_STATES_T.GSTATE_SHORT;
                    }
                    else if (inp.LastInputState == GLOBAL_STATES_T.GSTATE_SHORT)
                    {
                        ChangeInputState(inp.Entity, GLOBAL_STATES_T.GSTATE_ACTIVE);
                        inp.InputState = GLOBAL_STATES_T.GSTATE_ACTIVE;
                    }
                    else
                    {
                        // Any other last state, such as inactive or isolation, queues nothing and
                        // resets both fields to inactive.
                        inp.InputState = GLOBAL_STATES_T.GSTATE_INACTIVE;
                        inp.LastInputState = GLOBAL_STATES_T.GSTATE_INACTIVE;
                    }
                }
            }
        }

        /// <summary>
        /// Counts door simulations, so every sixth call can ask SelectUser for a different kind of
        /// user.
        /// </summary>
        uint nProcessed = 0;

        /// <summary>
        /// This will create some Door events.
        /// </summary>
        public void StartDoorSimulating()
        {
            // Simulates one user passing one door: it picks a user and a door, queues the door
            // review, moves the user between areas, and queues the matching area count changes.
            if (m_bRunning)
            {
                nProcessed++;
                // Calls 1 to 5 pass true and call 6 passes false, then calls 7 to 11 pass true and
                // call 12 passes false, and so on.
                var user = m_controller.SelectUser(nProcessed % 6 != 0);
                if (user == null)
                {
                    Log.Write(LogLevel.DEBUG, "No user found for controller: {0}", m_controller.SerialNumber);
                    return;
                }
                user.LastUsed = DateTime.Now.Ticks;

                bool bEnter;
                // SelectDoor also reports through bEnter whether this passage is an entry, which
                // chooses the reader direction and the area logic below.
                var door = m_controller.SelectDoor(user, out bEnter);
                if (door == null)
                {
                    Log.Write(LogLevel.DEBUG, "No door found for controller: {0}", m_controller.SerialNumber);
                    return;
                }

                door.LastUsed = user.LastUsed;

                // Saved before any attach or detach so the old area's count can be decremented
                // afterwards.
                var oldArea = user.CurrentArea;
                var newArea = (AreaEntry)null;
                // The door review is queued first, ahead of the count changes queued at the end.
                UserThruDoor(user.UserIdAsInt, door.DoorNumber, bEnter);
                user.LastDoor = door;

                // On entry the user is placed in the door's inside area, or leaves their current
                // area when the door has no inside area.
                if (bEnter)
                {
                    if (door.InsideArea != null)
                    {
                        door.InsideArea.AttachLink(user);
                        door.InsideArea.LastUsed = user.LastUsed;
                        newArea = door.InsideArea;
                    }
                    else if (user.CurrentArea != null)
                    {
                        user.CurrentArea.DetachLink(user);
                    }
                }
                else
                {
                    // Enter or exit does not matter as long as the user
                    // is not an exit or enter ony user
                    if (door.InsideArea != null && (user.CurrentArea == null || !user.CurrentArea.Equals(door.InsideArea)))
                    {
                        door.InsideArea.AttachLink(user);
                        door.InsideArea.LastUsed = user.LastUsed;
                        newArea = door.InsideArea;
                    }
                    else if (user.CurrentArea != null)
                    {
                        // With no outside area, or when the user is already in it, the user leaves
                        // their current area; otherwise the user is placed in the outside area.
                        if (door.OutsideArea == null || user.CurrentArea.Equals(door.OutsideArea))
                        {
                            user.CurrentArea.DetachLink(user);
                        } else 
                        {
                            door.OutsideArea.AttachLink(user);
                            door.OutsideArea.LastUsed = user.LastUsed;
                            newArea = door.OutsideArea;
                        }
                    }
                }

                if (oldArea != null)
                {
                    // Counts use LinkCount as it stands after the attach or detach above. When
                    // oldArea and newArea are the same area, as when entering an area the user is
                    // already in, both a decrement and an increment are queued for it.
                    DecrementAreaCount(user.UserIdAsInt, (byte)oldArea.Entity.m_area.m_num, oldArea.LinkCount);
                }

                if (newArea != null)
                {
                    IncrementAreaCount(user.UserIdAsInt, (byte)newArea.Entity.m_area.m_num , newArea.LinkCount );
                }
            }
        }

        /// <summary>
        /// Builds the reader entity for a door. On a DET_CPURDR controller with areas, each module
        /// serves two doors and bIn is not used: door 3 gives module 2, head 1. Without areas, a
        /// module serves four doors, and door 3 in gives module 1, head 5. Other models use local
        /// module 1, with head door*2-1 for in and door*2 for out, so door 2 out gives head 4.
        /// </summary>
        private ENTITY_T GetReader(int nDoor, bool bIn = true)
        {
            if (m_controller.ControllerModel == DET_MODEL_T.DET_CPURDR)
            {
                if (m_controller.NumberOfAreas != 0)
                {
                    int nMod = ((nDoor - 1) / 2) + 1;
                    var mod = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_RDRMOD, nMod);
                    // A module found on the controller is returned as stored; the computed head is
                    // used only in the fallback entity built here.
                    if (mod.TYPE != ENTITY_ENUM_T.ENT_RDRMOD)
                    {
                        var rdrd = new READER_T();
                        rdrd.m_mod_num = (MOD_RECORD_T)nMod;
                        rdrd.m_mod_type = MOD_TYPES_T.MT_RDR;
                        rdrd.m_rdr_head = (RDRHEAD_RECORD_T)(((nDoor - 1) % 2) + 1);
                        rdrd.m_etf.Type = ENTITY_ENUM_T.ENT_RDRMOD;
                        mod = new ENTITY_T();
                        mod.Set(rdrd);
                    }
                    return mod;
                }
                else
                {
                    int nMod = ((nDoor - 1) / 4) + 1;
                    {
                        var mod = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_RDRMOD, nMod);
                        if (mod.TYPE != ENTITY_ENUM_T.ENT_RDRMOD)
                        {
                            var rdrd = new READER_T();
                            rdrd.m_mod_num = (MOD_RECORD_T)nMod;
                            rdrd.m_mod_type = MOD_TYPES_T.MT_RDRX4;
                            rdrd.m_rdr_head = (RDRHEAD_RECORD_T)((nDoor * 2) - (bIn ? 1 : 0));
                            rdrd.m_etf.Type = ENTITY_ENUM_T.ENT_RDRMOD;
                            mod = new ENTITY_T();
                            mod.Set(rdrd);
                        }
                        return mod;
                    }
                }
            }
            else
            {
                var mod = new READER_T();
                mod.m_mod_num = (MOD_RECORD_T)1;
                mod.m_mod_type = MOD_TYPES_T.MT_LOCAL;
                mod.m_rdr_head = (RDRHEAD_RECORD_T)((nDoor * 2) - (bIn ? 1 : 0));
                mod.m_etf.Type = ENTITY_ENUM_T.ENT_RDRMOD;
                var aloc = new ENTITY_T();
                aloc.Set(mod);
                return aloc;
            }
        }

        /// <summary>
        /// Queues a door review for the user, using the reader for the given direction; the fourth
        /// argument is true here, where UserNotThruDoor passes false.
        /// </summary>
        private void UserThruDoor(int nUser, byte nDoor, bool bEnter)
        {
            var rdr = GetReader(nDoor, bEnter);
            var dr = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_DOOR, nDoor);
            var us1 = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_USER, nUser);
            if (dr.TYPE != ENTITY_ENUM_T.ENT_DOOR)
            {
                var adr = new DOOR_T();
                adr.m_num = (DOOR_RECORD_T)nDoor;
                adr.m_etf.Type = ENTITY_ENUM_T.ENT_DOOR;
                dr = new ENTITY_T();
                dr.Set(adr);
            }
            if (us1.TYPE != ENTITY_ENUM_T.ENT_USER)
            {
                // User numbers are split into three bytes, low to high: 70000 is 0x011170, giving
                // lsb 0x70, isb 0x11 and msb 0x01. Numbers above 0xFFFFFF lose their top bits.
                var ar = new USERID_T();
                ar.m_lsb = (byte)(nUser % 0x100);
                ar.m_isb = (byte)((nUser / 0x100) % 0x100);
                ar.m_msb = (byte)((nUser / 0x10000) % 0x100);
                ar.m_etf.Type = ENTITY_ENUM_T.ENT_USER;
                us1 = new ENTITY_T();
                us1.Set(ar);
            }

            var doc = new UserThruDoorProc(us1.m_user, dr, rdr, true, bEnter, 0);
            m_cmds.Enqueue (doc);
            mCmdEvent.Set();
        }

        /// <summary>
        /// Same as UserThruDoor, but passes false as the fourth argument and always takes the
        /// reader for the in direction, since bEnter is not passed to GetReader.
        /// </summary>
        private void UserNotThruDoor(int nUser = 1, byte nDoor = 1, bool bEnter = false)
        {
            var rdr = GetReader(nDoor);
            var dr = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_DOOR, nDoor);
            var us1 = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_USER, nUser);
            if (dr.TYPE != ENTITY_ENUM_T.ENT_DOOR)
            {
                var adr = new DOOR_T();
                adr.m_num = (DOOR_RECORD_T)nDoor;
                adr.m_etf.Type = ENTITY_ENUM_T.ENT_DOOR;
                dr = new ENTITY_T();
                dr.Set(adr);
            }
            if (us1.TYPE != ENTITY_ENUM_T.ENT_USER)
            {
                var ar = new USERID_T();
                ar.m_lsb = (byte)(nUser % 0x100);
                ar.m_isb = (byte)((nUser / 0x100) % 0x100);
                ar.m_msb = (byte)((nUser / 0x10000) % 0x100);
                ar.m_etf.Type = ENTITY_ENUM_T.ENT_USER;
                us1 = new ENTITY_T();
                us1.Set(ar);
            }

            var doc = new UserThruDoorProc(us1.m_user, dr, rdr, false, bEnter, 0);
            m_cmds.Enqueue(doc);
            mCmdEvent.Set();
        }

        /// <summary>
        /// Queues a count change for an area with the increment flag false; nCount is the area's
        /// link count after the move. Unknown users get the same three-byte fallback id as in
        /// UserThruDoor.
        /// </summary>
        private void DecrementAreaCount(int nUser, byte nArea, uint nCount)
        {
            var aloc = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_USER, nUser);
            if (aloc.TYPE != ENTITY_ENUM_T.ENT_USER)
            {
                var aie = new USERID_T();
                aie.m_lsb = (byte)(nUser % 0x100);
                aie.m_isb = (byte)((nUser / 0x100) % 0x100);
                aie.m_msb = (byte)((nUser / 0x10000) % 0x100);
                aie.m_etf.Type = ENTITY_ENUM_T.ENT_USER;
                aloc = new ENTITY_T();
                aloc.Set(aie);
            }

            var doc = new AreaCountChangProc(aloc, nArea, nCount, false);
            m_cmds.Enqueue(doc);
            mCmdEvent.Set();
        }

        /// <summary>
        /// Increment counterpart of DecrementAreaCount, passing true as the last argument.
        /// </summary>
        private void IncrementAreaCount(int nUser, byte nArea, uint nCount)
        {
            var aloc = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_USER, nUser);
            if (aloc.TYPE != ENTITY_ENUM_T.ENT_USER)
            {
                var aie = new USERID_T();
                aie.m_lsb = (byte)(nUser % 0x100);
                aie.m_isb = (byte)((nUser / 0x100) % 0x100);
                aie.m_msb = (byte)((nUser / 0x10000) % 0x100);
                aie.m_etf.Type = ENTITY_ENUM_T.ENT_USER;
                aloc = new ENTITY_T();
                aloc.Set(aie);
            }

            var doc = new AreaCountChangProc(aloc, nArea, nCount, true);
            m_cmds.Enqueue(doc);
            mCmdEvent.Set();
        }

        /// <summary>
        /// Finds the input by module type, module number and input number, builds a bare input
        /// entity when none exists, and then queues the change.
        /// </summary>
        private void ChangeInputState(MOD_TYPES_T type, byte modNum, byte input, GLOBAL_STATES_T state)
        {
            var input_loc = m_controller.FindEntityByModule(type, modNum, input);
            if (input_loc.TYPE != ENTITY_ENUM_T.ENT_INPUT)
            {
                var aie = new INPUT_T();
                aie.m_mod_type = type;
                aie.m_mod_num = (MOD_RECORD_T)modNum;
                aie.m_input_num = (INPUT_RECORD_T)input;
                aie.m_etf.Type = ENTITY_ENUM_T.ENT_INPUT;
                input_loc = new ENTITY_T();
                input_loc.Set(aie);
            }

            ChangeInputState(input_loc, state);
        }

        /// <summary>
        /// Queues an input change whose doer is the input entity itself in read context, asserted,
        /// with the PROINP message type.
        /// </summary>
        private void ChangeInputState(ENTITY_T input, GLOBAL_STATES_T state)
        {
            var doer = new DOER_T();
            doer.m_entity = input;
            doer.m_context = DOER_CONTEXT_T.CONTEXT_READ;
            doer.m_ddata.m_proinp.m_msg = PROINP_MSG_T.PROINP_MSG_TYPE;
            doer.m_drf.Assert = true;
            doer.m_entity.m_generic.m_etf.Type = ENTITY_ENUM_T.ENT_DATANULL;

            var inc = new InputChangeProc(input, doer, state);
            m_cmds.Enqueue (inc);
            mCmdEvent.Set();
        }

        /// <summary>
        /// Queues a zero count under user id 0 for each area number from 1 to the area directory's
        /// RecordCount; numbers with no area entity are skipped.
        /// </summary>
        private void ResetAreaCounts()
        {
            var uid = new USERID_T();
            uid.m_lsb = 0;
            uid.m_isb = 0;
            uid.m_msb = 0;
            uid.m_etf.Type = ENTITY_ENUM_T.ENT_USER;
            var user = new ENTITY_T();
            user.Set(uid);


            var arDir = m_controller.Directory.GetDescriptor(STRUCT_TYPE_T.STRUCT_T_AREAP);
            uint nCount = arDir.RecordCount;
            for (byte ar = 1; ar <= nCount; ar++)
            {
                var area = m_controller.FindEntityByNumber(ENTITY_ENUM_T.ENT_AREA, ar);
                if (area.TYPE == ENTITY_ENUM_T.ENT_AREA)
                {
                    var inc = new AreaCountChangProc(user, ar, 0, true);
                    // Due time is 100,000 ticks (10 ms) in the past, so the command thread treats
                    // the command as due the first time it sees it.
                    inc.TimeNextVal = DateTime.Now.Ticks - 100000;
                    m_cmds.Enqueue(inc);
                }
            }
        }

        /// <summary>
        /// Command loop: each pass takes at most one command, processes it if its TimeNext is
        /// before now and it is not done, and puts it back at the tail unless it is done. A command
        /// with a future TimeNext keeps cycling through the queue until it is due.
        /// </summary>
        void RunReviewCmds()
        {

            while (m_bRunning)
            {
                int nTimeWaitCmds = 100;

                if (m_cmds.TryDequeue(out IReviewProcCmds cmd))
                {
                    if (cmd.TimeNext() < DateTime.Now.Ticks)
                    {
                        if (cmd.Done() == false)
                        {
                            cmd.Process(m_reviewBuilder);
                        }
                    }
                    if (cmd.Done() == false)
                    {
                        m_cmds.Enqueue (cmd);
                    }
                    else
                    {
                        // A finished command is dropped, followed by a 1 ms pause.
                        Thread.Sleep(1);
                    }

                    // With more than one command queued, the wait shortens to 25 ms; a Set from a
                    // producer still ends the wait early.
                    if (m_cmds.Count > 1)
                    {
                        nTimeWaitCmds = 25;
                    }
                }

                mCmdEvent.WaitOne(nTimeWaitCmds);

                // Reset after the wait, so the next pass waits again unless new work signals the
                // event.
                mCmdEvent.Reset();
            }
            // After a stop, any commands left in the queue are discarded without being processed.
            while (m_cmds.TryDequeue(out IReviewProcCmds cmd))
            {

            }
        }
    }
}
