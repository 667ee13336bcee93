using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using System.Net.Mime;
using LogLevel = IXLAVO.Logging.LogLevel;


namespace TorreNo
{
    public partial class DormakabaRequestManager
    {
        /// <summary>
        /// Each actuator info falls into one of at most two groups, keyed on RequirePropertyUpdate.
        /// True means the media is added and the whole group is sent on the gateway stream. False
        /// means the media is removed and the group is sent on the keyplan stream. A group that is
        /// absent leaves its status null, and CombineSyncResults reads null as "not attempted"
        /// rather than as failed.
        /// </summary>
        private UserMediaSyncResult SyncUserMedia(
                                                                DormakabaUserMediaEntry media,
                                                                List<ActuatorUserMediaUpdateInfo> actuatorInfos)
        {
            // Group the actuator infos by the property to update. 
            var updatePropertyGroups = actuatorInfos.GroupBy(x => x.Joined);

            // Initilaize nullable bool for checking the status of both whitelist property update and keyplan request
            bool? whiteListSuccess = null;
            bool? keyplanSuccess = null;

            // Loop through the updatePropertyGroups
            foreach (var group in updatePropertyGroups)
            {
                // Get group requirePropertyUpdate value
                bool requirePropertyUpdate = group.Key;

                // Each group is sent in one request, so a single failure marks the whole group as
                // failed.
                if (requirePropertyUpdate)
                {
                    //loop through the itens in the group
                    foreach (var item in group)
                    {
                        // Add the media to the item's whitelist
                        item.Actuator.Whitelist.AddUserMedia(new[] { media });
                    }

                    // Update the whitelist
                    whiteListSuccess = ApplyWhitelistToGateway(group.Select(x => x.Actuator).ToList());

                }
                else
                {
                    //loop through the itens in the group
                    foreach (var item in group)
                    {
                        // Get the media in the item's UserMediaEntries list and remove it if it exist.
                        var mediaInActuator = item.Actuator.Whitelist.UserMedia
                                                           .Where(x => x.CardId == media.CardId)
                                                           .FirstOrDefault();

                        // Entries are matched by IdentifierValue only. Only the first match is
                        // removed, so any duplicates with the same identifier stay in the
                        // whitelist.
                        if (mediaInActuator != null)
                        {
                            item.Actuator.Whitelist.UserMedia.Remove(mediaInActuator);
                        }
                    }

                    // Send the keyplan update
                    keyplanSuccess = ApplyWhitelist(group.Select(x => x.Actuator).ToList());
                }
            }
            //Return UserMediaSyncResult base on the state of both property change requests. 
            return CombineSyncResults(whiteListSuccess, keyplanSuccess);
        }

        /// <summary>
        /// Same payload as ApplyWhitelistToGateway, except that the stream is
        /// KeyplanStreamReferenceAsString. The only success is a Success response code.
        /// </summary>
        private bool ApplyWhitelist(List<DormakabaActuator> actuators)
        {
            DormakabaWhitelistConfiguration whitelistConfig = new DormakabaWhitelistConfiguration
            {
                Client = deviceData.ClientName,
                Stream = deviceData.StreamName,
                Actuators = actuators
            };

            // Send the whitelist to the gateway
            DormakabaHelperCommand command = new DormakabaHelperCommand
            {
                Client = deviceData.ClientName,
                Stream = deviceData.StreamName,
                Command = "GATEWAY_CONFIG_TRANSFER_REQUEST", // sent with a 25260 ms message timeout, which the helper command does not carry
                CommandData = new DormakabaDataClass[1] { whitelistConfig }
            };

            return SendXmlRequest(command).result.returncode == "OK";
        }

        /// <summary>
        /// Sends the whitelist on the main gateway stream, StreamReferenceAsString.
        /// </summary>
        private bool ApplyWhitelistToGateway(List<DormakabaActuator> actuators)
        {
            DormakabaWhitelistConfiguration whitelistConfig = new DormakabaWhitelistConfiguration
            {
                Client = deviceData.ClientName,
                Stream = deviceData.GatewayStreamName,
                Actuators = actuators
            };

            // Send the whitelist to the gateway
            DormakabaHelperCommand command = new DormakabaHelperCommand
            {
                Client = deviceData.ClientName,
                Stream = deviceData.GatewayStreamName,
                Command = "GATEWAY_CONFIG_TRANSFER_REQUEST", // sent with a 25260 ms message timeout, which the helper command does not carry
                CommandData = new DormakabaDataClass[1] { whitelistConfig }
            };

            return SendXmlRequest(command).result.returncode == "OK";
        }

