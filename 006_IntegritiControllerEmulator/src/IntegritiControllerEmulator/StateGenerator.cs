/*
 * Emulates a controller's status stream: callers queue batches of entity status records, and one
 * background thread drains the queue, packs the records into status packets and hands them to the
 * current PacketProcessor. BeginStateProcessing must run first. It attaches the processor, queues
 * the initial controller, module, input, aux, door and area batches, and starts the thread. Stop
 * halts the thread and discards queued batches. Subclasses supply the module, input, aux, door and
 * area batches through the abstract hooks, using the protected Make and Send helpers. A separate
 * dictionary keeps the latest state per entity for lookup, and the sending path never reads it.
 */
using System;
using IXLAVO.Integriti.WELLEVIO;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Emulator;
using IntegritiControllerEmulator.Status;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator
{
    public abstract class StateGenerator
    {
        protected ControllerBase m_controller;
        protected PacketProcessor m_packetProcessor;
        /// <summary>
        /// processStatus checks this thread's identity on every loop, so replacing or nulling this
        /// field makes an older thread leave its loop.
        /// </summary>
        protected Thread m_StatusThread;

        /// <summary>
        /// Each entry is one batch. The single status thread turns each batch into one or more
        /// packets in order, so records from two batches never share a packet.
        /// </summary>
        protected ConcurrentQueue<List<StatusParent>> m_statuses = new ConcurrentQueue<List<StatusParent>>();
        /// <summary>
        /// Latest state per entity, keyed by an EntityCompare wrapper built fresh on each call.
        /// Writers overwrite, so only the last UpdateState for an equal key is kept.
        /// </summary>
        protected ConcurrentDictionary<EntityCompare, StateParent> m_currentStates = new ConcurrentDictionary<EntityCompare, StateParent>();

        /// <summary>
        /// Stop clears this flag. While it is false, the thread exits and Send drops packets
        /// instead of passing them on.
        /// </summary>
        protected bool m_bRunning = true;

        /// <summary>
        /// Wakes the status thread from its idle wait. Only BeginStateProcessing sets it, so at
        /// other times an idle thread rechecks the queue after its one-second timeout.
        /// </summary>
        protected ManualResetEvent mSendEvent = new ManualResetEvent(false);


        /// <summary>
        /// SendInitialState calls these hooks after the controller record, in module, input, aux,
        /// door, area order.
        /// </summary>
        protected abstract void SendInitialAreaState();
        protected abstract void SendInitialDoorState();
        protected abstract void SendInitialAuxState();
        protected abstract void SendInitialInputState();
        protected abstract void SendInitialModuleState();

        public StateGenerator(ControllerBase c)
        {
            m_controller = c;
        }

        /// <summary>
        /// Replaces any earlier state for the entity. Nothing is queued or sent.
        /// </summary>
        public void UpdateState(ENTITY_T e, StateParent s)
        {
            m_currentStates[new EntityCompare(e)] = s;
        }

        /// <summary>
        /// Returns null when the entity has no recorded state.
        /// </summary>
        public StateParent GetState(ENTITY_T e)
        {
            EntityCompare e2 = new EntityCompare(e);
            if (m_currentStates.Keys.Contains(e2))
            {
                return m_currentStates[e2];
            }
            return null;
        }

        /// <summary>
        /// The initial batches are queued before the thread starts, so the thread's first work is
        /// the controller record followed by the subclass batches. A thread is created only when
        /// none exists: after Stop a fresh one starts, otherwise the running one is reused.
        /// </summary>
        public void BeginStateProcessing(PacketProcessor pp)
        {
            this.m_packetProcessor = pp;

            SendInitialState();

            m_bRunning = true;
            if (this.m_StatusThread == null)
            {
                this.m_StatusThread = new Thread(new ThreadStart(processStatus));
                this.m_StatusThread.Name = "Emulator StateGenerator StatusThread";
                this.m_StatusThread.Start();
            }

            // Wakes the thread in case it is already waiting on an empty queue.
            mSendEvent.Set();
        }

        /// <summary>
        /// The thread is not joined. Nulling m_StatusThread makes it leave its loop at the next
        /// check, and with m_bRunning false any Send already in progress drops its packet.
        /// </summary>
        public void Stop()
        {
            m_bRunning = false;
            while (true)
            {
                List<StatusParent> ls;
                if (!m_statuses.TryDequeue(out ls))
                {
                    break;
                }
                ls.Clear();
            }
            m_StatusThread = null;
            m_packetProcessor = null;
        }

        /// <summary>
        /// Builds a one-record batch from a flag, chosen by entity type. For doors, true maps to
        /// e_DS_CLOSE_ALLOW and false to e_DS_NORMAL_ALLOW. Module, count and unlisted types add no
        /// record, so nothing is queued.
        /// </summary>
        public void SendState(ENTITY_T entity, bool bFlag)
        {
            List<StatusParent> ls = new List<StatusParent>();
            switch (entity.TYPE)
            {
                case ENTITY_ENUM_T.e_ENTITY_TPERIOD:
                    {
                        ls.Add(MakeTPeriodStatus((ushort)entity.m_tperiod.m_num, bFlag));
                        break;
                    }
                case ENTITY_ENUM_T.e_ENTITY_SCHEDULE:
                    {
                        ls.Add(MakeScheduleStatus((ushort)entity.m_schedule.m_num, bFlag));
                        break;
                    }
                case ENTITY_ENUM_T.e_ENTITY_AREA:
                    {
                        ls.Add(MakeAreaStatus((byte)entity.m_area.m_num, bFlag));
                        break;
                    }
                case ENTITY_ENUM_T.e_ENTITY_DOOR:
                    {
                        if (bFlag)
                        {
                            ls.Add(MakeDoorStatus((byte)entity.m_door.m_num, DOOR_STATE_T.e_DS_CLOSE_ALLOW));
                        }
                        else
                        {
                            ls.Add(MakeDoorStatus((byte)entity.m_door.m_num, DOOR_STATE_T.e_DS_NORMAL_ALLOW));
                        }
                        break;
                    }
                case ENTITY_ENUM_T.e_ENTITY_AUX:
                    {
                        ls.Add(MakeAuxStatus(entity.m_aux.m_mod_type, (byte)entity.m_aux.m_mod_num, (byte)entity.m_aux.m_aux_num, bFlag));
                        break;
                    }
                case ENTITY_ENUM_T.e_ENTITY_HOLIDAY:
                    {
                        ls.Add(MakeHolidayStatus((byte)entity.m_holiday.m_num, bFlag));
                        break;
                    }
                case ENTITY_ENUM_T.e_ENTITY_MODULE:
                    {
                        break;
                    }
                case ENTITY_ENUM_T.e_ENTITY_COUNT:
                    {
                        break;
                    }
            }
            // Empty batches are not queued, so the thread only dequeues batches with records.
            if (ls.Count != 0)
            {
                this.m_statuses.Enqueue(ls);
            }
        }

        /// <summary>
        /// Only input entities produce a record. Any other type is ignored and nothing is queued.
        /// </summary>
        public void SendInputState(ENTITY_T entity, ZONE_STATES_T zs)
        {
            List<StatusParent> ls = new List<StatusParent>();
            if (entity.TYPE == ENTITY_ENUM_T.e_ENTITY_INPUT)
            {
                ls.Add(MakeInputStatus(entity.m_input.m_mod_type, (byte)entity.m_input.m_mod_num, (byte)entity.m_input.m_input_num, zs));
            }

            if (ls.Count != 0)
            {
                this.m_statuses.Enqueue(ls);
            }
        }

        /// <summary>
        /// Packs each dequeued batch into WELLEVIO_STREAM_STATUS_T packets. Records fill m_item in
        /// order, a full packet is sent and replaced by a new one, and any partial remainder is
        /// sent last. For example, the 99 controller inputs from SendCMInputs arrive as one batch
        /// and leave as however many full packets m_item allows, plus one partial packet.
        /// </summary>
        private void processStatus()
        {
            while (m_bRunning && this.m_StatusThread == Thread.CurrentThread)
            {
                List<StatusParent> ls;
                if (this.m_statuses.TryDequeue(out ls))
                {
                    WELLEVIO_STREAM_STATUS_T ss = new WELLEVIO_STREAM_STATUS_T();
                    foreach (StatusParent sp in ls)
                    {
                        ss.m_item[ss.m_number] = sp.StatusEntry;
                        ss.m_number++;
                        if (ss.m_number >= ss.m_item.Length)
                        {
                            this.Send(ss);
                            ss = new WELLEVIO_STREAM_STATUS_T();
                        }
                    }
                    if (ss.m_number != 0)
                    {
                        this.Send(ss);
                        // A short pause after each batch's last partial packet spaces the output
                        // between batches.
                        Thread.Sleep(1);
                    }
                }
                else if (this.m_statuses.IsEmpty)
                {
                    // Waits until signalled or one second passes, then resets the event so the
                    // next wait blocks again.
                    mSendEvent.WaitOne(1000);
                    mSendEvent.Reset();
                }
            }
        }

        /// <summary>
        /// Stamps the packet with the current UTC time, the status channel and entity-status
        /// command, the next sequence number for that channel, and its encoded size. It passes the
        /// packet on only while running with a processor attached.
        /// </summary>
        private void Send(WELLEVIO_STREAM_STATUS_T s)
        {
            TSTAMP_T ts = new TSTAMP_T();
            PacketCodec.WriteTimestampStruct(new DateTimeOffset(DateTimeOffset.UtcNow.UtcTicks, TimeSpan.Zero), ref ts);
            s.m_common.m_tstamp.Update_m_tick(ts.Clone_m_tick(0, 5));
            s.m_common.m_header.m_channel = WELLEVIO_CHANNEL_TYPES_T.e_WELLEVIO_CH_STATUS;
            s.m_common.m_header.m_command = WELLEVIO_COMMAND_T.e_WELLEVIO_CMD_ENTITY_STATUS;
            // Reading the field once keeps the null check and the send on the same processor even
            // if Stop clears the field meanwhile.
            PacketProcessor pp = this.m_packetProcessor;
            // Post-increment: the packet takes the current counter value and the counter then
            // advances. With no processor, the sequence is 0.
            s.m_common.m_header.m_sequence = (ushort)((pp == null) ? 0 : pp.channel_sequences_put[(int)WELLEVIO_CHANNEL_TYPES_T.e_WELLEVIO_CH_STATUS]++);
            // The size is computed last so that it covers the header fields set above.
            s.m_common.m_header.m_size = (ushort)CommonCodebase.ToBytes(s).Length;
            if (this.m_bRunning && pp != null)
            {
                pp.SendStatus(s);
            }
            return;
        }

        /// <summary>
        /// The controller record is queued first, and each later enqueue is separated by a 10 ms
        /// sleep.
        /// </summary>
        private void SendInitialState()
        {
            SendInitialControllerState();
            Thread.Sleep(10);
            SendInitialModuleState();
            Thread.Sleep(10);
            SendInitialInputState();
            Thread.Sleep(10);
            SendInitialAuxState();
            Thread.Sleep(10);
            SendInitialDoorState();
            Thread.Sleep(10);
            SendInitialAreaState();
        }

        /// <summary>
        /// Builds a count record for one input on a module, carrying the raw count as its value.
        /// </summary>
        protected CountStatus MakeCountStatus(MOD_TYPES_T mt, MOD_RECORD_T modNum, byte inputNum, uint nCount)
        {
            COUNT_T count = new COUNT_T { m_mod_type = mt, m_mod_num = modNum, m_input_num = (INPUT_RECORD_T)inputNum };
            count.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_COUNT;
            ENTITY_T e = new ENTITY_T();
            e.Set(count);
            return new CountStatus(e) { Value = nCount };
        }

        protected TimePeriodStatus MakeTPeriodStatus(ushort nTPeriod, bool bOn)
        {
            TPERIOD_T tPeriod = new TPERIOD_T { m_num = (TPERIOD_RECORD_T)nTPeriod };
            tPeriod.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_TPERIOD;
            ENTITY_T e = new ENTITY_T();
            e.Set(tPeriod);
            return new TimePeriodStatus(e) { Valid = bOn };
        }

        protected HolidayStatus MakeHolidayStatus(byte nholiday, bool bOn)
        {
            HOLIDAY_T h = new HOLIDAY_T { m_num = (HOLIDAY_RECORD_T)nholiday };
            h.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_HOLIDAY;
            ENTITY_T e = new ENTITY_T();
            e.Set(h);
            return new HolidayStatus(e) { Valid = bOn };
        }

        protected ScheduleStatus MakeScheduleStatus(ushort nSchedule, bool bOn)
        {
            SCHEDULE_T sched = new SCHEDULE_T { m_num = (SCHEDULE_RECORD_T)nSchedule };
            sched.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_SCHEDULE;
            ENTITY_T e = new ENTITY_T();
            e.Set(sched);
            return new ScheduleStatus(e) { Valid = bOn };
        }

        protected AreaStatus MakeAreaStatus(byte nArea, bool bOn)
        {
            AREA_T area = new AREA_T { m_num = (AREA_RECORD_T)nArea };
            area.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_AREA;
            ENTITY_T e = new ENTITY_T();
            e.Set(area);
            // Areas are always marked TwentyFour, and only On varies.
            return new AreaStatus(e) { TwentyFour = true, On = bOn };
        }

        protected DoorStatus MakeDoorStatus(byte nDoor, DOOR_STATE_T state)
        {
            DOOR_T door = new DOOR_T { m_num = (DOOR_RECORD_T)nDoor };
            door.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_DOOR;
            // Every door status reports both entry and exit as allowed, whatever the state.
            door.m_flags.m_bits.Enter_allowed = true;
            door.m_flags.m_bits.Exit_allowed = true;
            ENTITY_T e = new ENTITY_T();
            e.Set(door);
            return new DoorStatus(e) { State = state };
        }

        protected void SendExpAuxs(byte modNum)
        {
            List<StatusParent> ls = new List<StatusParent>();
            // Aux numbers run from 1 to 32 inclusive, all off, queued as one batch.
            for (byte i = 1; i <= 32u; i++)
            {
                ls.Add(this.MakeAuxStatus(MOD_TYPES_T.e_MOD_EXPANDER, modNum, i, false));
            }
            this.m_statuses.Enqueue(ls);
        }

        /// <summary>
        /// Queues one batch of aux records numbered 1 through totalNum, all with the same on flag.
        /// For example, SendRFAuxs gives auxes 1 to 4, off.
        /// </summary>
        protected void SendAuxs(byte modNum, uint totalNum, MOD_TYPES_T modType, bool bOn)
        {
            List<StatusParent> ls = new List<StatusParent>();
            for (byte i = 1; i <= totalNum; i++)
            {
                ls.Add(this.MakeAuxStatus(modType, modNum, i, bOn));
            }
            this.m_statuses.Enqueue(ls);
        }
        protected void SendRFAuxs(byte modNum)
        {
            this.SendAuxs(modNum, 4u, MOD_TYPES_T.e_MOD_RF, false);
        }

        protected void SendPMAuxs(byte modNum)
        {
            this.SendAuxs(modNum, 4u, MOD_TYPES_T.e_MOD_PM, false);
        }

        protected void SendLcdAuxs(byte modNum)
        {
            this.SendAuxs(modNum, 8u, MOD_TYPES_T.e_MOD_LCD, false);
        }

        protected void SendRdrAuxs(byte modNum)
        {
            this.SendAuxs(modNum, 8u, MOD_TYPES_T.e_MOD_RDR, false);
        }

        protected void SendIRdrAuxs(byte modNum)
        {
            this.SendAuxs(modNum, 16u, MOD_TYPES_T.e_MOD_IRDR, false);
        }

        /// <summary>
        /// The controller is treated as module 1 with 32 auxes.
        /// </summary>
        protected void SendCMAuxs()
        {
            this.SendAuxs(1, 32u, MOD_TYPES_T.e_MOD_CONTROLLER, false);
        }

        protected AuxiliaryStatus MakeAuxStatus(MOD_TYPES_T mType, byte nModNum, byte auxNum, bool bOn)
        {
            AUX_T a = new AUX_T { m_mod_type = mType, m_mod_num = (MOD_RECORD_T)nModNum, m_aux_num = (AUX_RECORD_T)auxNum };
            a.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_AUX;
            ENTITY_T e = new ENTITY_T();
            e.Set(a);
            return new AuxiliaryStatus(e) { On = bOn };
        }

        /// <summary>
        /// Uses the given entity as is instead of building one.
        /// </summary>
        protected AuxiliaryStatus MakeAuxStatus(ENTITY_T e, bool bOn)
        {
            return new AuxiliaryStatus(e) { On = bOn };
        }

        /// <summary>
        /// Same shape as SendAuxs but for inputs. The wrappers below pass default(ZONE_STATES_T);
        /// for example, SendPMInputs yields inputs 1 to 16 of that module.
        /// </summary>
        protected void SendInputs(byte modNum, uint totalNum, MOD_TYPES_T modType, ZONE_STATES_T zState)
        {
            List<StatusParent> ls = new List<StatusParent>();
            for (byte i = 1; i <= totalNum; i++)
            {
                ls.Add(this.MakeInputStatus(modType, modNum, i, zState));
            }
            this.m_statuses.Enqueue(ls);
        }
        protected void SendRFInputs(byte modNum)
        {
            this.SendInputs(modNum, 37u, MOD_TYPES_T.e_MOD_RF, default(ZONE_STATES_T));
        }

        protected void SendPMInputs(byte modNum)
        {
            this.SendInputs(modNum, 16u, MOD_TYPES_T.e_MOD_PM, default(ZONE_STATES_T));
        }

        protected void SendExpInputs(byte modNum)
        {
            this.SendInputs(modNum, 48u, MOD_TYPES_T.e_MOD_EXPANDER, default(ZONE_STATES_T));
        }

        protected void SendRdrInputs(byte modNum)
        {
            this.SendInputs(modNum, 21u, MOD_TYPES_T.e_MOD_RDR, default(ZONE_STATES_T));
        }

        protected void SendLcdInputs(byte modNum)
        {
            this.SendInputs(modNum, 6u, MOD_TYPES_T.e_MOD_LCD, default(ZONE_STATES_T));
        }

        protected void SendIRdrInputs(byte modNum)
        {
            this.SendInputs(modNum, 72u, MOD_TYPES_T.e_MOD_IRDR, default(ZONE_STATES_T));
        }

        protected void SendCMInputs()
        {
            this.SendInputs(1, 99u, MOD_TYPES_T.e_MOD_CONTROLLER, default(ZONE_STATES_T));
        }

        protected InputStatus MakeInputStatus(MOD_TYPES_T mType, byte nModNum, byte inputNum, ZONE_STATES_T zs)
        {
            INPUT_T input = new INPUT_T { m_mod_type = mType, m_mod_num = (MOD_RECORD_T)nModNum, m_input_num = (INPUT_RECORD_T)inputNum };
            input.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_INPUT;
            ENTITY_T e = new ENTITY_T();
            e.Set(input);
            return MakeInputState(e, zs);
        }

        protected InputStatus MakeInputState(ENTITY_T e, ZONE_STATES_T zs)
        {
            return new InputStatus(e) { State = zs };
        }

        /// <summary>
        /// Builds a module record with presence and secured flags. SendState queues nothing for
        /// modules, so module records reach the queue only through direct calls such as
        /// SendInitialControllerState.
        /// </summary>
        protected ModuleStatus CreateModuleState(MOD_TYPES_T modType, byte modNum, bool present, bool secured)
        {
            MODULE_T mod = new MODULE_T { m_mod_type = modType, m_mod_num = (MOD_RECORD_T)modNum };
            mod.m_etf.Type = ENTITY_ENUM_T.e_ENTITY_MODULE;
            ENTITY_T e = new ENTITY_T();
            e.Set(mod);
            return new ModuleStatus(e) { Present = present, Secured = secured };
        }

        /// <summary>
        /// The controller is reported as module 1, present and secured, in a batch of its own.
        /// </summary>
        protected void SendInitialControllerState()
        {
            List<StatusParent> ls = new List<StatusParent>
            {
                CreateModuleState(MOD_TYPES_T.e_MOD_CONTROLLER, 1, present: true, secured: true)
            };
            this.m_statuses.Enqueue(ls);
        }
    }
}
