/*
 * Builds emulated controller review records (area, user access, door, auxiliary, area count and
 * input events) and queues them for batched sending. Each Add method stamps its record with the
 * current review time and enqueues it on a concurrent queue. A caller can poll ReadyToSendReview
 * to decide when to drain the queue. The door, auxiliary and input paths first read the entity's
 * last state from the StateGenerator, then adjust or suppress the record, and write the state back
 * only after the record is enqueued. GetStatusPkt reports the last contiguous sequence and
 * timestamp held in m_lastSequence and m_lastTimeStamp.
 */
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiControllerEmulator.Status;
using System;
using IXLAVO.Integriti.WELLEVIO;
using System.Collections.Concurrent;


namespace IntegritiControllerEmulator.review
{            
    public class ReviewBuilderParent
    {
        /// <summary>
        /// Controller being emulated; here it is used only to resolve the auxiliary wired to a
        /// door's lock.
        /// </summary>
        public ControllerBase m_controller;
        /// <summary>
        /// Sequence and timestamp reported by GetStatusPkt as the contiguous review point; it
        /// compares m_lastSequence against the caller's last sent sequence.
        /// </summary>
        protected uint m_lastSequence;
        protected TSTAMP_T m_lastTimeStamp;
        /// <summary>
        /// Per-entity state store that the door, auxiliary and input paths use to spot repeated or
        /// conflicting commands.
        /// </summary>
        protected StateGenerator m_stateGenerator;
        /// <summary>
        /// Shared by every Add method and by whoever drains it. ConcurrentQueue lets producers and
        /// the consumer run on different threads without extra locking.
        /// </summary>
        protected ConcurrentQueue<ReviewParent> m_reviewQueue = new ConcurrentQueue<ReviewParent>();

        public ReviewBuilderParent(ControllerBase c, StateGenerator sg)
        {
            m_controller = c;
            m_stateGenerator = sg;
        }

        protected readonly DateTime m_reviewEpoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Batch threshold: once this many reviews are queued, ReadyToSendReview returns true at
        /// once.
        /// </summary>
        protected int reviewSendSize = 25;

        public int ReviewSendSize { get => reviewSendSize; set => reviewSendSize = value; }

        /// <summary>
        /// Takes the local wall-clock ticks from DateTimeOffset.Now and labels them with a fixed
        /// +10:00 offset. It does no time-zone conversion, so the clock reading is unchanged and
        /// only the offset is replaced.
        /// </summary>
        public DateTimeOffset CurrentReviewTime()
        {
            var newZealandTime = new DateTimeOffset(DateTimeOffset.Now.Ticks, TimeSpan.FromHours(10));

            return newZealandTime;
        }


        /// <summary>
        /// Tick count of the last full-batch send, first set when the instance is created; the idle
        /// timeout in ReadyToSendReview is measured from it.
        /// </summary>
        long m_lastSent = DateTime.Now.Ticks;

        /// <summary>
        /// Returns true either for a full batch or for a partial batch that has waited too long.
        /// Only the full-batch path resets m_lastSent. After the timeout path first fires, later
        /// calls keep returning true whenever the queue is non-empty, until a full batch resets the
        /// timer.
        /// </summary>
        public bool ReadyToSendReview()
        {
            if (m_reviewQueue.Count >= ReviewSendSize)
            {
                m_lastSent = DateTime.Now.Ticks;
                return true;
            }

            // 500000000 / 10 = 50,000,000 ticks at 100 ns each, which is 5 seconds. An empty queue
            // never counts as ready, however long it has been idle.
            if (m_reviewQueue.Count > 0 && DateTime.Now.Ticks - m_lastSent > 500000000 / 10) //5 seconds of no review
                return true;

            return false;
        }

        #region Access Module
        #region Timer Events       


        #region Area Events

        /// <summary>
        /// Each area wrapper only picks the control type; all of them share AddAreaChange.
        /// </summary>
        internal void AddAreaArmAbort(AREA_RECORD_T m_num, DOER_T causeEntity)
        {
            AddAreaChange(m_num, causeEntity, AREA_CONTROL_TYPE_T.AREA_CONTROL_ARM_ABORT);
        }

        internal void AddAreaArm(AREA_RECORD_T m_num, DOER_T causeEntity)
        {
            AddAreaChange(m_num, causeEntity, AREA_CONTROL_TYPE_T.AREA_CONTROL_ARM);
        }