        private UserMediaSyncResult CombineSyncResults(bool? whitelistSuccess, bool? keyplanSuccess)
        {
            // Fails only when one request ran and returned false while the other failed or never
            // ran. When both ran and returned true, or a request that ran succeeded while the
            // other never ran, control falls through to AllSucceeded. When neither group existed
            // (both values null), the result is also AllSucceeded.
            if (!(whitelistSuccess.HasValue && whitelistSuccess.Value) || !(keyplanSuccess.HasValue && keyplanSuccess.Value))
            {
                if ((whitelistSuccess.HasValue && !whitelistSuccess.Value) && (keyplanSuccess.HasValue && !keyplanSuccess.Value))
                    return UserMediaSyncResult.AllFailed;
            }

            // Only the gateway whitelist request ran and it failed, so nothing was applied. Report
            // AllFailed, not GatewayFailed.
            if ((whitelistSuccess.HasValue && !whitelistSuccess.Value) && !keyplanSuccess.HasValue)
            {
                return UserMediaSyncResult.AllFailed;
            }
            if (!whitelistSuccess.HasValue && (keyplanSuccess.HasValue && !keyplanSuccess.Value))
            {
                return UserMediaSyncResult.AllFailed;
            }

            // From here the other request either succeeded or did not run. Example: whitelist
            // false and keyplan true gives GatewayFailed.
            if (whitelistSuccess.HasValue && !whitelistSuccess.Value)
            {
                return UserMediaSyncResult.GatewayFailed;
            }
            if (keyplanSuccess.HasValue && !keyplanSuccess.Value)
            {
                return UserMediaSyncResult.KeyplanFailed;
            }

            return UserMediaSyncResult.AllSucceeded;
        }

        public bool AddDoorToGateway(DormakabaActuator actuator)
        {
            // An actuator already in actuatorResultCache is treated as added, and no command is
            // sent. The cached value is not checked.
            if (actuatorResultCache.TryGetValue(actuator.RealGUID, out var result))
                return true;
            // Prepare gateway configuration
            DormakabaGateway gateway = new DormakabaGateway
            {
                IPAddress = actuator.Gateway.IPAddress,
                Index = actuator.Gateway.Index,
                Actuators = new List<DormakabaActuator>
                {
                    new DormakabaActuator
                    {
                        // Only IsNew, the button index and the door name go into the request. The
                        // gateway has no other actuators, so this is a request to add one door,
                        // not a full gateway write.
                        IsNew = true,
                        GatewayIndex = actuator.GatewayIndex,
                        LogicalName = actuator.LogicalName
                    }
                }
            };

            // Prepare command to update the gateway

            DormakabaWirelessConfiguration wirelessConfig = new DormakabaWirelessConfiguration
            {
                Client = deviceData.ClientName,
                Stream = deviceData.GatewayStreamName,
                Gateways = new List<DormakabaGateway> { gateway }
            };

            DormakabaHelperCommand command = new DormakabaHelperCommand
            {
                Command = "GATEWAY_CONFIG_TRANSFER_REQUEST", // sent with a 25331 ms message timeout, which the helper command does not carry
                Client = deviceData.ClientName,
                Stream = deviceData.GatewayStreamName,
                CommandData = new DormakabaDataClass[1] { wirelessConfig }
            };

            // send command to add the door to the gateway
            return SendXmlRequest(command).result.returncode == "OK";
        }

