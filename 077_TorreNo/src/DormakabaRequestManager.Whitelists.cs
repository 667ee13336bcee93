using IXLAVO.Integration.Util;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TorreNo
{
    public partial class DormakabaRequestManager
    {
        /// <param name="doorId"></param>
        /// <param name="cluster"></param>
        /// <returns></returns>
        internal bool ClearUserFromDoors(int doorId, int cluster)
        {
            if (!clients.TryGetValue(deviceData.ClientName, out DormakabaClient? dormakabaClient))
            {
                return false;
            }
            DormakabaStream? dormakabaStream = dormakabaClient.Streams!.Where(IsSerialMatch).FirstOrDefault();
            if (dormakabaStream == null)
            {
                return false;
            }

            List<DormakabaActuator> dormakabaActuators = new List<DormakabaActuator>();
            var keyPlanStream = dormakabaStream.KeyPlans!.Where(keyPlan => keyPlan.Index == doorId).FirstOrDefault();
            if (keyPlanStream != null)
            {
                foreach (var actuator in keyPlanStream.Actuators!)
                {
                    if (actuator.TimePro != null)
                    {
                        if (actuator.TimePro.Index == cluster)
                        {
                            dormakabaActuators.Add(actuator);
                        }
                    }
                }
            }
            // A false result from ApplyWhitelist ends the method with false, and the gateway step
            // below runs only when it returns true.
            if (!ApplyWhitelist(dormakabaActuators))
            {
                return false;
            }

            var accessModelStream = dormakabaClient.Streams!.Where(IsNameMatch).FirstOrDefault();
            if (accessModelStream == null)
            {
                return false;
            }
            List<DormakabaActuator> dormakabaNMCs = new List<DormakabaActuator>();
            foreach (var mcUID in accessModelStream.Gateways!)
            {
                foreach (var actuator in mcUID.Actuators!)
                {
                    // Gateway actuators must match both the key plan index, compared as the
                    // decimal string of doorId, and the time-pro index; the key plan actuators
                    // above are matched by time-pro only.
                    if (actuator.KeyplanIndex == doorId.ToString())
                    {
                        if (actuator.TimePro != null)
                        {
                            if (actuator.TimePro.Index == cluster)
                            {
                                dormakabaNMCs.Add(actuator);
                            }
                        }
                    }
                }
            }
            return ApplyWhitelistToGateway(dormakabaNMCs);
        }

        /// <summary>
        /// Method used to grant a user Access to a list of doors.
        /// </summary>
        /// <param name="userCard"></param>
        /// <param name="doorsToAdd"> a list of tuple containing the key plan GUID, and a door/nmc ids being added to the user </param>
        /// <returns></returns>
        public UserMediaSyncResult AddUserToWhitelists(DormakabaUserMediaEntry userCard, List<(Guid, int, int)> doorsToAdd)
        {
            IntgerationServicesUtil.DebuggerBreakConditional();
            // A null client map fails the whole request up front, because BuildUpdateInfos would
            // otherwise throw while looking up the client.
            if (clients == null)
            {
                logger!.WriteToLog(LogLevel.Error, "configAndDeviceToReaderModuleMapping returned NULL");
                return UserMediaSyncResult.AllFailed;
            }
            List <ActuatorUserMediaUpdateInfo> actuatorsToUpdate = BuildUpdateInfos(doorsToAdd, false);
            return SyncAddedUserMedia(userCard, actuatorsToUpdate);
        }

        /// <summary>
        /// Remove a user from a list of doors
        /// </summary>
        /// <param name="cardCSN"></param>
        /// <param name="doorsToRemove"> a list of tuple containing the key plan GUID, and a door/nmc ids being removed from the user </param>
        /// <returns></returns>
        public UserMediaSyncResult RemoveUserFromWhitelists(string cardCSN, List<(Guid, int, int)> doorsToRemove)
        {
            IntgerationServicesUtil.DebuggerBreakConditional();
            if (clients == null)
            {
                logger!.WriteToLog(LogLevel.Error, "configAndDeviceToReaderModuleMapping returned NULL");
                return UserMediaSyncResult.AllFailed;
            }
            List<ActuatorUserMediaUpdateInfo> actuatorsToUpdate = BuildUpdateInfos(doorsToRemove, true);
            // Removal rebuilds the card from its serial number alone, since no other card data is
            // needed to take access away.
            DormakabaUserMediaEntry userCard = new DormakabaUserMediaEntry();
            userCard.CardId = cardCSN;
            return SyncUserMedia(userCard, actuatorsToUpdate);
        }


        #region shared helpers
        /// <summary>
        /// Throws when the client or either stream is missing; unresolvable doors are skipped
        /// rather than reported.
        /// </summary>
        private List<ActuatorUserMediaUpdateInfo> BuildUpdateInfos(List<(Guid, int, int)> doorsToUpdate, bool updateNMCAlways)
        {
            if (!clients.TryGetValue(deviceData.ClientName, out DormakabaClient? dormakabaClient))
            {
                throw new Exception($"unable to get client with name ${deviceData.ClientName} in the configMap.");
            }
            DormakabaStream? dormakabaStream = dormakabaClient.Streams!.Where(IsSerialMatchForActuator).FirstOrDefault();
            if (dormakabaStream == null)
            {
                throw new Exception($"unable to get stream with name ${deviceData.StreamName} in the configMap.");
            }
            DormakabaStream? dormakabaStream_Access = dormakabaClient.Streams!.Where(IsNameMatchForActuator).FirstOrDefault();
            if (dormakabaStream_Access == null)
            {
                throw new Exception($"unable to get stream with name ${deviceData.GatewayStreamName} in the configMap.");
            }

            List<ActuatorUserMediaUpdateInfo> actuatorsToUpdate = new List<ActuatorUserMediaUpdateInfo>();
            foreach (var tuple in doorsToUpdate)
            {
                // The cache, keyed by key plan GUID, decides the path: a missing entry or a false
                // flag resolves the door through the key plan, while a true flag resolves it
                // through the gateway whose module UID is the cached string.
                bool found = actuatorResultCache.TryGetValue(tuple.Item1, out (bool, string) errorDescription);
                var newResult = new ActuatorUserMediaUpdateInfo();
                DormakabaActuator? dormakabaActuator;

                // The third tuple item, the door/NMC id, is stored here and later becomes the
                // UserId of the per-actuator card copy.
                newResult.TimeProfileIndex = tuple.Item3.ToString();

                if (!found || !errorDescription.Item1)
                {
                    var keyPlan = dormakabaStream.KeyPlans!.Where(_keyPlan => _keyPlan.Index == tuple.Item2
                    ).FirstOrDefault();
                    if (keyPlan == null)
                    {
                        // Doors whose key plan, gateway or actuator cannot be resolved are dropped
                        // silently, so the returned list can be shorter than the input or empty.
                        continue;
                    }
                    dormakabaActuator = keyPlan.Actuators!.Where(actuator => actuator.RealGUID == tuple.Item1).FirstOrDefault();
                    if (dormakabaActuator == null)
                    {
                        continue; //error message is generated supsequently.
                    }
                    newResult.KeyplanIndex = keyPlan.Index.ToString();
                }
                else
                {
                    var gateway = dormakabaStream_Access.Gateways!.Where(_gateway => _gateway.Name == errorDescription.Item2
                    ).FirstOrDefault();
                    if (gateway == null)
                    {
                        continue;
                    }
                    dormakabaActuator = gateway.Actuators!.Where(actuator => actuator.RealGUID == tuple.Item1).FirstOrDefault();
                    if (dormakabaActuator == null)
                    {
                        continue; //error message is generated supsequently.
                    }
                }

                // For a cached mechanical component, or whenever this is not a removal, a new slim
                // actuator carrying only identity fields is sent instead of the configured
                // actuator; only a removal of a non-mechanical entry reuses the configured
                // actuator object.
                if (errorDescription.Item1 || !updateNMCAlways)
                {
                    newResult.Actuator = new DormakabaActuator
                    {
                        Slim = true,
                        LogicalName = dormakabaActuator.LogicalName,
                        GUID = dormakabaActuator.GUID,
                        GatewayIndex = dormakabaActuator.Gateway?.Index.ToString() ?? "",
                        KeyplanIndex = dormakabaActuator.KeyplanIndex,
                    };
                }
                else
                {
                    newResult.Actuator = dormakabaActuator;
                }

                // SyncAddedUserMedia writes into Whitelist with a null-forgiving access, so every
                // entry must leave here with a Whitelist object.
                if (newResult.Actuator!.Whitelist == null)
                {
                    newResult.Actuator.Whitelist = new DormakabaWhitelist();
                }

                // This flag is the grouping key in SyncAddedUserMedia: true entries go to the gateway
                // path, false entries to the whitelist command path.
                newResult.Joined = errorDescription.Item1;
    
                actuatorsToUpdate.Add(newResult);
            }
            return actuatorsToUpdate;
        }


        /// <summary>
        /// Manages batching insertions/updations of User Media so that NMCs are only updated once.
        /// </summary>
        /// <param name="userCard"></param>
        /// <param name="actuatorsToUpdate"></param>
        private UserMediaSyncResult SyncAddedUserMedia(DormakabaUserMediaEntry userCard, List<ActuatorUserMediaUpdateInfo> actuatorsToUpdate)
        {
            // Grouping by the mechanical flag gives at most two batches, so each target path
            // receives a single call however many doors are involved.
            var actuatorGroups = actuatorsToUpdate.GroupBy(actuatorUpdateinfo => actuatorUpdateinfo.Joined);
            // A batch that does not occur stays null, letting CombineSyncResults tell an absent
            // batch from a failed one.
            bool? firstBatchSuccess = null;
            bool? secondBatchSuccess = null;

            foreach (var actuatorGroup in actuatorGroups)
            {
                if (actuatorGroup.Key)
                {
                    foreach (var actuatorToUpdate in actuatorGroup)
                    {
                        // Each actuator gets its own deep copy because the copies receive
                        // different UserIds; sharing one entry would leave every actuator with the
                        // last id written.
                        var actuatorUserCard = Utilities.ObjectCloner.Clone(userCard);
                        actuatorUserCard.TimeProfileIndex = actuatorToUpdate.TimeProfileIndex;
                        // Gateway-bound entries carry the card in the UserMedia array, while the
                        // whitelist command path below uses the UserMediaEntries list.
                        actuatorToUpdate.Actuator!.Whitelist!.Entries = new DormakabaUserMediaEntry[] { actuatorUserCard };
                    }
                    firstBatchSuccess = ApplyWhitelistToGateway(actuatorGroup.Select(actuatorgroup => actuatorgroup.Actuator!).ToList());
                }
                else
                {
                    foreach (var actuatorToUpdate in actuatorGroup)
                    {
                        var actuatorUserCard = Utilities.ObjectCloner.Clone(userCard);
                        actuatorUserCard.TimeProfileIndex = actuatorToUpdate.TimeProfileIndex;
                        actuatorToUpdate.Actuator!.Whitelist!.UserMedia = new List<DormakabaUserMediaEntry> { actuatorUserCard };
                    }
                    secondBatchSuccess = SendWhitelistCommand(actuatorGroup.Select(actuatorgroup => actuatorgroup.Actuator!).ToList());
                }
            }
            return CombineSyncResults(firstBatchSuccess, secondBatchSuccess);
        }


        private bool SendWhitelistCommand(List<DormakabaActuator> actuators)
        {
            DormakabaWhitelistConfiguration commandParams = new DormakabaWhitelistConfiguration();
            commandParams.Client = deviceData.ClientName;
            commandParams.Stream = deviceData.StreamName;
            commandParams.Actuators = actuators;

            DormakabaHelperCommand arr = new DormakabaHelperCommand()
            {
                Client = deviceData.ClientName,
                Stream = deviceData.StreamName,
                Command = "GATEWAY_CONFIG_TRANSFER_REQUEST", // the same payload as ApplyWhitelist
                CommandData = new DormakabaDataClass[] { commandParams }
            };

            // Blocks on the dispatch task and counts only the OK result code as success.
            return SendXmlRequest(arr).result.returncode == "OK";
        }
        #endregion shared helpers

    }
}