        internal void AddAreaDisarm(AREA_RECORD_T m_num, DOER_T causeEntity)
        {
            AddAreaChange(m_num, causeEntity, AREA_CONTROL_TYPE_T.AREA_CONTROL_DISARM);
        }

        internal void AddAreaArm24Hr(AREA_RECORD_T m_num, DOER_T causeEntity)
        {
            AddAreaChange(m_num, causeEntity, AREA_CONTROL_TYPE_T.AREA_CONTROL_ARM_24HR);
        }

        internal void AddAreaDisarm24Hr(AREA_RECORD_T m_num, DOER_T causeEntity)
        {
            AddAreaChange(m_num, causeEntity, AREA_CONTROL_TYPE_T.AREA_CONTROL_DISARM_24HR);
        }
        /// <summary>
        /// Area records take no state lookup, so a repeated arm or disarm is always queued as-is.
        /// </summary>
        internal void AddAreaChange(AREA_RECORD_T m_num, DOER_T causeEntity, AREA_CONTROL_TYPE_T changeType)
        {
            

            var reviewBits = new REV_CLASS_FLAGS_T() { Area = true };
            var area = new AreaChangeReview(reviewBits) { Doer = causeEntity, Record = m_num, AreaControlType = changeType };

            TSTAMP_T timeStamp = new TSTAMP_T();
            // PacketCodec fills a scratch TSTAMP_T. Only its tick part and its timezone are copied
            // into the review's own timestamp; every Add method repeats this pattern.
            PacketCodec.WriteTimestampStruct(CurrentReviewTime(), ref timeStamp);
            area.m_timeStamp.Update_m_tick(timeStamp.Clone_m_tick(0, 5));
            area.m_timeStamp.m_timezone = timeStamp.m_timezone;

            m_reviewQueue.Enqueue(area);
        }

        #endregion

        /// <summary>
        /// Drains the queue one item at a time until TryDequeue fails. Reviews enqueued by another
        /// thread during the drain may be removed too.
        /// </summary>
        internal void ClearEvents()
        {
            //clear the queue
            while (m_reviewQueue.TryDequeue(out ReviewParent dummy))
            {
            }
        }
        #endregion
        /// <summary>
        /// If nLastSentSequence already equals m_lastSequence, the result is a newly constructed
        /// packet with no fields set.
        /// </summary>
        public WELLEVIO_REVIEW_STAT_CMD_T GetStatusPkt(ushort seq, uint nLastSentSequence)
        {
            if (m_lastSequence != nLastSentSequence)
            {
                WELLEVIO_RV_STAT_DATA_T data = new WELLEVIO_RV_STAT_DATA_T();
                data.m_rev_contiguous.m_sequence = m_lastSequence;
                data.m_rev_contiguous.m_timestamp = m_lastTimeStamp;
                WELLEVIO_REVIEW_STAT_CMD_T soh = new WELLEVIO_REVIEW_STAT_CMD_T() { m_type = WELLEVIO_RV_STAT_T.DPIRIP_RV_STAT_CONTIG, m_data = data };
                soh.m_header.m_channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_REV;
                soh.m_header.m_command = WELLEVIO_COMMAND_T.DPIRIP_CMD_IND_REV_STAT;
                soh.m_header.m_sequence = seq;
                // The size is measured by serializing the whole packet after every other header
                // field is set. m_size itself is still zero at that point.
                soh.m_header.m_size = (ushort)IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes(soh).Length;
                return soh;
            }
            return new WELLEVIO_REVIEW_STAT_CMD_T();
        }

        /// <summary>
        /// Lets the review apply its own effect to the state generator.
        /// </summary>
        protected void SendStatus(ReviewParent rp)
        {
            rp.ProcessStateChange(m_stateGenerator);
        }


        protected StateParent GetCurrentState(ENTITY_T e)
        {
            return m_stateGenerator.GetState(e);
        }

        protected void SetState(ENTITY_T e, StateParent s)
        {
            m_stateGenerator.UpdateState(e, s);
        }




