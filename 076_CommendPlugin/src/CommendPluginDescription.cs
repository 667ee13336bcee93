/*
 * Connects the host to intercom devices over TCP. It reports what the devices send as host events
 * and sends commands back to them. Initialize must run first, because every static handler reaches
 * the host through HostInterface. BeginPersistedConnection records each device in static maps and
 * connects it. A failed connect or a lost socket moves the record to a retry list, which a static
 * timer drains. Event handlers only know the server address, so they find the device through the
 * address-to-ID map. InvokeCommand builds a command string, and SendData sends it over the
 * device's persistent connection or over a temporary one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace CommendPlugin
{

    /// <summary>
    /// Acts as the plugin description, the persisted-connection manager and the command provider at
    /// once. All connection state is static, so every instance shares it.
    /// </summary>
    public class CommendPluginDescription : ICommandProvider, IPersistedConnection, IPluginDescription
    {
        private const int VersionNumber = 4;
        private const int BuildNumber = 8;

        #region IPluginDescription Members/Constructor/Destructor

        /// <summary>
        /// Constructor Logic
        /// </summary>
        public CommendPluginDescription()
        {
        }

        /// <summary>
        /// Static so the static TCP event handlers and the timer callback can reach the host. It
        /// stays null until Initialize runs.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }


        public Guid PluginId
        {
            // A new Guid is built on each call, but always from the same constant, so the plugin's
            // identity is stable.
            get { return new Guid("46A52EB5-1BE2-45f2-98A2-2871B419BA4F"); }
        }

        public string PluginName
        {
            // Prefixes the name taken from the executing assembly's file location.
            get { return "Commend Plugin (" + BaseHelper.GetAssemblyName(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// Must be called before any connection is begun, since ConnectClient, the event handlers
        /// and Tick all dereference HostInterface.
        /// </summary>
        public void Initialize(IHostInterface hostInterface)
        {
            HostInterface = hostInterface;
            // Also publishes this instance through Global.Plugin.
            Global.Plugin = this;
        }

        public DeviceType RetrieveNewDeviceType()
        {
            return DeviceType.Intercom;
        }


        /// <summary>
        /// Called when the plugin is being unloaded
        /// </summary>
        public void Unload()
        {
        }

        public Type RetrieveEditorType(DeviceInfo context)
        {
            // Only intercom devices get an editor; every other device type gets null.
            if (context.DeviceType == DeviceType.Intercom)
            {
                return typeof (ctlEditIntercomData);
            }

            return null;
        }

        public string SerializePluginObject(object data)
        {
            // Only connection details and commands are serialized, each as its own declared type;
            // any other object gives null.
            if (data is IntercomConnectionDetails)
            {
                return IntegrationSerializeHelper.SerializeItem<IntercomConnectionDetails>(data as IntercomConnectionDetails);
            }
            else if (data is BaseCommand)
            {
                return IntegrationSerializeHelper.SerializeItem<BaseCommand>(data as BaseCommand);
            }

            return null;
        }

        public IDeviceConnection CreateDeviceConnection(DeviceInfo cameraInfo)
        {
            //not used
            return null;
        }

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            //not used
            return null;
        }

        #endregion

        /// <summary>
        /// One record per persisted device, holding its login details, its live TcpIO and which
        /// incoming streams it listens to.
        /// </summary>
        private class PluginConnection
        {
            public Guid Id { get; set; }
            public string Name { get; set; }
            public IntercomConnectionDetails LoginDetails { get; set; }
            public DeviceInfo DeviceInfo { get; set; }
            public TcpIO TcpIO { get; set; }
            public bool MonitorData { get; set; }
            public bool MonitorChallenges { get; set; }

            /// <summary>
            /// Two records are equal when their IP addresses match, whatever their IDs.
            /// retryLosses.Contains uses this, so two devices at the same address count as one
            /// pending retry.
            /// </summary>
            public override bool Equals(object obj)
            {
                PluginConnection castObj = obj as PluginConnection;
                if (castObj == null)
                {
                    return false;
                }

                // Assumes LoginDetails and its IPAddress are set on both records; a record without
                // them throws here.
                return castObj.LoginDetails.IPAddress.Equals(this.LoginDetails.IPAddress);
            }

            public override int GetHashCode()
            {
                // Hashes on the IP address only, to stay consistent with Equals.
                return this.LoginDetails.IPAddress.GetHashCode();
            }
        }

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Non-intercom devices are ignored without being registered.
            if (device.DeviceType != DeviceType.Intercom)
                return;


            // The device is registered with the host before the duplicate check, so a repeated
            // call still re-registers it.
            HostInterface.RegisterDevice(device);

            // The device's CommunicationsSettings hold the serialized connection details: the
            // address, the port and which streams to monitor.
            IntercomConnectionDetails loginDetails = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(device.CommunicationsSettings);


            // A device that already has an active record is not connected a second time. One that
            // is only waiting in the retry list passes this check.
            if (listenerDescriptions.ContainsKey(device.ID))
            {
                return;
            }

            PluginConnection newDescription = new PluginConnection();
            newDescription.LoginDetails = loginDetails;
            newDescription.Name = device.FullName;
            newDescription.DeviceInfo = device;
            newDescription.Id = device.ID;

            newDescription.MonitorData = loginDetails.MonitorData;
            newDescription.MonitorChallenges = loginDetails.MonitorChallenges;

            // The record is stored before connecting, because InitiateReconnect only queues
            // devices that are present in listenerDescriptions.
            listenerDescriptions[newDescription.Id] = newDescription;

            // Maps the address back to the device ID, because TcpIO events carry only the server
            // address. A second device at the same address overwrites the first mapping.
            serversByPersistedId[newDescription.LoginDetails.IPAddress] = newDescription.Id;

            // A failed first attempt goes through the same retry path as a dropped connection: the
            // device is marked in error and the timer retries it.
            if(!ConnectClient(newDescription))
            {
                InitiateReconnect(newDescription);
            }
        }

        /// <summary>
        /// Builds a fresh TcpIO on every call, so each retry gets a new client. Returns true only
        /// if subscribing, connecting and notifying the host all finish without an exception.
        /// </summary>
        static bool ConnectClient(PluginConnection description)
        {
            bool result = false;

            try
            {
                // Initiate client
                description.TcpIO = new TcpIO();

                // Handlers are attached before Connect so that anything raised while connecting is
                // already routed.
                if (description.MonitorData)
                {
                    // Assign method to new data event
                    description.TcpIO.NewDataReceived += ClientNewDataEvent;
                }

                if (description.MonitorChallenges)
                {
                    description.TcpIO.NewChallengeReceived += ClientNewChallengeEvent;
                }

                // Assign method to error event
                description.TcpIO.ClientError += ClientErrorEvent;
                // A failure here is caught below, the device is set to Error with the exception
                // message, and false is returned.
                description.TcpIO.Connect(description.LoginDetails.IPAddress, description.LoginDetails.Port);
                // Set after the connection is opened: 10000, presumably in milliseconds.
                description.TcpIO.SendIdleInterval = 10000;

                HostInterface.CreateEvent(new Event("Commend Call Point Device", new List<DeviceInfo>(), EventCategory.Information));

                HostInterface.StateChange(description.Id, DeviceState.Active, "Active");

                result = true;
            }
            catch (Exception ex)
            {
                HostInterface.LogEvent(LoggingLevel.Error, String.Format("Error initializing commend device connection: {0}", ex.Message));
                // The exception message becomes the device's state text in the host.
                HostInterface.StateChange(description.Id, DeviceState.Error, ex.Message);
            }

            return result;
        }


        /// <summary>
        /// Handles both places a device can be. An active device is disconnected and dropped from
        /// both maps. A device waiting for reconnection is only taken off the retry list.
        /// </summary>
        public void StopPersistedConnection(Guid deviceId)
        {
            PluginConnection description;
            if (listenerDescriptions.TryGetValue(deviceId, out description))
            {
                // Close connection and destroy client
                CloseConnection(description);
                // The address mapping is removed here so that late socket events for this address
                // are ignored by the handlers.
                serversByPersistedId.Remove(description.LoginDetails.IPAddress);
                listenerDescriptions.Remove(deviceId);
            }
            else
            {
                //check to see if it is in our retry lost connection list
                lock (retryLock)
                {
                    // Matches by device ID, not by the IP-based Equals, so only this device's
                    // pending retries are dropped.
                    retryLosses.RemoveAll( x => x.DeviceInfo.ID.Equals(deviceId));
                }
            }

        }

        #region BaseFunctions

        /// <summary>
        /// Assumes TcpIO was assigned by ConnectClient; a record that never reached ConnectClient
        /// would throw here.
        /// </summary>
        static void CloseConnection(PluginConnection description)
        {
            // Close connection and destroy client
            description.TcpIO.Disconnect();
        }

        /// <summary>
        /// Active connections by device ID. Only a successful connect or a retry adds to it;
        /// InitiateReconnect and StopPersistedConnection remove from it.
        /// </summary>
        static Dictionary<Guid, PluginConnection> listenerDescriptions = new Dictionary<Guid, PluginConnection>();
        /// <summary>
        /// Server address to device ID, used by the event handlers. Entries remain while a device
        /// waits for reconnection, so its errors and challenges still resolve.
        /// </summary>
        static Dictionary<String, Guid> serversByPersistedId = new Dictionary<string, Guid>();
        /// <summary>
        /// Records waiting for reconnection. Every change to it is made under retryLock, because
        /// Tick runs on a timer thread.
        /// </summary>
        static List<PluginConnection> retryLosses = new List<PluginConnection>();
        static object retryLock = new object();


        /// <summary>
        /// Created with an infinite due time, so it does not fire until InitiateReconnect first
        /// arms it. After that it keeps firing every 60000 ms.
        /// </summary>
        static Timer timer = new Timer(Tick, null, Timeout.Infinite, 60000);

        /// <summary>
        /// Moves a connection from active to retry. A device that is no longer active is skipped,
        /// so a stopped or already queued device is not queued again.
        /// </summary>
        static void InitiateReconnect(PluginConnection description)
        {
            if (!listenerDescriptions.ContainsKey(description.Id))
                return;

            HostInterface.StateChange(description.Id, DeviceState.Error, "Connection lost");

            HostInterface.CreateEvent(new Event(String.Format("Commend Client were closed, attempting reconnect on {0}", description.Name), new List<DeviceInfo>(), EventCategory.Error));

            // Taking the record out of listenerDescriptions means later error events for the same
            // address find no active record and do not queue it twice.
            listenerDescriptions.Remove(description.Id);

            //add it to our resolve list
            lock (retryLock)
            {
                if (!retryLosses.Contains(description))
                {
                    retryLosses.Add(description);
                }
            }

            
            // Rearms the timer with the first attempt 10000 ms from now and then every 60000 ms.
            // Each lost connection pushes the next attempt back to 10 s.
            timer.Change(10000, 60000);
        }

        /// <summary>
        /// Runs on a timer thread and tries every pending connection once per tick. Devices that
        /// succeed become active again; failures stay queued for the next tick.
        /// </summary>
        static void Tick(object state)
        {
            // Works on a snapshot so ConnectClient can run without holding retryLock while the
            // list is modified.
            List<PluginConnection> tempRetry = retryLosses.ToList();
            foreach(PluginConnection desc in tempRetry)
            {
                // ConnectClient reports its own failure to the host, so a failed device only waits
                // for the next tick.
                if (ConnectClient(desc))
                {
                    lock (retryLock)
                    {
                        retryLosses.Remove(desc);
                    }

                    // Restoring the record lets SendData, the challenge handler and error handling
                    // find the device again.
                    listenerDescriptions[desc.Id] = desc;

                    HostInterface.CreateEvent(new Event(String.Format("Commend Client re-connection success {0}", desc.Name), new List<DeviceInfo>(), EventCategory.Information));
                }
            }
        }

        #endregion

        #region Event Functions


        // Called from main method when client received data
        static void ClientErrorEvent(object sender, TcpIO.ClientErrorEventArgs e)
        {
            // Resolves the device from the address carried by the event. Errors from an unknown or
            // removed address are dropped silently.
            Guid deviceGuid;

            //find global version of the plugin first
            if (!serversByPersistedId.TryGetValue(e.Server, out deviceGuid))
            {
                return;
            }

            var eventString = "Close socket:" + e.Error;

            List<DeviceInfo> affected = new List<DeviceInfo>();
            // The affected device is described only by its ObjectID, which is enough to tie the
            // host event to it.
            var di = new DeviceInfo();
            di.ObjectID = deviceGuid;
            affected.Add(di);

            HostInterface.CreateEvent(new Event(eventString, affected, EventCategory.Error));

            HostInterface.LogEvent(LoggingLevel.Error, "Close socket:" + e.Error);
            // A disconnected socket sets the device to Error and queues a reconnect if it is still
            // active. A socket that is still connected keeps the device Active, with the error
            // text as its state message.
            if (!e.IsConnected)
            {
                HostInterface.StateChange(deviceGuid, DeviceState.Error, e.Error);

                PluginConnection description;
                if (listenerDescriptions.TryGetValue(deviceGuid, out description))
                {
                    InitiateReconnect(description);
                }
            }
            else
            {
                HostInterface.StateChange(deviceGuid, DeviceState.Active, e.Error);
            }            

        }

        /// <summary>
        /// Turns each received byte into a character and replaces control characters with a middle
        /// dot, so the text stays printable. Nothing is logged for frames the parser does not
        /// recognise.
        /// </summary>
        static void ClientNewDataEvent(object sender, TcpIO.NewDataEventArgs e)
        {

            StringBuilder images = new StringBuilder();

            for (int i = 0; i < e.Data.Length; i++)
            {
                // Each byte is read as one character code, so the frame is taken to be ASCII hex
                // text.
                char test = (char) e.Data[i];
                if (Char.IsControl(test))
                    images.Append('\u00b7');
                else
                    images.Append(test);
            }

            // Convert to everyday string format
            var str = ParseReceivedCommendString(images.ToString());

            // If its empty, don't bother displaying/inserting
            if(string.IsNullOrWhiteSpace(str))
                return;

            HostInterface.CreateEvent(new Event(String.Format("Commend client {0} data: {1}", e.Server, str), new List<DeviceInfo>(), EventCategory.Information));

            HostInterface.LogEvent(LoggingLevel.Debug, String.Format("Commend client {0} data: {1}", e.Server, str));
        }



        // Called from main method when client received data
        static void ClientNewChallengeEvent(object sender, TcpIO.NewDataEventArgs e)
        {
            

            StringBuilder images = new StringBuilder();

            for (int i = 0; i < e.Data.Length; i++)
            {
                // Each byte is written in uppercase hex without padding and followed by a
                // semicolon, so bytes 0x41 0x0A give "41;A;".
                images.Append(e.Data[i].ToString("X") + ";");
            }

            HostInterface.CreateEvent(new Event(String.Format("Commend client {0} new data: {1}", e.Server, images), new List<DeviceInfo>(), EventCategory.Information));
            HostInterface.LogEvent(LoggingLevel.Debug, String.Format("Commend client {0} new data: {1}", e.Server, images));


            Guid deviceGuid;
            //find global version of the plugin first
            PluginConnection description;
            // Goes on only if the address maps to a device that is currently active. A device
            // waiting for reconnection does not answer.
            if (!(serversByPersistedId.TryGetValue(e.Server, out deviceGuid) && listenerDescriptions.TryGetValue(deviceGuid, out description)))
            {
                return;
            }



            // Prepare username/challenge combo
            Byte[] tempArray = new Byte[e.Data.Length / 2 + 2];
            // Derives the 16-bit value from the configured server password; see
            // CalculateServerPassword.
            UInt16 serverPassword = CalculateServerPassword(description.LoginDetails.ServerPassword, true);

            // Get raw data out
            Byte[] tempRecvData = new Byte[e.Data.Length / 2];
            for (int i = 0; i < e.Data.Length / 2; i++)
            {
                // Two characters make one byte, so "3A" becomes 0x3A. With an odd length the last
                // character is ignored. A non-hex character makes Byte.Parse throw, which ends the
                // handler before any reply is sent.
                tempRecvData[i] = Byte.Parse(((char)e.Data[2 * i]) + "" + ((char)e.Data[2 * i + 1]), System.Globalization.NumberStyles.HexNumber);
            }

            Array.Copy(tempRecvData, tempArray, e.Data.Length / 2);

            // The last two bytes of the buffer hold the password value, high byte first. For
            // 0x3100 they are 0x31 then 0x00.
            tempArray[tempArray.Length - 2] = (Byte)((serverPassword & 0xff00) >> 8);
            tempArray[tempArray.Length - 1] = (Byte)((serverPassword & 0x00ff));

            // Hash data
            MD5 md5 = MD5.Create();
            md5.ComputeHash(tempArray);

            StringBuilder sb = new StringBuilder();

            // Writes every received byte as unpadded uppercase hex. The separators are stripped
            // before sending, so bytes 0x41 0x0A are sent as "41A".
            for (int i = 0; i < e.Data.Length; i++)
            {
                sb.Append(e.Data[i].ToString("X") + ";");
            }

            // And send back
            description.TcpIO.Send(sb.ToString().Replace(";", ""), TcpIO.IpDataType.ChallengeResponse);

            List<DeviceInfo> affected = new List<DeviceInfo>();
            var di = new DeviceInfo();
            di.ObjectID = deviceGuid;
            affected.Add(di);

            // A second host event is logged after the reply, this one tied to the device.
            HostInterface.CreateEvent(new Event(String.Format("Commend client {0} challenge: {1}", e.Server, images), affected, EventCategory.Information));
            HostInterface.LogEvent(LoggingLevel.Debug, String.Format("Commend client {0} challenge: {1}", e.Server, images));
        }

        // From commend APIs
        static String ParseReceivedCommendString(string Indata)
        {
            int CommandSerialNumber = 0;
            int len = 0;
            String SerialNumber = "";
            String Data = "";

            // Anything shorter than four characters cannot hold the kind field.
            if (Indata == null || Indata.Length < 4)
                return "";

            // If the kind field is not valid hex, TryParse leaves 0, which takes the first layout
            // below.
            Int32.TryParse(Indata.Substring(2, 2), System.Globalization.NumberStyles.HexNumber, null, out CommandSerialNumber);

            // Below 0x60 the layout is fixed: length byte at characters 14-15, a four-character
            // serial at 6-9 and four data characters at 10-13. This needs at least 16 characters.
            if (CommandSerialNumber < 0x60)
            {
                if (Indata.Length < 16)
                    return "";

                Int32.TryParse(Indata.Substring(14, 2), System.Globalization.NumberStyles.HexNumber, null, out len);
                SerialNumber = Indata.Substring(6, 4);
                Data = Indata.Substring(10, 4);
            }
            else if (CommandSerialNumber < 0x80)
            {
                if (Indata.Length < 12)
                    return "";

                Int32.TryParse(Indata.Substring(6, 2), System.Globalization.NumberStyles.HexNumber, null, out len);
                SerialNumber = Indata.Substring(8, 4);
                Data = Indata.Substring(12, Indata.Length - 12);
                CommandSerialNumber -= 0x20;
            }

            // Kinds of 0x80 and above fill no fields and match no case, so they fall through to
            // "". Inside each kind, the length byte selects the message.
            switch (CommandSerialNumber)
            {
                case 0x42:
                    switch (len)
                    {
                        case 0x10:	//16
                            return String.Format("Signal audio response. Serial: {0}, Data: {1}", SerialNumber, Data);


                        case 0x11:	//17
                            return String.Format("Signal hang up. Serial: {0}, Data: {1}", SerialNumber, Data);

                        case 0x12:	//18
                            return String.Format("Signal channel busy. Serial: {0}, Data: {1}", SerialNumber, Data);

                        case 0x13:	//19
                            return String.Format("Signal call forwarding. Serial: {0}, Data: {1}", SerialNumber, Data);


                        case 0x14:	//20
                            return String.Format("Signal ringback. Serial: {0}, Data: {1}", SerialNumber, Data);

                        case 0x23:	//35
                            return String.Format("Hand signal for operator. Serial: {0}, Data: {1}", SerialNumber, Data);

                        case 0x17:	//23
                            // Compares the four data characters with the constants in
                            // Settings.General.
                            switch (Data)
                            {
                                case Settings.General.OkCode:
                                    return String.Format("Command successfully responded. Serial: {0}", SerialNumber);


                                case Settings.General.NotOkCode:
                                    return String.Format("Command responded in error. Serial: {0}", SerialNumber);


                                case Settings.General.BadOkCode:
                                    return String.Format("Command received in error by remote device. Serial: {0}", SerialNumber);

                                default:
                                    // The format arguments are swapped on purpose: the index
                                    // placeholders still print the serial first.
                                    return String.Format("Command response unknown. Serial: {1}, Data: {0}", Data, SerialNumber);
                            }

                        case 0x18:	//24
                        case 0x19:	//25
                        case 0x1A:	//26
                            return String.Format("Signal unknown or unassigned call key. Serial: {0}, Data: {1}", SerialNumber, Data);


                        case 0x22:	//34
                            return String.Format("Signal short or high pitch tone. Serial: {0}, Data: {1}", SerialNumber, Data);


                        case 0x15:	//21
                            // Data "0001" is reported as a direct call; any other value is
                            // reported as a message.
                            return String.Format("Signal incoming call. Type: {0}, Serial: {1}", (Data == "0001") ? "Direct" : "Message", SerialNumber);


                        case 0x09:	//9
                            return String.Format("Signal test button on. Serial: {1}, Data: {0}", Data, SerialNumber);


                        case 0x08:	//8
                            return String.Format("Signal test button off. Serial: {1}, Data: {0}", Data, SerialNumber);


                        case 0x0A:	//10
                            return String.Format("Signal button on. Serial: {0}, Data: {1}", SerialNumber, Data);


                        case 0x0B:	//11
                            return String.Format("Signal button off. Serial: {0}, Data: {1}", SerialNumber, Data);


                        case 0x01:	//1
                            return String.Format("Signal master remote closed");


                        case 0x20:	//32
                            return String.Format("Signal master remote open");


                    }
                    break;

                case 0x5B:	//91
                    switch (len)
                    {
                        case 0x33:	//51
                        case 0x34:	//52
                        case 0x35:	//53
                        case 0x42:	//66
                        case 0x44:	//68
                            // These lengths are recognised but produce no text, so the frame is
                            // silently dropped.
                            break;

                        case 0x21:	//33
                            return String.Format("Follow me - 3 cad functioning. Serial: {1}, Data: {0}", Data, SerialNumber);


                        case 0x22:	//34
                            return String.Format("Follow me - 752 pager functioning. Serial: {1}, Data: {0}", Data, SerialNumber);


                        case 0x23:	//35
                            return String.Format("Follow me - 902 pager functioning. Serial: {1}, Data: {0}", Data, SerialNumber);


                        case 0x30:	//48
                            return String.Format("Signal unit is pilot. Serial: {1}, Data: {0}", Data, SerialNumber);

                        case 0x31:	//49
                        case 0x36:	//54
                            return String.Format("Signal CCEW activated. Serial: {1}, Data: {0}", Data, SerialNumber);

                        case 0x32:	//50
                            return String.Format("Signal CCEW, deactivated by the subscriber. Serial: {1}, Data: {0}", Data, SerialNumber);

                        case 0x40:	//64
                            return String.Format("External relay active. Serial: {0}", SerialNumber);

                        case 0x41:	//65
                            return String.Format("HoldOpen state is canceled. Serial: {0}", SerialNumber);

                        case 0x43:	//67
                            return String.Format("External relay inactive. Serial: {0}", SerialNumber);

                        case 0x45:	//69
                            return String.Format("HoldOpen state is set. Serial: {0}", SerialNumber);

                    }
                    break;

                case 0x4C:	//76
                    switch (len)
                    {
                        case 0x20:	//32
                            return String.Format("Answer to the test for a relay open. Serial: {0}, Data: {1}", SerialNumber, Data);


                        case 0x31:	//49
                            return String.Format("Command successfully responded. Serial: {0}, Data: {1}", SerialNumber, Data);

                        case 0x32:	//50
                            return String.Format("Command responded in error. Serial: {0}, Data: {1}", SerialNumber, Data);

                        case 0x33:	//51
                            return String.Format("Long tone activated. Serial: {0}, Data: {1}", SerialNumber, Data);

                        case 0x30:	//48
                            return String.Format("External door opener activated. Serial: {0}, Data: {1}", SerialNumber, Data);

                    }
                    break;
            }

            return "";
        }


        #endregion

        #region CommData Functions

        /// <summary>
        /// Folds a password of up to eight characters into 16 bits. Each character code is
        /// multiplied by the weight at its position and the products are summed. Then the upper
        /// half of the sum is added to the lower half, and the two bytes of the result are swapped.
        /// Example: "1" is 0x31 × 0x0001, giving 0x0031, which becomes 0x3100.
        /// </summary>
        public static UInt16 CalculateServerPassword(String password, bool newPwd)
        {
            try
            {
                UInt16[] Weightings ={0x0001,0x0020,0x0400,0x8000,0x0082,0x0808,0x2080,0x1248};
                UInt32 Sum = 0;
                UInt16 server = 0;

                // Null or empty gives 0. "FFFF" also gives 0, but only when newPwd is false.
                if (password == null || password.Length == 0 || (password.CompareTo("FFFF") == 0 && !newPwd))
                    return 0;

                for (int i = 0; i < password.Length; i++)
                {
                    // A ninth character runs past the weights table and throws. The catch below
                    // turns that into 0.
                    Sum += (UInt32)(Weightings[i] * (UInt32)password[i]);
                }
                // Carries the upper 16 bits of the sum into the lower 16. The cast drops any carry
                // out of the addition.
                server = (UInt16)((Sum >> 16) + (Sum & 0xFFFF));
                server = (UInt16)(((server & 0x00FF) << 8) + ((server & 0xFF00) >> 8));

                return server;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion

        #region ICommandProvider

        public Type RetrieveCommandEditorType(long commandId)
        {
            return null;
        }

        /// <summary>
        /// Ids are fixed and match the cases in InvokeCommand; non-intercom devices get an empty
        /// list.
        /// </summary>
        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            List<PluginCommand> toReturn = new List<PluginCommand>();
            if (device.DeviceType == DeviceType.Intercom)
            {
                toReturn.Add(new PluginCommand() { Id = 1, FullName = "Create call" });
                toReturn.Add(new PluginCommand() { Id = 2, FullName = "Answer call" });
                toReturn.Add(new PluginCommand() { Id = 3, FullName = "Restart call" });
                toReturn.Add(new PluginCommand() { Id = 8, FullName = "Call Point Ack Message" });
                toReturn.Add(new PluginCommand() { Id = 4, FullName = "Output control" });
                toReturn.Add(new PluginCommand() { Id = 5, FullName = "Volume control" });
                toReturn.Add(new PluginCommand() { Id = 6, FullName = "Simulate button" });
                toReturn.Add(new PluginCommand() { Id = 7, FullName = "Send Data" });

            }
            return toReturn;
        }

        /// <summary>
        /// Returns the stored settings when they have the type the command expects, otherwise a
        /// fresh default object. Commands 3 and 8 take no settings and return null.
        /// </summary>
        public object GetCommand(long commandId, string serializedCommandData)
        {
            BaseCommand settings = IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData);

            switch (commandId)
            {
                case 1:
                    return settings as CommendCreateCallCommandData ?? new CommendCreateCallCommandData();
                case 2:
                    return settings as CommendAnswerCallCommandData ?? new CommendAnswerCallCommandData();
                case 5:
                    return settings as CommendVolumeCommandData ?? new CommendVolumeCommandData();
                case 6:
                    return settings as CommendButtonSimulateCommandData ?? new CommendButtonSimulateCommandData();
                case 4:
                    return settings as CommendOutputControlCommandData ?? new CommendOutputControlCommandData();
                case 7:
                    return settings as CommendSendDataCommandData ?? new CommendSendDataCommandData();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a fixed-form command string from the command's settings and sends it through
        /// SendData. Returns false for non-intercom devices, unknown ids, or settings of the wrong
        /// type. Send Data is sent as raw text, without this framing.
        /// </summary>
        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            if (deviceInfo.DeviceType != DeviceType.Intercom)
                return false;

            var command = IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData);
            var loginDetails = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(deviceInfo.CommunicationsSettings);

            byte operation = 0x00;
            byte auto = 0x00;
            string L = "";
            string P = "";

            switch (commandId)
            {

                //Create Call
                case 1:
                    {
                        CommendCreateCallCommandData tempData = command as CommendCreateCallCommandData;
                        if (tempData == null)
                        {
                            return false;
                        }

                        operation = 0x40;
                        auto = 0x80;
                        // A missing source station falls back to the station configured for the
                        // device.
                        L = tempData.StationFrom ?? loginDetails.AssociatedStationNumber;
                        P = tempData.StationTo;
                    }
                    break;

                //Answer Call
                case 2:
                    {

                        CommendAnswerCallCommandData tempData = command as CommendAnswerCallCommandData;
                        if (tempData == null)
                        {
                            return false;
                        }
                        operation = 0x40;
                        auto = 0xF4;

                        L = loginDetails.AssociatedStationNumber;
                        P = tempData.StationFrom;
                    }
                    break;

                //Restart call
                case 3:
                    {
                        // Restart needs no settings, so P stays empty and is padded to "FFFF".
                        operation = 0x40;
                        auto = 0x80;
                        L = loginDetails.AssociatedStationNumber;
                    }
                    break;

                //Call Point Ack Message
                case 8:
                    {
                        operation = 0x40;
                        auto = 0x82;
                        L = loginDetails.AssociatedStationNumber;
                        // The fixed value "00" pads to "FF00".
                        P = "00";
                    }
                    break;

                //Output Control
                case 4:
                    {
                        CommendOutputControlCommandData tempData = command as CommendOutputControlCommandData;
                        if (tempData == null)
                        {
                            return false;
                        }
                        operation = 0x40;
                        auto = 0x40;

                        L = tempData.OutputNumber;
                        // True sends "0001"; false sends "0011".
                        P = (tempData.State) ? "0001" : "0011";
                    }
                    break;
                //Volume control
                case 5:
                    {
                        CommendVolumeCommandData tempData = command as CommendVolumeCommandData;
                        if (tempData == null)
                        {
                            return false;
                        }
                        operation = 0x40;
                        auto = 0xAE;

                        L = tempData.Volume.ToString();
                        P = string.Format("00{0}", tempData.StationNumber);
                    }
                    break;
                
                //Simulate button
                case 6:
                    {
                        CommendButtonSimulateCommandData tempData = command as CommendButtonSimulateCommandData;
                        if (tempData == null)
                        {
                            return false;
                        }
                        operation = 0x40;
                        auto = 0x82;

                        L = tempData.Button.ToString();
                        P = string.Format("00{0}{1}", (tempData.Press) ? "01" : "00", tempData.DisableButtons.ToString());
                    }
                    break;
                
                // Send Data
                case 7:
                    {
                        CommendSendDataCommandData tempData = command as CommendSendDataCommandData;
                        if (tempData == null)
                        {
                            return false;
                        }


                        // The user's text is sent unchanged, without the operation/L/P/auto
                        // framing below.
                        Action<TcpIO> a = client => client.Send(tempData.Data);
                        SendData(deviceInfo, a);

                        return true;
                    }

                default:
                    return false;
                
            }

            

            // The bytes are formatted as decimal, not hex. Create call from "12" to "345" gives
            // "64" + "FF12" + "F345" + "128" = "64FF12F345128". Values longer than four characters
            // are not cut, because PadLeft only pads.
            string data = String.Format("{0}{1}{2}{3}", operation,
                                        L.PadLeft(4, 'F'),
                                        P.PadLeft(4, 'F'),
                                        auto);

            Action<TcpIO> b = client => client.Send(data);
            SendData(deviceInfo, b);

            return true;
        }

        /// <summary>
        /// Sends through the device's persistent client when one is active. Otherwise it connects a
        /// temporary client, sends, and disconnects.
        /// </summary>
        static void SendData(DeviceInfo deviceInfo, Action<TcpIO> sendMethod)
        {
            // A call point takes the address and port from its parent device's settings.
            DeviceInfo connectionInfo = deviceInfo.DeviceType == DeviceType.IntercomCallpoint ? deviceInfo.Parent : deviceInfo;
                        
            IntercomConnectionDetails loginDetails = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(connectionInfo.CommunicationsSettings);

            TcpIO client = new TcpIO();

            PluginConnection listener;
            

            // The persistent connection is looked up by the given device's own ID.
            if(listenerDescriptions.TryGetValue(deviceInfo.ID, out listener))
            {
                client = listener.TcpIO;
            }

            // Whichever client was chosen, it is connected here if it is not already, so a
            // persistent client that has dropped is reopened here.
            if (!client.Connected)
            {
                client.Connect(loginDetails.IPAddress, loginDetails.Port);
            }

            sendMethod(client);

            //if we are using our persistent connection, dont close it
            if (listener == null)
            {
                // Only the temporary client is closed, so the persistent connection stays open for
                // its event handlers.
                client.Disconnect();
            }

            
        }

        #endregion
    }
}
