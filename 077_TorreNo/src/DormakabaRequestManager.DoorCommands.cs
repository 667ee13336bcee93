/*
 * Builds door operation-mode orders and parameter-pull orders. Each order goes into a helper
 * command that carries the device's client name and gateway stream name, and that command is
 * posted through the shared HTTP request manager. An answer counts as success only when its return
 * code is "ACK". The door methods differ only in the subcommand and the optional Extension.
 * WriteParameterDownload first finds the client in the shared clients dictionary and its stream
 * through deviceData. It then sends one order per gateway in two passes and logs failures instead
 * of stopping.
 */
namespace TorreNo
{
    using System;
    using System.CodeDom;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using IXLAVO.Integration.Util;
    using IXLAVO.Util;
    using Support;

    public partial class DormakabaRequestManager
    {
        /// <summary>
        /// Sends Subcommand "0" with no Extension. The gateway IP is placed in GID and the keyplan
        /// ID in AlternativeID. Returns true only when the helper answers "ACK".
        /// </summary>
        public bool SendDoorNormalOperationModeCommand(string doorName, string keyplanID, string gatewayIP)
        {
            DormakabaOrder dormakabaOrder = new DormakabaOrder()
            {
                Command = "SetDoorOperationMode", 
                DID = doorName, 
                GID = gatewayIP, 
                Subcommand = "0", 
                AlternativeID = keyplanID
            };
            return WriteOrderDirectForDoor(dormakabaOrder);
        }

        /// <summary>
        /// Sends Subcommand "1" and passes the timeout string unchanged in Extension, so "30" goes
        /// out as "30". No parsing or range check is done here; the caller must supply a value the
        /// receiver accepts.
        /// </summary>
        public bool SendDoorUnlockWithTimeoutModeCommand(string doorName, string keyplanID, string timeToUnlockInSeconds, string gatewayIP)
        {
            DormakabaOrder dormakabaOrder = new DormakabaOrder()
            {
                Command = "SetDoorOperationMode", 
                DID = doorName, 
                GID = gatewayIP, 
                Subcommand = "1", 
                Extension = timeToUnlockInSeconds, 
                AlternativeID = keyplanID
            };
            return WriteOrderDirectForDoor(dormakabaOrder);
        }

        /// <summary>
        /// Builds exactly the same order as SendDoorUnlockWithTimeoutModeCommand: Subcommand "1"
        /// with the timeout string in Extension.
        /// </summary>
        public bool SendDoorLockShutdownWithTimeoutModeCommand(string doorName, string keyplanID, string timeToUnlockInSeconds, string gatewayIP)
        {
            DormakabaOrder dormakabaOrder = new DormakabaOrder()
            {
                Command = "SetDoorOperationMode", 
                DID = doorName, 
                GID = gatewayIP, 
                Subcommand = "1", 
                Extension = timeToUnlockInSeconds, 
                AlternativeID = keyplanID
            };
            return WriteOrderDirectForDoor(dormakabaOrder);
        }

        /// <summary>
        /// Client and Stream come from deviceData, not from the order, so every order sent this way
        /// goes to the current device's client and gateway stream. Any return code other than "ACK"
        /// yields false. The answer and its result are read without null checks.
        /// </summary>
        public bool WriteOrderDirectForDoor(DormakabaOrder command)
        {
            DormakabaHelperCommand helperCommand = new DormakabaHelperCommand()
            {
                Command = "DataTransferError", 
                Client = deviceData.ClientName, 
                Stream = deviceData.GatewayStreamName, 
                CommandData = new DormakabaDataClass[] { command }
            };
            // A single order is sent per request; CommandData always holds exactly one element
            // here.
            var answer = SendXmlRequest(helperCommand);
            return answer.result.returncode == "ACK";
        }