        #region User Access
        /// <summary>
        /// The card wrappers differ only in direction (1 for in, 0 for out) and in result (success
        /// or deny). All of them use the card-presented-to-reader access type.
        /// </summary>
        public void AddUserCardAccessIn(USERID_T nUser, ENTITY_T inputDevice, ENTITY_T accessModule, int milliSecondsToAdd = 0)
        {
            AddUserAccess(nUser, 1, UACCESS_TYPE_T.ACCESS_PRESENTED_CR_TO_RDR, inputDevice, UACCESS_RESULT_T.ACCESS_RESULT_SUCCESS, accessModule, milliSecondsToAdd);
        }
        public void AddUserCardAccessOut(USERID_T nUser, ENTITY_T inputDevice, ENTITY_T accessModule, int milliSecondsToAdd = 0)
        {
            AddUserAccess(nUser, 0, UACCESS_TYPE_T.ACCESS_PRESENTED_CR_TO_RDR, inputDevice, UACCESS_RESULT_T.ACCESS_RESULT_SUCCESS, accessModule, milliSecondsToAdd);
        }

        public void AddUserCardAccessInDeny(USERID_T nUser, ENTITY_T inputDevice, ENTITY_T accessModule, int milliSecondsToAdd = 0)
        {
            AddUserAccess(nUser, 1, UACCESS_TYPE_T.ACCESS_PRESENTED_CR_TO_RDR, inputDevice, UACCESS_RESULT_T.ACCESS_RESULT_DENY, accessModule, milliSecondsToAdd);
        }
        public void AddUserCardAccessOutDeny(USERID_T nUser, ENTITY_T inputDevice, ENTITY_T accessModule, int milliSecondsToAdd = 0)
        {
            AddUserAccess(nUser, 0, UACCESS_TYPE_T.ACCESS_PRESENTED_CR_TO_RDR, inputDevice, UACCESS_RESULT_T.ACCESS_RESULT_DENY, accessModule, milliSecondsToAdd);
        }

        /// <summary>
        /// The milliSecondsToAdd parameter is not used in the body, so every access record is
        /// stamped with the current review time.
        /// </summary>
        public void AddUserAccess(USERID_T nUser, byte direction, UACCESS_TYPE_T accessType, ENTITY_T inputDevice, UACCESS_RESULT_T result, ENTITY_T accessModule, int milliSecondsToAdd = 0)
        {
            var bits = new REV_CLASS_FLAGS_T() { User = true };

            // User access reviews are queued at RLEVEL_0 with no state lookup, so repeated swipes
            // each produce a record.
            UserAccessReview ua = new UserAccessReview(bits, RLEVEL_T.RLEVEL_0)
            { User = nUser, InputDevice = inputDevice, Entering = direction, AccessType = accessType, AccessResult = result, AccessItem = accessModule };

            TSTAMP_T timeStamp = new TSTAMP_T();
            PacketCodec.WriteTimestampStruct(CurrentReviewTime(), ref timeStamp);
            ua.m_timeStamp.Update_m_tick(timeStamp.Clone_m_tick(0, 5));
            ua.m_timeStamp.m_timezone = timeStamp.m_timezone;

            m_reviewQueue.Enqueue(ua);
        }
        #endregion
        #endregion


        #region Door Open Unlock Lock

        /// <summary>
        /// The DOER_T and ENTITY_T overloads differ only in how the doer is supplied; the ENTITY_T
        /// forms wrap it through AddDoor.
        /// </summary>
        public void AddTimedDoorUnlock(byte nDoor, DOER_T entity, ushort forSec = 0)
        {
            AddDoor(nDoor, entity, DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_UNLOCK_TIMED, forSec);
        }
        public void AddDoorUnlock(byte nDoor, DOER_T entity)
        {
            AddDoor(nDoor, entity, DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_UNLOCK, 0);
        }
        public void AddTimedDoorUnlock(byte nDoor, ENTITY_T entity, ushort forSec = 0)
        {
            AddDoor(nDoor, entity, DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_UNLOCK_TIMED, forSec);
        }


        public void AddDoorUnlock(byte nDoor, ENTITY_T entity)
        {
            AddDoor(nDoor, entity, DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_UNLOCK, 0);
        }

        /// <summary>
        /// Door open and not-open records carry a default ENTITY_T as the doer, because no cause is
        /// known.
        /// </summary>
        public void AddDoorOpen(byte nDoor)
        {
            AddDoor(nDoor, new ENTITY_T(), DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_OPEN, 0);
        }
        public void AddDoorNotOpen(byte nDoor)
        {
            AddDoor(nDoor, new ENTITY_T(), DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_NORM_OPEN_CLOSED, 0);
        }
        public void AddDoorLock(byte nDoor, ENTITY_T entity)
        {
            AddDoor(nDoor, entity, DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_LOCK, 0);
        }


