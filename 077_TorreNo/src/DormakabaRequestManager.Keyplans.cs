/*
 * Keyplans, and the time profiles and time pros inside them, reach a device through one pattern. A
 * data object is filled with two values read from deviceData plus a keyplan list, then wrapped in
 * a command object that carries a string-table entry and the same two values. The command goes to
 * HelperCommandExecutor.Call, and the call succeeds when the answer's value equals the string from
 * entry 23233. The add-or-update methods first fetch the client stored in clients under the device
 * key and pick its keyplan stream with IsSerialMatchForDevice; they then choose between the append
 * helpers and the private Replace methods. Removal edits the list read from a keyplan stream and
 * hands it back for writing or sending.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Support;

#endregion

namespace TorreNo
{
    public partial class DormakabaRequestManager
    {
        #region Add Keyplan
        /// <summary>
        /// Sends the given keyplans with command entry 23623. Only when the answer matches the
        /// success entry does it append them to the first matching keyplan stream of this device's
        /// client, so the local copy follows the device.
        /// </summary>
        public bool WriteKeyplan(List<DormakabaKeyPlan> keyplan)
        {
            // The data object gets the device key, the second deviceData value and the full
            // keyplan list; the command below carries the same two values again.
            var config = InstanceHolder064.Call();
            Holder138.Invoke(config, DeviceDataAccessor.Invoke(deviceData));
            SingletonHolder054.Invoke(config, SingletonHolder036.Invoke(deviceData));
            SingletonHolder119.Invoke(config, keyplan);

            var command = SingletonHolder127.Call();
            Holder078.Invoke(command, StringTable.LookupString(23623));
            InstanceHolder126.Invoke(command, DeviceDataAccessor.Invoke(deviceData));
            InstanceHolder41.Invoke(command, SingletonHolder036.Invoke(deviceData));
            SingletonHolder113.Invoke(command, new DormakabaDataClass[] {config});
            var answer = HelperCommandExecutor.Call(this, command);
            if (InstanceHolder091.Invoke(answer) == StringTable.LookupString(23233))
            {
                // Requires a client under the device key and at least one stream passing
                // IsSerialMatchForDevice; otherwise the dictionary indexer or First() throws, and
                // by then the device has already accepted the keyplans.
                StreamKeyPlanReader.Invoke(SingletonHolder123.Invoke(clients[DeviceDataAccessor.Invoke(deviceData)])
                        .Where(IsSerialMatchForDevice)
                        .First())
                    .AddRange(keyplan);
            }

            return InstanceHolder091.Invoke(answer) == StringTable.LookupString(23233);
        }

        /// <summary>
        /// Uses the same send path as WriteKeyplan but with command entry 23692, and changes no
        /// local stream whatever the answer.
        /// </summary>
        public bool UpdateKeyplan(List<DormakabaKeyPlan> keyplans)
        {
            var config = InstanceHolder064.Call();
            Holder138.Invoke(config, DeviceDataAccessor.Invoke(deviceData));
            SingletonHolder054.Invoke(config, SingletonHolder036.Invoke(deviceData));
            SingletonHolder119.Invoke(config, keyplans);

            var command = SingletonHolder127.Call();
            Holder078.Invoke(command, StringTable.LookupString(23692));
            InstanceHolder126.Invoke(command, DeviceDataAccessor.Invoke(deviceData));
            InstanceHolder41.Invoke(command, SingletonHolder036.Invoke(deviceData));
            SingletonHolder113.Invoke(command, new DormakabaDataClass[] {config});

            var answer = HelperCommandExecutor.Call(this, command);
            return InstanceHolder091.Invoke(answer) == StringTable.LookupString(23233);
        }

        /// <summary>
        /// Drops the keyplan whose index equals keyplanIndex from the stored stream only; no
        /// command is sent to the device here.
        /// </summary>
        public bool RemoveKeyplan(int keyplanIndex)
        {
            // The stream is fetched by Holder021 using the same two deviceData values that the
            // send methods place on the command.
            var keyplanStream = Holder021.Call(this, DeviceDataAccessor.Invoke(deviceData), SingletonHolder036.Invoke(deviceData));
            // ToList gives a separate list, so the removal below is kept only because that list is
            // written back with StreamKeyPlanWriter.
            var keyplansList = StreamKeyPlanReader.Invoke(keyplanStream).ToList();
            // The keyplan index is cast to int to compare with the argument; for keyplanIndex 3,
            // the first keyplan whose index casts to 3 is chosen.
            var keyplanToRemove = keyplansList.Where(keyplan => (int) KeyplanHelper.GetKeyplanIndex(keyplan) == keyplanIndex).FirstOrDefault();
            // A missing keyplan counts as success, so repeated calls with the same index all
            // return true.
            if (keyplanToRemove == null)
            {
                //already not existing - maybe already removed
                return true;
            }

            // The element came from this same list, so Remove finds it.
            bool success = keyplansList.Remove(keyplanToRemove);
            StreamKeyPlanWriter.Invoke(keyplanStream, keyplansList);
            return true;
        }
        #endregion //Add Keyplan

        #region Add TimeProfile
        /// <summary>
        /// Decides by time profile index. For example, with timeProfile.Index 5: if the stored
        /// keyplan with keyplanInfo.Index has no profile with index 5, the profile is added through
        /// Holder112; otherwise the stored profile with index 5 is swapped out by
        /// ReplaceTimeProfile.
        /// </summary>
        public bool AddOrUpdateTimeProfileToKeyplan(DormakabaKeyplanInfo keyplanInfo, DormakabaTimeProfile timeProfile)
        {
            // TryGetValue keeps an unknown device key from throwing and just reports false.
            if (!clients.TryGetValue(DeviceDataAccessor.Invoke(deviceData), out DormakabaClient client))
            {
                return false;
            }

            // Unlike in WriteKeyplan, FirstOrDefault lets a missing stream end in false instead of
            // an exception.
            var keyplanStream =
                SingletonHolder123.Invoke(client).Where(IsSerialMatchForDevice).FirstOrDefault();
            if (keyplanStream == null)
            {
                //no keyplan SHOULD exist...?
                return false;
            }

            // Keyplans are matched here by the Index of their info, not by the GetKeyplanIndex
            // value used in the remove methods.
            var keyplan = StreamKeyPlanReader.Invoke(keyplanStream).Where(keyplanToCheck =>
                KeyplanHelper.GetKeyplanInfo(keyplanToCheck).Index == keyplanInfo.Index).FirstOrDefault();
            if (keyplan == null)
            {
                return false;
            }

            var timeprofile = KeyPlanTimeProfileList.Invoke(keyplan).Where(tpro =>
                TimeProfileInfoHelper.GetTimeProfileInfo(tpro).Index == timeProfile.Index)
                .FirstOrDefault();
            if (timeprofile == null)
            {
                //No timeprofiles to change - simple add
                return Holder112.Call(this, keyplanInfo, timeProfile);
            }
            //change
            return ReplaceTimeProfile(keyplan, timeProfile, timeprofile);
        }

        /// <summary>
        /// Builds a new keyplan that holds only the given time profile, named and numbered from
        /// keyplanInfo. It sends that keyplan with command entry 23692, the entry UpdateKeyplan
        /// uses, and leaves local streams untouched.
        /// </summary>
        public bool AddTimeProfileToKeyplan(DormakabaKeyplanInfo keyplanInfo, DormakabaTimeProfile timeProfile)
        {
            var keyplan = SingletonHolder043.Call();
            SingletonHolder116.Invoke(keyplan, InstanceHolder50.Invoke(keyplanInfo));
            KeyPlanNameBinder.Invoke(keyplan, Holder114.Invoke(keyplanInfo));
            InstanceHolder60.Invoke(keyplan, new List<DormakabaTimeProfile>() { timeProfile });
            var config = InstanceHolder064.Call();
            Holder138.Invoke(config, DeviceDataAccessor.Invoke(deviceData));
            SingletonHolder054.Invoke(config, SingletonHolder036.Invoke(deviceData));
            SingletonHolder119.Invoke(config, new List<DormakabaKeyPlan>() { keyplan });

            var command = SingletonHolder127.Call();
            Holder078.Invoke(command, StringTable.LookupString(23692));
            InstanceHolder126.Invoke(command, DeviceDataAccessor.Invoke(deviceData));
            InstanceHolder41.Invoke(command, SingletonHolder036.Invoke(deviceData));
            SingletonHolder113.Invoke(command, new[] {config} );

            var answer = HelperCommandExecutor.Call(this, command);
            return InstanceHolder091.Invoke(answer) == StringTable.LookupString(23233);
        }

        /// <summary>
        /// Edits the stored keyplan in place, then sends the whole keyplan, with every profile it
        /// now holds, using command entry 23623 as WriteKeyplan does.
        /// </summary>
        private bool ReplaceTimeProfile(DormakabaKeyPlan keyplan, DormakabaTimeProfile timeProfile, DormakabaTimeProfile timeProfileToRemove)
        {
            {
                // Returns false without sending anything if the old profile is not in the list.
                if (KeyPlanTimeProfileList.Invoke(keyplan).Remove(timeProfileToRemove) == false)
                {
                    return false;
                }
                // The list is changed before the send and stays changed whatever the answer is.
                KeyPlanTimeProfileList.Invoke(keyplan).Add(timeProfile);

                var config = InstanceHolder064.Call();
                Holder138.Invoke(config, DeviceDataAccessor.Invoke(deviceData));
                SingletonHolder054.Invoke(config, SingletonHolder036.Invoke(deviceData));
                SingletonHolder119.Invoke(config, new List<DormakabaKeyPlan>() { keyplan });

                var command = SingletonHolder127.Call();
                Holder078.Invoke(command, StringTable.LookupString(23623));
                InstanceHolder126.Invoke(command, DeviceDataAccessor.Invoke(deviceData));
                InstanceHolder41.Invoke(command, SingletonHolder036.Invoke(deviceData));
                SingletonHolder113.Invoke(command, new[] { config });

                var answer = HelperCommandExecutor.Call(this, command);
                return InstanceHolder091.Invoke(answer) == StringTable.LookupString(23233);
            }
        }

        /// <summary>
        /// A missing keyplan or profile returns true with nothing sent; only a missing stream
        /// returns false.
        /// </summary>
        public bool RemoveTimeProfileFromKeyplan(int keyplanIndex, int timeProfileIndex)
        {
            // KeyplanStreamLookup is called with false, and a null stream ends the call with
            // false.
            var keyplanStream = KeyplanStreamLookup.Call(this, false);
            if (keyplanStream == null)
            {
                return false;
            }

            //Find keyplan
            var keyplan = StreamKeyPlanReader.Invoke(keyplanStream).Where(keyplanToCheck => (int)
                KeyplanHelper.GetKeyplanIndex(keyplanToCheck) == keyplanIndex).FirstOrDefault();
            if (keyplan == null)
            {
                //already not existing - maybe already removed
                return true;
            }

            // The profile index is cast to int so it can be compared with timeProfileIndex.
            var timeprofile = KeyPlanTimeProfileList.Invoke(keyplan).Where(timepro =>
                (int)TimeProfileInfoHelper.GetTimeProfileInfo(timepro).Index == timeProfileIndex).FirstOrDefault();
            if (timeprofile == null)
            {
                //already not existing - maybe already removed
                return true;
            }

            // The profile is removed from the stored keyplan's own list first, so the keyplan
            // passed on below no longer holds it.
            bool removed = KeyPlanTimeProfileList.Invoke(keyplan).Remove(timeprofile);

            // Only the edited keyplan, in a new one-element list, goes to SingletonHolder022, and
            // that call's result becomes the method's result.
            bool success = SingletonHolder022.Call(this, new List<DormakabaKeyPlan> {keyplan});
            return success;
        }
        #endregion //Add TimeProfile

        #region Add TimePro
        /// <summary>
        /// Mirrors AddOrUpdateTimeProfileToKeyplan for time pros. The list is read through
        /// InstanceHolder16 and entries are matched by their TimeProInfoHelper index; a missing
        /// entry goes to TimeProAppender and a present one to ReplaceTimePro.
        /// </summary>
        public bool AddOrUpdateTimeProToKeyplan(DormakabaKeyplanInfo keyplanInfo, DormakabaTimePro timePro)
        {
            // Returns false early when the device key has no client, and likewise below when there
            // is no matching stream or keyplan.
            if (!clients.TryGetValue(DeviceDataAccessor.Invoke(deviceData), out DormakabaClient client))
            {
                return false;
            }

            var keyplanStream =
                SingletonHolder123.Invoke(client).Where(IsSerialMatchForDevice).FirstOrDefault();
            if (keyplanStream == null)
            {
                //no keyplan SHOULD exist...?
                return false;
            }

            var keyplan = StreamKeyPlanReader.Invoke(keyplanStream).Where(keyplanToCheck =>
                KeyplanHelper.GetKeyplanInfo(keyplanToCheck).Index == keyplanInfo.Index).FirstOrDefault();
            if (keyplan == null)
            {
                return false;
            }

            var timepro = InstanceHolder16.Invoke(keyplan).Where(tpro =>
                TimeProInfoHelper.GetTimeProInfo(tpro).Index == timePro.Index)
                .FirstOrDefault();
            if (timepro == null)
            {
                //No timepro to change - simple add
                return TimeProAppender.Call(this, keyplanInfo, timePro);
            }
            //change
            return ReplaceTimePro(keyplan, timePro, timepro);
        }

        /// <summary>
        /// Same as AddTimeProfileToKeyplan, except the single item is bound with
        /// KeyPlanTimeProBinder, so the new keyplan carries one time pro.
        /// </summary>
        public bool AddTimeProToKeyplan(DormakabaKeyplanInfo keyplanInfo, DormakabaTimePro timePro)
        {
            var keyplan = SingletonHolder043.Call();
            SingletonHolder116.Invoke(keyplan, InstanceHolder50.Invoke(keyplanInfo));
            KeyPlanNameBinder.Invoke(keyplan, Holder114.Invoke(keyplanInfo));
            KeyPlanTimeProBinder.Invoke(keyplan, new List<DormakabaTimePro>() { timePro });
            var config = InstanceHolder064.Call();
            Holder138.Invoke(config, DeviceDataAccessor.Invoke(deviceData));
            SingletonHolder054.Invoke(config, SingletonHolder036.Invoke(deviceData));
            SingletonHolder119.Invoke(config, new List<DormakabaKeyPlan>() { keyplan });

            var command = SingletonHolder127.Call();
            Holder078.Invoke(command, StringTable.LookupString(23692));
            InstanceHolder126.Invoke(command, DeviceDataAccessor.Invoke(deviceData));
            InstanceHolder41.Invoke(command, SingletonHolder036.Invoke(deviceData));
            SingletonHolder113.Invoke(command, new[] { config });

            var answer = HelperCommandExecutor.Call(this, command);
            return InstanceHolder091.Invoke(answer) == StringTable.LookupString(23233);
        }

        /// <summary>
        /// Follows the same remove, add, send order as ReplaceTimeProfile, applied to the list from
        /// InstanceHolder16.
        /// </summary>
        private bool ReplaceTimePro(DormakabaKeyPlan keyplan, DormakabaTimePro timePro, DormakabaTimePro timeProToRemove)
        {
            {
                // Returns false when the old time pro is missing, and no command is sent.
                if (InstanceHolder16.Invoke(keyplan).Remove(timeProToRemove) == false)
                {
                    return false;
                }
                // The new time pro goes to the end of the list, and the local keyplan keeps it
                // even if the answer below is not the success entry.
                InstanceHolder16.Invoke(keyplan).Add(timePro);

                var config = InstanceHolder064.Call();
                Holder138.Invoke(config, DeviceDataAccessor.Invoke(deviceData));
                SingletonHolder054.Invoke(config, SingletonHolder036.Invoke(deviceData));
                SingletonHolder119.Invoke(config, new List<DormakabaKeyPlan>() { keyplan });

                var command = SingletonHolder127.Call();
                Holder078.Invoke(command, StringTable.LookupString(23623));
                InstanceHolder126.Invoke(command, DeviceDataAccessor.Invoke(deviceData));
                InstanceHolder41.Invoke(command, SingletonHolder036.Invoke(deviceData));
                SingletonHolder113.Invoke(command, new[] { config });

                var answer = HelperCommandExecutor.Call(this, command);
                return InstanceHolder091.Invoke(answer) == StringTable.LookupString(23233);
            }
        }
        #endregion //Add TimePro
    }
}