        public void WriteParameterDownload()
        {
            DormakabaClient dormakabaClient;
            // Clients are looked up by deviceData.ClientName. If no client matches, an error is
            // logged and nothing is sent to any gateway.
            if (!clients.TryGetValue(deviceData.ClientName, out dormakabaClient))
            {
                logger.WriteToLog(IXLAVO.Logging.LogLevel.Error, "Could not write parameter download commands for client as client doesn't exist. Client name = " + deviceData.ClientName + ".");
                return;
            }

            // Takes the first stream whose StreamName equals deviceData.GatewayStreamName.
            // string.Equals is ordinal and case-sensitive, so "Main" does not match "main".
            var stream = dormakabaClient.Streams.FirstOrDefault(IsNameMatchForStream);
            if (stream == null)
            {
                logger.WriteToLog(IXLAVO.Logging.LogLevel.Error, "Could not write parameter download command for client " + deviceData.ClientName + " as the client stream does not exist. Client name = " + deviceData.ClientName + ".");
                return;
            }

            // Sends one PULL_PARAM_EVENT order per gateway. GID is the gateway's Index as text, so
            // index 3 becomes "3", and DID and Subcommand are empty. A non-ACK answer is only
            // logged and the loop moves on, so later gateways are still contacted. The method
            // returns nothing, so callers cannot see any failure.
            foreach (var gateway in stream.Gateways)
            {
                var order = new DormakabaOrder()
                {
                    Command = "PULL_PARAM_EVENT", 
                    Subcommand = "", 
                    DID = "", 
                    AlternativeID = StringTable.LookupString(12490), 
                    GID = gateway.Index.ToString(), 
                    Data = "0", 
                    Extension = "0"
                };
                var helperCommand = new DormakabaHelperCommand()
                {
                    Command = "DataTransferError", 
                    Client = deviceData.ClientName, 
                    Stream = deviceData.GatewayStreamName, 
                    CommandData = new DormakabaDataClass[] { order }
                };
                var answer = SendXmlRequest(helperCommand);
                if (answer.result.returncode != "ACK")
                {
                    logger.WriteToLog(IXLAVO.Logging.LogLevel.Error, "Dormakaba could not get an ack back from gateway " + gateway.Name + " with host ip " + gateway.IPAddress + StringTable.LookupString(26565) + stream.StreamName + ". This is likely cause the wrond command was sent to the gateway or something broke down on the dormakaba CU and it is crashing.");
                }
            }

            // This second pass sends the same order to every gateway again; it differs from the
            // first pass only in the log wording. If the stream has no gateways, neither pass
            // sends anything.
            foreach (var gateway in stream.Gateways)
            {
                var order = new DormakabaOrder()
                {
                    Command = "PULL_PARAM_EVENT", 
                    Subcommand = "", 
                    DID = "", 
                    AlternativeID = StringTable.LookupString(12490), 
                    GID = gateway.Index.ToString(), 
                    Data = "0", 
                    Extension = "0"
                };
                var helperCommand = new DormakabaHelperCommand()
                {
                    Command = "DataTransferError", 
                    Client = deviceData.ClientName, 
                    Stream = deviceData.GatewayStreamName, 
                    CommandData = new DormakabaDataClass[] { order }
                };
                var answer = SendXmlRequest(helperCommand);
                if (answer.result.returncode != "ACK")
                {
                    logger.WriteToLog(IXLAVO.Logging.LogLevel.Error, "Dormakaba could not get an ack back from actuator " + gateway.Name + " with host ip " + gateway.IPAddress + StringTable.LookupString(26565) + stream.StreamName + ". This is likely cause the wrond command was sent to the actuator or something broke down on the dormakaba CU and it is crashing.");
                }
            }
        }

        /// <summary>
        /// Posts the command as the request body to "/helperdata" with an empty query collection
        /// and deserializes the reply as a DormakabaHelperAnswer. Every send in this class goes
        /// through this method.
        /// </summary>
        public DormakabaHelperAnswer SendXmlRequest(DormakabaHelperCommand command)
        {
            return httpRequestManager.SendHttpPostRequest<DormakabaHelperAnswer>("/helperdata", new NameValueCollection(), command);
        }

        /// <summary>
        /// Predicates whose names contain "Serial" compare a stream's StreamName with
        /// deviceData.StreamName. Equals is called on StreamName, so a stream with a null name
        /// throws instead of returning false.
        /// </summary>
        private bool IsSerialMatch(DormakabaStream stream)
        {
            return stream.StreamName.Equals(deviceData.StreamName);
        }

        /// <summary>
        /// Predicates whose names contain "Name" compare against deviceData.GatewayStreamName
        /// instead. WriteParameterDownload uses IsNameMatchForStream to find the gateway stream.
        /// </summary>
        private bool IsNameMatch(DormakabaStream stream)
        {
            return stream.StreamName.Equals(deviceData.GatewayStreamName);
        }

        private bool IsSerialMatchForGateway(DormakabaStream stream)
        {
            return stream.StreamName.Equals(deviceData.StreamName);
        }

        private bool IsNameMatchForGateway(DormakabaStream stream)
        {
            return stream.StreamName.Equals(deviceData.GatewayStreamName);
        }