        public void AddDoorLock(byte nDoor, DOER_T entity)
        {
            AddDoor(nDoor, entity, DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_LOCK, 0);
        }

        public void AddTimedDoorLock(byte nDoor, ENTITY_T entity, ushort forSec = 0)
        {
            AddDoor(nDoor, entity, DOOR_REVIEW_GENRE_T.EXPECTED, DOOR_REVIEW_T.DOOR_REVIEW_LOCK_TIMED, forSec);
        }

        /// <summary>
        /// Wraps the entity as a doer with only m_entity set, then uses the DOER_T overload.
        /// </summary>
        public void AddDoor(byte nDoor, ENTITY_T entity, DOOR_REVIEW_GENRE_T state, DOOR_REVIEW_T doorType, ushort time)
        {
            DOER_T doer = new DOER_T() { m_entity = entity };

            AddDoor(nDoor, doer, state, doorType, time);
        }

        /// <summary>
        /// Reconciles the request with the door's stored state. A repeat is rewritten to an
        /// ALREADY_ variant, and a plain lock or unlock that hits a running timed state is dropped.
        /// Otherwise the review is queued and the state is saved. Timed deadlines are now plus time
        /// seconds: time = 30 gives now + 30 × 10,000,000 = now + 300,000,000 ticks. A ushort time
        /// times the long TicksPerSecond cannot overflow.
        /// </summary>
        public void AddDoor(byte nDoor, DOER_T doer, DOOR_REVIEW_GENRE_T state, DOOR_REVIEW_T doorType, ushort time)
        {
            var door = new DOOR_T() { m_num = (DOOR_RECORD_T)nDoor };
            door.m_etf.Type = ENTITY_ENUM_T.ENTITY_DOOR;

            ENTITY_T doorEntity = new ENTITY_T();
            // The state store is keyed by a door entity built from the number, not by the doer.
            doorEntity.Set(door);

            var s = GetCurrentState(doorEntity);

            if (s != null)
            {
                // The cast throws InvalidCastException if another kind of state was stored under
                // this door entity.
                StateDoor sd = (StateDoor)s;
                if (s.IsOn)
                {
                    if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_UNLOCK)
                    {
                        doorType = DOOR_REVIEW_T.DOOR_REVIEW_ALREADY_UNLOCKED;
                    }
                    else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_UNLOCK_TIMED)
                    {
                        doorType = DOOR_REVIEW_T.DOOR_REVIEW_ALREADY_UNLOCKED_TIMED;
                        // A timed unlock while already on still restarts the deadline from now,
                        // even though the record becomes the ALREADY_UNLOCKED_TIMED variant.
                        sd.Time = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                    }
                    else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_LOCK)
                    {
                        // A plain lock during an unexpired timed unlock returns before anything is
                        // queued or saved, so the timed unlock runs to its deadline.
                        if (sd.State == DOOR_STATE_T.DOOR_STATE_UNLOCKED_TIMED && DateTimeOffset.Now.Ticks < sd.Time)
                            return;
                        sd.Time = 0;
                        sd.State = DOOR_STATE_T.DOOR_STATE_LOCKED;
                    }
                    else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_LOCK_TIMED)
                    {
                        sd.Time = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                        sd.State = DOOR_STATE_T.DOOR_STATE_LOCKED_TIMED;
                    }
                }
                else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_LOCK)
                {
                    doorType = DOOR_REVIEW_T.DOOR_REVIEW_ALREADY_LOCKED;
                }
                else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_LOCK_TIMED)
                {
                    doorType = DOOR_REVIEW_T.DOOR_REVIEW_ALREADY_LOCKED_TIMED;
                    if (sd.State == DOOR_STATE_T.DOOR_STATE_LOCKED_TIMED)
                        sd.Time = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                    else
                        sd.Time = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                }
                else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_UNLOCK_TIMED)
                {
                    sd.Time = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                    sd.State = DOOR_STATE_T.DOOR_STATE_UNLOCKED_TIMED;
                }
                else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_UNLOCK)
                {
                    // Mirrors the lock case: a plain unlock is ignored while a timed lock has not
                    // yet expired.
                    if (sd.State == DOOR_STATE_T.DOOR_STATE_LOCKED_TIMED && DateTimeOffset.Now.Ticks < sd.Time)
                        return;
                    sd.State = DOOR_STATE_T.DOOR_STATE_UNLOCKED;
                    sd.Time = 0;
                }
            }
            else
            {
                // With no stored state the door is assumed locked with no deadline. Only the timed
                // and unlock requests change that default.
                long doorTime = 0;
                DOOR_STATE_T doorState = DOOR_STATE_T.DOOR_STATE_LOCKED;
                if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_LOCK_TIMED)
                {
                    doorTime = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                    doorState = DOOR_STATE_T.DOOR_STATE_LOCKED_TIMED;
                }
                else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_UNLOCK_TIMED)
                {
                    doorTime = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                    doorState = DOOR_STATE_T.DOOR_STATE_UNLOCKED_TIMED;
                }
                else if (doorType == DOOR_REVIEW_T.DOOR_REVIEW_NORMAL_UNLOCK)
                {
                    // AddDoorUnlock passes time = 0, so doorTime here is simply the current tick
                    // count rather than zero.
                    doorTime = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                    doorState = DOOR_STATE_T.DOOR_STATE_UNLOCKED;
                }
                s = new StateDoor(doorState, doorTime);
            }

            var bits = new REV_CLASS_FLAGS_T() { Door = true };

            DoorReview dr = new DoorReview(bits, RLEVEL_T.RLEVEL_3)
            { Door = (DOOR_RECORD_T)nDoor, Doer = doer, DoorGenre = state, DoorType = doorType, DoorTime = time };

            TSTAMP_T timeStamp = new TSTAMP_T();
            PacketCodec.WriteTimestampStruct(CurrentReviewTime(), ref timeStamp);
            dr.m_timeStamp.Update_m_tick(timeStamp.Clone_m_tick(0, 5));
            dr.m_timeStamp.m_timezone = timeStamp.m_timezone;

            m_reviewQueue.Enqueue(dr);

            // State is written only after the review is queued. Both early returns above skip
            // this, so the stored state stays unchanged.
            SetState(doorEntity, s);
        }

        #region Lock Aux
        /// <summary>
        /// Each lock-aux wrapper does nothing unless the entity is a door and the controller can
        /// resolve its auxiliary. The door itself becomes the doer.
        /// </summary>
        public void AddLockAuxOnDoor(ENTITY_T door)
        {
            AUX_T a;

            if (door.TYPE == ENTITY_ENUM_T.ENTITY_DOOR && m_controller.TryGetAuxType(door, out a))
                AddAux(a, door, AUX_CONTROL_T.AUX_CONTROL_ON, 0);
        }

        public void AddLockAuxOffDoor(ENTITY_T door)
        {
            AUX_T a;

            if (door.TYPE == ENTITY_ENUM_T.ENTITY_DOOR && m_controller.TryGetAuxType(door, out a))
                AddAux(a, door, AUX_CONTROL_T.AUX_CONTROL_OFF, 0);
        }
        public void AddLockAuxTimedOnDoor(ENTITY_T door, ushort forSec = 0)
        {
            AUX_T a;

            if (door.TYPE == ENTITY_ENUM_T.ENTITY_DOOR && m_controller.TryGetAuxType(door, out a))
                AddAux(a, door, AUX_CONTROL_T.AUX_CONTROL_TIMED_ON, forSec);
        }
        public void AddLockAuxTimedOffDoor(ENTITY_T door, ushort forSec = 0)
        {
            AUX_T a;

            if (door.TYPE == ENTITY_ENUM_T.ENTITY_DOOR && m_controller.TryGetAuxType(door, out a))
                AddAux(a, door, AUX_CONTROL_T.AUX_CONTROL_TIMED_OFF, forSec);
        }

        public void AddAux(AUX_T aux, ENTITY_T entity, AUX_CONTROL_T control, ushort time)
        {
            DOER_T doer = new DOER_T() { m_entity = entity };

            AddAux(aux, doer, control, time);
        }

        /// <summary>
        /// Same reconcile-then-queue pattern as AddDoor, but the state is the aux's status flags
        /// plus a TimeToOff deadline.
        /// </summary>
        public void AddAux(AUX_T aux, DOER_T doer, AUX_CONTROL_T control, ushort time)
        {
            ENTITY_T auxEntity = new ENTITY_T();
            auxEntity.Set(aux);

            // The flag is on only for ON and TIMED_ON; TIMED_OFF and OFF both store it as off.
            var flags = new WELLEVIO_AUX_STATUS_FLAGS_T()
            { State = control == AUX_CONTROL_T.AUX_CONTROL_ON || control == AUX_CONTROL_T.AUX_CONTROL_TIMED_ON };

            var s = GetCurrentState(auxEntity);

            if (s != null)
            {
                // The cast throws InvalidCastException if a non-aux state was stored under this
                // entity.
                StateAux sa = (StateAux)s;
                if (control == AUX_CONTROL_T.AUX_CONTROL_ON)
                {
                    if (s.IsOn)
                        control = AUX_CONTROL_T.AUX_CONTROL_ALREADY_ON;
                    else
                        sa.Flags = flags;
                    sa.TimeToOff = 0;
                }
                else if (control == AUX_CONTROL_T.AUX_CONTROL_TIMED_ON)
                {
                    if (s.IsOn)
                        control = AUX_CONTROL_T.AUX_CONTROL_ALREADY_ON;
                    else
                        sa.Flags = flags;
                    // The deadline is restarted even when the control is downgraded to ALREADY_ON,
                    // so a repeated timed-on extends the timer.
                    sa.TimeToOff = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                }
                else if (control == AUX_CONTROL_T.AUX_CONTROL_TIMED_OFF)
                {
                    if (!s.IsOn)
                        control = AUX_CONTROL_T.AUX_CONTROL_ALREADY_OFF;
                    else
                        sa.Flags = flags;
                    sa.TimeToOff = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                }
                else if (control == AUX_CONTROL_T.AUX_CONTROL_OFF)
                {
                    if (!s.IsOn)
                    {
                        control = AUX_CONTROL_T.AUX_CONTROL_ALREADY_OFF;
                    }
                    else
                    {
                        // Any pending deadline blocks a plain OFF. The OFF is then dropped with no
                        // review and no state update. TimeToOff does not record whether it came
                        // from a timed on or a timed off.
                        if (sa.TimeToOff != 0 && DateTimeOffset.Now.Ticks < sa.TimeToOff)
                            return;
                        sa.Flags = flags;
                    }
                    sa.TimeToOff = 0;
                }
            }
            else
            {
                // With no stored state, a deadline is set only for the two timed controls;
                // otherwise TimeToOff stays zero.
                long timeToOff = 0;
                if (control == AUX_CONTROL_T.AUX_CONTROL_TIMED_ON || control == AUX_CONTROL_T.AUX_CONTROL_TIMED_OFF)
                    timeToOff = DateTimeOffset.Now.Ticks + time * TimeSpan.TicksPerSecond;
                s = new StateAux(flags, timeToOff);
            }

            var bits = new REV_CLASS_FLAGS_T() { Aux = true };

            AuxiliaryChangeReview acr = new AuxiliaryChangeReview(bits, RLEVEL_T.RLEVEL_3)
            { Auxiliary = aux, Doer = doer, AuxiliaryControlType = control, AuxiliaryTime = time };

            TSTAMP_T timeStamp = new TSTAMP_T();
            PacketCodec.WriteTimestampStruct(CurrentReviewTime(), ref timeStamp);
            acr.m_timeStamp.Update_m_tick(timeStamp.Clone_m_tick(0, 5));
            acr.m_timeStamp.m_timezone = timeStamp.m_timezone;

            m_reviewQueue.Enqueue(acr);

            // Saved after enqueueing; the early return above skips both steps.
            SetState(auxEntity, s);
        }
        #endregion
        #endregion


        #region Area Credentials
        /// <summary>
        /// The two wrappers differ only in the doer's Assert flag, which carries the direction.
        /// nCount is passed through unchanged.
        /// </summary>
        public void AddAreaCountIncrement(ENTITY_T user, byte area, uint nCount)
        {
            AddAreaCount(user, area, nCount, true);
        }
        public void AddAreaCountDecrement(ENTITY_T user, byte area, uint nCount)
        {
            AddAreaCount(user, area, nCount, false);
        }
        public void AddAreaCount(ENTITY_T user, byte area, uint nCount, bool increment)
        {
            var bits = new REV_CLASS_FLAGS_T() { Acount = true };

            var doer = new DOER_T() { m_entity = user };

            doer.m_drf.Assert = increment;
            // The doer's context is set explicitly to DOER_NOT_SET.
            doer.m_context = DOER_CONTEXT_T.DOER_NOT_SET;

            AreaCountReview acr = new AreaCountReview(bits)
            { Doer = doer, AreaRecord = (AREA_RECORD_T)area, AreaCount = nCount };

            TSTAMP_T timeStamp = new TSTAMP_T();
            PacketCodec.WriteTimestampStruct(CurrentReviewTime(), ref timeStamp);
            acr.m_timeStamp.Update_m_tick(timeStamp.Clone_m_tick(0, 5));
            acr.m_timeStamp.m_timezone = timeStamp.m_timezone;

            m_reviewQueue.Enqueue(acr);
        }
        #endregion

        #region Input
        /// <summary>
        /// Turns the global state into zone bits and drops repeats, then queues the change and
        /// saves the bits. A state that matches none of the five values leaves every bit false.
        /// </summary>
        public void AddInputChanged(ENTITY_T input, DOER_T doer, GLOBAL_STATES_T state, ushort localStates, RV_INPUT_CHG_T inputChange)
        {
            var bits = new REV_CLASS_FLAGS_T() { Input = true };
            // At most one bit is set, because each is compared against the single state value.
            var m_bits = new ZONE_STATES_T();
            m_bits.m_bits.Alarm = (state == GLOBAL_STATES_T.GS_ALARM);
            m_bits.m_bits.Tamper = (state == GLOBAL_STATES_T.GS_TAMPER);
            m_bits.m_bits.State_6 = (state == GLOBAL_STATES_T.GS_STATE_6);
            m_bits.m_bits.State_5 = (state == GLOBAL_STATES_T.GS_STATE_5);
            m_bits.m_bits.Isolated = (state == GLOBAL_STATES_T.GS_ISOLATED);

            var s = GetCurrentState(input);

            StateInput si;
            // If the stored state is missing or not a StateInput, a fresh StateInput replaces it
            // below.
            if (s != null && (si = s as StateInput) != null)
            {
                // The checks go in priority order: Alarm, Tamper, Isolated, State_6, State_5. A
                // lower bit is looked at only when both old and new agree the higher bits are
                // clear. The change is dropped when the first bit that is set in either is set in
                // both. Example: old Alarm, new Alarm returns here; old Alarm, new Tamper differs
                // at Alarm and is queued. Old and new both all-clear never return, so that case is
                // queued.
                if (si.State.m_bits.Alarm && m_bits.m_bits.Alarm)
                    return;
                if (!si.State.m_bits.Alarm && !m_bits.m_bits.Alarm)
                {
                    if (si.State.m_bits.Tamper && m_bits.m_bits.Tamper)
                        return;
                    if (!si.State.m_bits.Tamper && !m_bits.m_bits.Tamper)
                    {
                        if (si.State.m_bits.Isolated && m_bits.m_bits.Isolated)
                            return;
                        if (!si.State.m_bits.Isolated && !m_bits.m_bits.Isolated)
                        {
                            if (si.State.m_bits.State_6 && m_bits.m_bits.State_6)
                                return;
                            if (!si.State.m_bits.State_6 && !m_bits.m_bits.State_6)
                            {
                                if (si.State.m_bits.State_5 && m_bits.m_bits.State_5)
                                    return;
                            }
                        }
                    }
                }

                // Overwrites the stored bits only after the duplicate checks pass; an early return
                // leaves the previous bits in place.
                si.State = m_bits;
            }
            else
                s = new StateInput(m_bits);

            // The review records the raw global and local states supplied by the caller, not the
            // derived bits.
            InputChangesReview ic = new InputChangesReview(bits)
            { Record = input.m_input, GlobalStates = state, LocalStates = localStates, Change = inputChange };

            TSTAMP_T timeStamp = new TSTAMP_T();
            PacketCodec.WriteTimestampStruct(CurrentReviewTime(), ref timeStamp);
            ic.m_timeStamp.Update_m_tick(timeStamp.Clone_m_tick(0, 5));
            ic.m_timeStamp.m_timezone = timeStamp.m_timezone;

            m_reviewQueue.Enqueue(ic);

            // Saves the new or updated input state after the review is queued.
            SetState(input, s);
        }
        #endregion
    }
}