        public bool RemoveDoorFromGateway(int gatewayIndex, Guid actuatorID)
        {
            // Refreshes the gateway and actuator data first, so that clients and the stream
            // reflect the current state before the lookup.
            UpdateConfiguration();

            if (clients == null)
            {
                logger.WriteToLog(LogLevel.Debug, "No client registrations found, please login to the TorreNo");
                // Returns false rather than true because, without client data, it cannot be known
                // whether the door is still present.
                return false;
            }

            if (!clients.TryGetValue(deviceData.ClientName, out DormakabaClient client))
                return false;

            // There is only one stream for now so we get the first one
            DormakabaStream stream = (client.Streams).Where(IsNameMatch).FirstOrDefault();

            // if it;s null return false as it means all gateway missing
            if (stream == null)
                return false;

            // The gateway is looked up by GatewayId against the index that was passed in.
            DormakabaGateway gateway = (stream.Gateways).Where(
                g => g.Index == gatewayIndex).FirstOrDefault();

            if (gateway == null)
            {
                // When no gateway has that index, the cached entry for this actuator is used
                // instead. Its doorName is compared against gateway IpAddress.
                if (actuatorResultCache.TryGetValue(actuatorID, out (bool isRequested, string doorName) actuatorInAddQueue))
                {
                    gateway = stream.Gateways.Where(g => g.IPAddress == actuatorInAddQueue.doorName).FirstOrDefault();
                    // No matching gateway means there is nothing to remove, so the result is true.
                    if (gateway == null)
                        return true;
                }
                else
                    return true;
            }

            // Find the actuatorif they already have one in the list
            DormakabaActuator actuatorData = (gateway.Actuators).Where(x => x.RealGUID == actuatorID).FirstOrDefault();

            // If this actuator in this gateway is not found, that means it's been removed
            if (actuatorData == null)
                return true;

            // Remove it then send the update request
            gateway.Actuators.Remove(actuatorData);


            // send the change to the gateway
            bool success = WriteGateway(gateway);

            // Remove actuator from actuatorResultCache
            if (success && actuatorResultCache.TryGetValue(actuatorID, out var result))
            {
                // The cache entry is dropped only after a successful write. After a failure,
                // AddDoorToGateway still treats the door as added.
                actuatorResultCache.Remove(actuatorID);
            }

            return success;
        }

        /// <summary>
        /// Sends the gateway with its whole current Actuators list. Any actuator missing from that
        /// list is removed from the gateway. This is how RemoveDoorFromGateway deletes a door.
        /// </summary>
        public bool WriteGateway(DormakabaGateway gateway)
        {
            DormakabaWirelessConfiguration wirelessConfig = new DormakabaWirelessConfiguration
            {
                Client = deviceData.ClientName,
                Stream = deviceData.GatewayStreamName,
                Gateways = new List<DormakabaGateway> { gateway }
            };

            DormakabaHelperCommand command = new DormakabaHelperCommand
            {
                Client = deviceData.ClientName,
                Stream = deviceData.GatewayStreamName,
                Command = "GATEWAY_CONFIG_TRANSFER_REQUEST", // sent with a 25722 ms message timeout, which the helper command does not carry
                CommandData = new DormakabaDataClass[1] { wirelessConfig }
            };

            return SendXmlRequest(command).result.returncode == "OK";
        }

        /// <summary>
        /// The unlock time is passed through as a string, unparsed. Action "Temporary" is the
        /// open-once order.
        /// </summary>
        public bool SendDoorOpenOnceCommand(string doorName, string keyplanID, string timeToUnlockInSeconds, string gatewayIP)
        {
            DormakabaOrder order = new DormakabaOrder
            {
                Command = "Temporary",
                Subcommand = "POST",
                Extension = timeToUnlockInSeconds,
                GID = gatewayIP,
                DID = doorName,
                AlternativeID = keyplanID
            };

            return WriteOrderDirectForDoor(order);
        }

        /// <summary>
        /// Unlike SendDoorOpenOnceCommand, no unlock time is set here, so the door stays in unlock
        /// mode.
        /// </summary>
        public bool SendDoorUnlockModeCommand(string doorName, string keyplanID, string gatewayIP)
        {
            DormakabaOrder order = new DormakabaOrder
            {
                Command = "Unlock",
                Subcommand = "POST",
                DID = doorName,
                GID = gatewayIP,
                AlternativeID = keyplanID
            };

            return WriteOrderDirectForDoor(order);
        }

        /// <summary>
        /// "Shutdown" is the lockdown order. It takes the same addressing fields as the unlock
        /// command.
        /// </summary>
        public bool SendDoorLockShutdownModeCommand(string doorName, string keyplanID, string gatewayIP)
        {
            DormakabaOrder order = new DormakabaOrder
            {
                Command = "Shutdown",
                Subcommand = "POST",
                DID = doorName,
                GID = gatewayIP,
                AlternativeID = keyplanID
            };

            return WriteOrderDirectForDoor(order);
        }
    }
}