        private bool IsSerialMatchForDevice(DormakabaStream stream)
        {
            return stream.StreamName.Equals(deviceData.StreamName);
        }

        private bool IsSerialMatchForActuator(DormakabaStream stream)
        {
            return stream.StreamName.Equals(deviceData.StreamName);
        }

        private bool IsNameMatchForActuator(DormakabaStream stream)
        {
            return stream.StreamName.Equals(deviceData.GatewayStreamName);
        }

        private bool IsNameMatchForStream(DormakabaStream stream)
        {
            return stream.StreamName.Equals(deviceData.GatewayStreamName);
        }

        /// <summary>
        /// The static delegate fields start as null until something assigns them. Each instance
        /// method returns a single property of its argument. Selectors is one shared instance whose
        /// methods can be bound to those fields.
        /// </summary>
        [Serializable]
        internal sealed class LambdaCache
        {
            public static Func<DormakabaClient, string> cachedClientName;

            public static Func<DormakabaGateway, IEnumerable<DormakabaActuator>> cachedActuatorSelector;

            public static Func<DormakabaActuator, string> cachedActuatorName;

            public static Func<ActuatorUserMediaUpdateInfo, bool> cachedIsAddition;

            public static Func<ActuatorUserMediaUpdateInfo, DormakabaActuator> cachedAddSelector;

            public static Func<ActuatorUserMediaUpdateInfo, DormakabaActuator> cachedRemoveSelector;

            public static Func<ActuatorUserMediaUpdateInfo, bool> cachedIsAdditionForUpdate;

            public static Func<ActuatorUserMediaUpdateInfo, DormakabaActuator> cachedAddSelectorForUpdate;

            public static Func<ActuatorUserMediaUpdateInfo, DormakabaActuator> cachedRemoveSelectorForUpdate;

            public static readonly LambdaCache Selectors = new LambdaCache();

            internal string GetClientName(DormakabaClient client)
            {
                return client.ClientName;
            }

            internal IEnumerable<DormakabaActuator> GetActuators(DormakabaGateway gateway)
            {
                return gateway.Actuators;
            }

            internal string GetActuatorName(DormakabaActuator actuator)
            {
                return actuator.LogicalName;
            }

            /// <summary>
            /// Joined marks an update as an addition. The add and remove selectors both return the
            /// same Actuator, so the Joined predicate alone tells which list an actuator belongs
            /// in.
            /// </summary>
            internal bool IsAddition(ActuatorUserMediaUpdateInfo info)
            {
                return info.Joined;
            }

            internal DormakabaActuator ToAddedActuator(ActuatorUserMediaUpdateInfo info)
            {
                return info.Actuator;
            }

            internal DormakabaActuator ToRemovedActuator(ActuatorUserMediaUpdateInfo info)
            {
                return info.Actuator;
            }

            /// <summary>
            /// Same logic as IsAddition, ToAddedActuator and ToRemovedActuator, kept separately for
            /// the update delegates.
            /// </summary>
            internal bool IsAdditionForUpdate(ActuatorUserMediaUpdateInfo info)
            {
                return info.Joined;
            }

            internal DormakabaActuator ToAddedActuatorForUpdate(ActuatorUserMediaUpdateInfo info)
            {
                return info.Actuator;
            }

            internal DormakabaActuator ToRemovedActuatorForUpdate(ActuatorUserMediaUpdateInfo info)
            {
                return info.Actuator;
            }
        }

        /// <summary>
        /// Carries the owning manager and a key plan ID so that its methods can serve as
        /// one-argument predicates that still see that state. The manager must be set before
        /// IsSerialMatch is called.
        /// </summary>
        private sealed class DoorFilterContext
        {
            public DormakabaRequestManager manager;

            public string keyPlanId;

            internal bool IsSerialMatch(DormakabaStream stream)
            {
                return stream.StreamName.Equals(manager.deviceData.StreamName);
            }

            /// <summary>
            /// Compares the key plan's Index rendered as text with keyPlanId. Index 5 matches "5"
            /// but not "05" or " 5", and a null keyPlanId never matches.
            /// </summary>
            internal bool IsMatchingKeyPlan(DormakabaKeyPlan keyPlan)
            {
                return keyPlan.Index.ToString().Equals(keyPlanId);
            }
        }

        private sealed partial class KeyPlanFilter
        {
            /// <summary>
            /// Holds the key plan ID as an int, unlike the string keyPlanId used in
            /// DoorFilterContext.
            /// </summary>
            public int TargetKeyPlanId;
        }
    }
}
