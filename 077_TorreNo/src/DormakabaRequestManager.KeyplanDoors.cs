/*
 * Makes door-level changes to keyplans and gateways, sending each change as an XML helper command
 * through SendXmlRequest and counting it a success only when the reply's returncode is "OK". The
 * removal methods first read the current state, either from GetUpdatedStream or from the clients
 * entry for deviceData.ClientName whose stream passes IsSerialMatch. They then edit the fetched
 * keyplan or gateway in place and push it back through TransferKeyplans or WriteGateway.
 * actuatorResultCache, keyed by actuator GUID, decides whether a door is sent as a keyplan config
 * transfer or as a direct add-key request. ApplyTimeProToKeyplanDoors collects the doors that use
 * a given time profile and resends each one through AddDoor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using Support;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TorreNo
{
    /// <summary>
    /// Handles the various integration Add, Update, Remove Requests
    /// </summary>
    public partial class DormakabaRequestManager
    {
        #region Methods



        /// <summary>
        /// Returns false only when no stream can be fetched; a missing keyplan or time profile
        /// returns true, since there is nothing to remove.
        /// </summary>
        public bool RemoveTimeProToKeyplan(int keyplanIndex, int timeProfileIndex)
        {

            var Stream = GetUpdatedStream(false);
            if (Stream == null)
            {
                return false;
            }


            var currentKeyplan =
                     Stream.KeyPlans.Where(x => x.Index == keyplanIndex).FirstOrDefault();

            if (currentKeyplan == null)
            {
                return true;
            }

            var currentTimePro = currentKeyplan.TimeProfiles.Where(x => x.Index == timeProfileIndex).FirstOrDefault();

            if (currentTimePro == null)
            {
                return true;
            }


            // The profile is dropped from the fetched keyplan in place, so the transfer below
            // sends that keyplan with only its remaining profiles.
            var ProRemoveResponse = currentKeyplan.TimeProfiles.Remove(currentTimePro);

            bool Result = TransferKeyplans(new List<DormakabaKeyPlan> { currentKeyplan });


            return Result;

        }

        /// <summary>
        /// Picks the command from the cached gateway state of the actuator. With no cache entry, or
        /// an entry without a known gateway or with a blank address, it sends a one-keyplan
        /// GATEWAY_CONFIG_TRANSFER_REQUEST on the main stream holding only this actuator. Otherwise
        /// it sends ADD_KEY_REQUEST with the actuator directly.
        /// </summary>
        public bool AddDoor(DormakabaActuator actuator, DormakabaKeyplanInfo keyplanInfo)
        {
            DormakabaHelperCommand command;

            if (!actuatorResultCache.TryGetValue(actuator.RealGUID, out (bool IsKnownGateway, string GatewayAddress) cachedEntry))
            {
                //No Gateway Address Known
                // Let's assume the user is using a Gateway.

                var newKeyplan = new DormakabaKeyPlan();
                newKeyplan.Name = keyplanInfo.Name;
                newKeyplan.Index = keyplanInfo.Index;
                newKeyplan.Actuators = new List<DormakabaActuator> { actuator };


                var newWhitelistConfig = new DormakabaWhitelistConfiguration();
                newWhitelistConfig.Client = deviceData.ClientName;
                newWhitelistConfig.Stream = deviceData.StreamName;
                newWhitelistConfig.KeyPlans = new List<DormakabaKeyPlan> { newKeyplan };


                var Request = new DormakabaHelperCommand();
                Request.Command = "GATEWAY_CONFIG_TRANSFER_REQUEST";
                Request.Client = deviceData.ClientName;
                Request.Stream = deviceData.StreamName;
                Request.CommandData = new[] { newWhitelistConfig };

                command = Request;
            }
            else if (!cachedEntry.IsKnownGateway || string.IsNullOrWhiteSpace(cachedEntry.GatewayAddress))
            {
                //Gateway Address is not Known.

                var newKeyplan = new DormakabaKeyPlan();
                newKeyplan.Name = keyplanInfo.Name;
                newKeyplan.Index = keyplanInfo.Index;
                newKeyplan.Actuators = new List<DormakabaActuator> { actuator };

                var newWhitelistConfig = new DormakabaWhitelistConfiguration();
                newWhitelistConfig.Client = deviceData.ClientName;
                newWhitelistConfig.Stream = deviceData.StreamName;
                newWhitelistConfig.KeyPlans = new List<DormakabaKeyPlan> { newKeyplan };


                var Request = new DormakabaHelperCommand();
                Request.Command = "GATEWAY_CONFIG_TRANSFER_REQUEST";
                Request.Client = deviceData.ClientName;
                Request.Stream = deviceData.StreamName;
                Request.CommandData = new[] { newWhitelistConfig };


                command = Request;
            }
            else
            {
                //Gateway Address Known
                var gatewayAddressToUse = cachedEntry.IsKnownGateway ? deviceData.GatewayStreamName : deviceData.StreamName;

                var newWhitelistConfig = new DormakabaWhitelistConfiguration();
                newWhitelistConfig.Client = deviceData.ClientName;
                newWhitelistConfig.Stream = gatewayAddressToUse;
                // Here the actuator goes straight into the configuration rather than inside a
                // keyplan, as in the transfer branches above.
                newWhitelistConfig.Actuators = new List<DormakabaActuator> { actuator };


                var Request = new DormakabaHelperCommand();
                Request.Command = "ADD_KEY_REQUEST";
                Request.Client = deviceData.ClientName;
                Request.Stream = gatewayAddressToUse;
                Request.CommandData = new[] { newWhitelistConfig };

                command = Request;
            }

            // Any returncode other than "OK" makes the add count as failed.
            return SendXmlRequest(command).result.returncode == "OK";
        }

        /// <summary>
        /// Removes the actuator from its keyplan, unless the cache marks it as on a known gateway,
        /// and then from the matching gateway in the client stream. The result combines both steps.
        /// </summary>
        public bool RemoveDoor(int keyplanIndex, Guid actuatorID)
        {
            var Stream = GetUpdatedStream(false);

            if (Stream == null)
            {
                return false;
            }

            if (!clients.TryGetValue(deviceData.ClientName, out var Client))
            {
                return false;
            }

            var ClientStream = Client.Streams.Where(IsSerialMatch).FirstOrDefault();

            if (ClientStream == null)
            {
                return false;
            }

            // A cache miss is treated like an actuator with no known gateway, so it takes the
            // keyplan path.
            var wasFoundInCache = actuatorResultCache.TryGetValue(actuatorID, out (bool IsKnownGateway, string GatewayAddress) cachedEntry);

            bool? wasUpdateSuccessful = null;
            // gatewayID is filled only from the keyplan actuator's Gateway below, so the gateway
            // step depends on the keyplan step having found the actuator.
            string gatewayID = "";
            // Cases: keyplan missing gives false and returns at once; keyplan found but actuator
            // absent gives true with no transfer; actuator found gives the TransferKeyplans
            // result.
            if (!wasFoundInCache || !cachedEntry.IsKnownGateway)
            {
                //Gateway Unknown
                var keyplan = Stream.KeyPlans.Where(x => x.Index == keyplanIndex).FirstOrDefault();
                wasUpdateSuccessful = keyplan != null;

                if(keyplan != null)
                {
                    var actuator = keyplan.Actuators.Where(x => x.RealGUID == actuatorID).FirstOrDefault();
                    wasUpdateSuccessful = true;
                    if (actuator != null)
                    {
                        // The gateway name is read before the actuator is removed, because it is
                        // needed afterwards to find the gateway.
                        gatewayID = actuator?.Gateway?.Name;
                        keyplan.Actuators.Remove(actuator);
                        wasUpdateSuccessful = TransferKeyplans(new List<DormakabaKeyPlan> { keyplan });
                    }
                }

  
                if (wasUpdateSuccessful.HasValue && !wasUpdateSuccessful.Value)
                {
                    return false;
                }
            }


            bool wasRemoveSuccesful = true;

            // If no gateway has this name, or the actuator is not on it, wasRemoveSuccesful stays
            // true and nothing is written.
            var knowngateway = ClientStream.Gateways.Where(x => x.Name == gatewayID).FirstOrDefault();

            if(knowngateway != null)
            {
                var actuator = knowngateway.Actuators.Where(x => x.RealGUID == actuatorID).FirstOrDefault();

                if(actuator != null)
                {
                    var ProRemovedResponse = knowngateway.Actuators.Remove(actuator);

                    wasRemoveSuccesful = WriteGateway(knowngateway);
                }
            }


           

            // When the keyplan step was skipped (null), only the gateway write counts. Example: a
            // transfer returning true and WriteGateway returning false gives false.
            return wasUpdateSuccessful.HasValue ?  wasUpdateSuccessful.Value & wasRemoveSuccesful : wasRemoveSuccesful;
        }

        /// <summary>
        /// Sends the whole list in one ACTUATOR_MEDIA_ADDED_REQUEST on the gateway stream, so the
        /// list succeeds or fails as a single unit.
        /// </summary>
        public bool UpdateGatewayDoorsUserMedia(List<DormakabaActuator> doors)
        {
            var whitelistConfig = new DormakabaActuatorWhitelist();
            whitelistConfig.Client = deviceData.ClientName;
            whitelistConfig.Actuators = doors.ToArray();


            var command = new DormakabaHelperCommand();
            command.Command = "ACTUATOR_MEDIA_ADDED_REQUEST";
            command.Client = deviceData.ClientName;
            command.Stream = deviceData.GatewayStreamName;
            command.CommandData = new[] { whitelistConfig };

            return SendXmlRequest(command).result.returncode == "OK";
        }

        /// <summary>
        /// Mirror of UpdateGatewayDoorsUserMedia that uses the media-removed command, also on the
        /// gateway stream.
        /// </summary>
        public bool RemoveUserMediaFromGatewayDoor(List<DormakabaActuator> doors)
        {
            var whitelistConfig = new DormakabaActuatorWhitelist();
            whitelistConfig.Client = deviceData.ClientName;
            whitelistConfig.Actuators = doors.ToArray();

            var command = new DormakabaHelperCommand();
            command.Command = "ACTUATOR_MEDIA_REMOVED_REQUEST";
            command.Client = deviceData.ClientName;
            command.Stream = deviceData.GatewayStreamName;
            command.CommandData = new[] { whitelistConfig };

            return SendXmlRequest(command).result.returncode == "OK";
        }

        /// <summary>
        /// Sends the given keyplans, as they stand, to the access stream in one gateway-config
        /// transfer, as AddDoor does for a single new keyplan.
        /// </summary>
        internal bool TransferKeyplans(List<DormakabaKeyPlan> keyplans)
        {
            var whitelistConfig = new DormakabaWhitelistConfiguration();
            whitelistConfig.Client = deviceData.ClientName;
            whitelistConfig.Stream = deviceData.StreamName;
            // Every keyplan in the list goes into a single configuration, so one "OK" reply covers
            // all of them.
            whitelistConfig.KeyPlans = keyplans;

            var Request = new DormakabaHelperCommand();
            Request.Command = "GATEWAY_CONFIG_TRANSFER_REQUEST";
            Request.Client = deviceData.ClientName;
            Request.Stream = deviceData.StreamName;
            Request.CommandData = new[] { whitelistConfig };

            return SendXmlRequest(Request).result.returncode == "OK";
        }

        // Only update doors if their timepros match the parameter. Returns false if any of the doors fail to update.
        internal bool ApplyTimeProToKeyplanDoors(DormakabaKeyplanInfo keyPlanInfo, DormakabaTimePro correctTimePro)
        {
            // A missing client or a stream with no serial match returns false before any door is
            // changed.
            if(!clients.TryGetValue(deviceData.ClientName, out var Client))
            {
                return false;
            }


            var ClientStream = Client.Streams.Where(IsSerialMatch).FirstOrDefault();

            if (ClientStream == null)
            {
                return false;
            }

            var doorsToUpdate = new List<DormakabaActuator>();

            // Changes for Keyplan
            var keyplan = ClientStream.KeyPlans.Where(x => x.Index == keyPlanInfo.Index).FirstOrDefault();
            if (keyplan != null)
            {
                foreach (var door in keyplan.Actuators)
                {
                    if (door.TimePro != null)
                    {
                        if (door.TimePro.Id == correctTimePro.Id)
                        {
                            door.TimePro = correctTimePro;
                            doorsToUpdate.Add(door);
                        }
                    }
                }
            }

            
            // Changes for gateway
            var strm = Client.Streams.Where(IsSerialMatch).FirstOrDefault();

            if(strm == null)
            {
                return false;
            }

            foreach (var gateway in strm.Gateways)

            {
                foreach (var door in gateway.Actuators)
                {
                    // Gateway actuators store the keyplan index as text. Removing "#panel" lets,
                    // for example, "12#panel" match keyplan Index 12.
                    if (door.KeyplanIndex.Replace("#panel", "") == keyPlanInfo.Index.ToString())
                    {
                        if (door.TimePro != null)
                        {
                            if (door.TimePro.Id == correctTimePro.Id)
                            {
                                door.TimePro = correctTimePro;
                                doorsToUpdate.Add(door);
                            }
                        }
                    }
                }
            }
           


            // Despite its name, HasUpdated records failure: it becomes true when any AddDoor call
            // returns false. The loop still tries the remaining doors.
            var HasUpdated = false;
            foreach (var door in doorsToUpdate)
            {
                // Each door goes through AddDoor, so its cache entry decides whether it is sent as
                // a config transfer or as an add-key request.
                if (!AddDoor(door, keyPlanInfo) )
                {
                    HasUpdated = true;
                }
            }

            if (HasUpdated)
            {
                // The log lists every collected door, not just the ones that failed.
                logger.WriteToLog(LogLevel.Error, $"TorreNo - Attempted to update keyplans & gateways to use Timepro #{correctTimePro.Index} - Failed to update doors. Affected doors: {string.Join(", ", doorsToUpdate.Select(x => x.LogicalName))}");
            }


            // Returns true when every resend succeeded, and also when no door matched.
            return !HasUpdated; // If we had no failed Loud negation.
        }

        #endregion
    }
}
