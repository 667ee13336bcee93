/*
 * Drives a card reader and programmer over a serial port that speaks a line-based text command
 * protocol. A background listener thread reads CRLF-terminated lines, pulls out any JSON object,
 * and dispatches it by its "_Event" field to typed .NET events, updating the card-at-reader state
 * as it goes. Public card methods send command sequences through SendRaw after recording the
 * pending write operation and start time, so a later Write_Completed or Card_Removed reply can
 * report which operation finished and how long it took. A firmware update pauses the listener
 * through mPortOpenLock and replaces the port. It then streams checksummed packets from a state
 * machine fed by a DataReceived buffer, and reopens the port normally at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace SIFERHardwareInterface
{
    #region Hardware Interface Class
    public class SiferHardwareConnection : IDisposable
    {
        #region EVENT HANDLERS - for subscribing to the callbacks.
       
        /// <summary>
        /// Raised at the end of Open, on the thread that called Open, once the port has opened and
        /// the echo-off command has been written.
        /// </summary>
        public event EventHandler<ConnectionEstablishedEventArgs> ConnectionEstablishedEvent;
        private void OnConnectionEstablished(ConnectionEstablishedEventArgs e)
        {
            // Copying the delegate to a local means a subscriber that unsubscribes between the
            // null check and the call cannot cause a null invocation; every On... method below
            // uses the same pattern.
            EventHandler<ConnectionEstablishedEventArgs> handler = ConnectionEstablishedEvent;
            if (handler != null && e != null) { handler(this, e); }
        }

        /// <summary>
        /// Raised on the listener thread for a Card_Presented message, so subscribers run on that
        /// background thread, not on a UI thread.
        /// </summary>
        public event EventHandler<CardDetectedEventArgs> CardDetectedEvent;
        private void OnCardDetected(CardDetectedEventArgs e)
        {
            EventHandler<CardDetectedEventArgs> handler = CardDetectedEvent;
            if (handler != null && e != null) { handler(this, e); }
        }

        public event EventHandler<CardIdentifiedEventArgs> CardIdentifiedEvent;
        private void OnCardIdentified(CardIdentifiedEventArgs e)
        {
            // State is updated before the event is raised, so a handler that reads IsCardAtReader,
            // CardAtReader or LastSeenCard already sees the new card.
            IsCardAtReader = true;

            // Create a new Sifer Card to save info about the card.
            SiferCardInfo card = new SiferCardInfo();
            card.CSN = e.CSN;
            card.CardNumber = e.DataAsCardNumber;
            card.SiteCode = e.DataAsSiteCode;
            card.Format = e.Format;
            card.CardErrorCode = e.CardErrorCode;
            card.ConfigType = e.ConfigType;
            card.SIFERType = e.SIFERType;
            card.LimitedUses = e.LimitedUses;
            card.SiferData = e.SiferData;

            // Both fields hold the same object. LastSeenCard keeps it after removal, while
            // mCardAtReader is cleared by OnCardRemovedEvent.
            LastSeenCard = card;
            mCardAtReader = card;

            EventHandler<CardIdentifiedEventArgs> handler = CardIdentifiedEvent;
            if (handler != null && e != null) { handler(this, e); }
        }

        public event EventHandler<CardRemovedEventArgs> CardRemovedEvent;
        private void OnCardRemovedEvent(CardRemovedEventArgs e)
        {
            // Cleared before the event is raised, so handlers see CardAtReader as null.
            IsCardAtReader = false;
            mCardAtReader = null;

            EventHandler<CardRemovedEventArgs> handler = CardRemovedEvent;
            if (handler != null && e != null) { handler(this, e); }
        }
        public event EventHandler<WriteCompleteEventArgs> WriteCompleteEvent;
        private void OnWriteComplete(WriteCompleteEventArgs e)
        {
            // Stamps the pending operation and its elapsed time. For example, EraseCard called at
            // t with the reply arriving at t plus 1.25 s gives Operation Erase and Duration 1.25
            // s. Resetting to None stops a later Card_Removed from reporting a second, failed
            // completion.
            e.Operation = mOperation;
            e.Duration = DateTime.Now - mOperationStarted;
            mOperation = WriteOperation.None;

            EventHandler<WriteCompleteEventArgs> handler = WriteCompleteEvent;
            if (handler != null && e != null) { handler(this, e); }
        }



        /// <summary>
        /// Raised for every Status message, after any GoldIndex or SiteKeyCRC events that the same
        /// message produced.
        /// </summary>
        public event EventHandler<StatusEventArgs> StatusEvent;
        private void OnStatusUpdate(StatusEventArgs e)
        {
            EventHandler<StatusEventArgs> handler = StatusEvent;
            if (handler != null && e != null) { handler(this, e); }
        }




        public event EventHandler<ConsoleTextArgs> ConsoleTextEvent;
        private void OnConsoleText(ConsoleTextArgs e)
        {
            EventHandler<ConsoleTextArgs> handler = ConsoleTextEvent;
            if (handler != null && e != null) { handler(this, e); }
        }

        /// <summary>
        /// Receives every line the listener reads, before any parsing, and also the error text from
        /// the firmware update thread.
        /// </summary>
        public event EventHandler<RawCommsArgs> RawCommsEvent;
        private void OnRawComms(RawCommsArgs e)
        {
            EventHandler<RawCommsArgs> handler = RawCommsEvent;
            if (handler != null && e != null) { handler(this, e); }
        }


        /// <summary>
        /// Raised for Status messages that carry a CRC field other than -1.
        /// </summary>
        public event EventHandler<SiteKeyCRCArgs> SiteKeyCRCEvent;
        private void OnSiteKeyCRCEvent(SiteKeyCRCArgs e)
        {
            EventHandler<SiteKeyCRCArgs> handler = SiteKeyCRCEvent;
            if (handler != null && e != null) { handler(this, e); }
        }
        /// <summary>
        /// Raised for Config messages, which are the replies to GetConfig.
        /// </summary>
        public event EventHandler<GetDeviceTypeArgs> GetDeviceTypeEvent;
        private void OnGetDeviceTypeEvent(GetDeviceTypeArgs e)
        {
            EventHandler<GetDeviceTypeArgs> handler = GetDeviceTypeEvent;
            if (handler != null && e != null) { handler(this, e); }
        }

        /// <summary>
        /// Raised for Status messages that contain a bGoldIndexValid field.
        /// </summary>
        public event EventHandler<GoldIndexArgs> GoldIndexEvent;
        private void OnGoldIndexEvent(GoldIndexArgs e)
        {
            EventHandler<GoldIndexArgs> handler = GoldIndexEvent;
            if (handler != null && e != null) { handler(this, e); }
        }

        /// <summary>
        /// Raised for KeyChange messages.
        /// </summary>
        public event EventHandler<KeyChangeArgs> KeyChangeEvent;
        private void OnKeyChangeEvent(KeyChangeArgs e)
        {
            EventHandler<KeyChangeArgs> handler = KeyChangeEvent;
            if (handler != null && e != null) { handler(this, e); }
        }


        #endregion

        #region public members

        public  bool IsOpen
        {
            // Checks for a port object as well as its open state, so it reads false both before
            // any port exists and after Close.
            get { return mPort != null && mPort.IsOpen; }
        }

        public string Port
        {
            // Returns an empty string when there is no port object; after Close it still returns
            // the last port name.
            get { return (mPort == null) ? "" :  mPort.PortName; }
        }

        public bool IsCardAtReader
        {
            // Set only by OnCardIdentified and cleared only by OnCardRemovedEvent; a
            // Card_Presented message alone leaves it unchanged.
            get { return mbIsCardAtReaderl; }
            private set { mbIsCardAtReaderl = value; }
        }

        /// <summary>
        /// Description of the currently at reader card
        /// </summary>
        public SiferCardInfo LastSeenCard
        {
            get { return mCard; }
            private set { mCard = value; }
        }

        public SiferCardInfo CardAtReader
        {
            get
            {
                // Returns null before the first identified card and after a removal, unlike
                // LastSeenCard, which keeps the last card.
                if (IsCardAtReader && mCardAtReader != null)
                {
                    return mCardAtReader;
                }

                return null;
            }

        }

        public CardType CardTypeAtReader
        {
            get
            {
                // Reads from LastSeenCard, so this and the next two properties still describe the
                // last identified card after it has been removed.
                return LastSeenCard.Format;
            }
        }

        public CardConfigType CardConfigTypeAtReader
        {
            get
            {
                return LastSeenCard.ConfigType;
            }
        }

        public string CardSiferType
        {
            get
            {
                return LastSeenCard.SIFERType;
            }
        }



        /// <summary>
        /// Get a list ot Device COM ports available 
        /// </summary>
        /// <returns></returns>
        public string[] GetDetectedPorts()
        {
            // Opens the enumeration key, then reads the PortName value from instance 0000's Device
            // Parameters under each subkey. A subkey without that value adds a null entry, because
            // the as-cast yields null. Any registry error is swallowed, leaving the list short or
            // empty instead of throwing.
            var ports = new List<string>();

            try
            {
                using (var reg1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\FTDIBUS"))
                {
                    var subnames = reg1.GetSubKeyNames();

                    foreach (var s1 in subnames)
                    {
                        try
                        {
                            // For a subkey named X, the path is the same enumeration key plus
                            // \X\0000\Device Parameters.
                            ports.Add(  Microsoft.Win32.Registry.GetValue(string.Format(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Enum\FTDIBUS\{0}\0000\Device Parameters", s1), "PortName", null) as string);
                        }
                        catch
                        {
                        }
                    }
                }

            }
            catch
            {
            }

            return ports.ToArray();
        }

        #endregion

        #region private members

        //the operation currently being programmed
        private WriteOperation mOperation;

        //listening thread in case of no events
        private Thread mListenThread;

        /// <summary>
        /// Backing field for IsCardAtReader.
        /// </summary>
        private bool mbIsCardAtReaderl;
        /// <summary>
        /// Backing field for LastSeenCard: the last card identified, kept after removal.
        /// </summary>
        private SiferCardInfo mCard;
        /// <summary>
        /// The card currently at the reader; null after Card_Removed.
        /// </summary>
        private SiferCardInfo mCardAtReader;

        //firmware image being downloaded
        private byte[] mFirmwareData;
        /// <summary>
        /// Volatile because CancelFirmwareUpdate writes it on the caller's thread while the
        /// firmware thread reads it once per loop pass.
        /// </summary>
        private volatile bool mCancelFirmwareUpdate;
        private bool mProtocolLoggingEnabled;

        /// <summary>
        /// Initialised so that Duration is defined even when a write completes without an operation
        /// having been started.
        /// </summary>
        private DateTime mOperationStarted = DateTime.Now;

        //the actual port
        private SerialPort mPort = new SerialPort();

        // Indicates is we can read and write to port
        private ManualResetEvent mPortOpenLock = new ManualResetEvent(true);
        /// <summary>
        /// Characters gathered by Port_DataReceived during a firmware update. Guarded by locker and
        /// drained by ReceivedText.
        /// </summary>
        private string mInputBuffer = "";
       
        /// <summary>
        /// Lock shared by Port_DataReceived and ReceivedText around mInputBuffer.
        /// </summary>
        private object locker = new object();      

        #endregion

        #region Constructor
        /// <summary>
        /// The listener starts at once and polls every 50 ms until a port is open. It is a
        /// background thread, so it does not keep the process alive.
        /// </summary>
        public SiferHardwareConnection()
        {
            //Thread to process incoming events.
            mListenThread = new Thread(new ThreadStart(ListenThread));
            mListenThread.IsBackground = true;
            mListenThread.Start();
        }
        #endregion

        #region private members functions

        #region Process Incoming Data
        /// <summary>
        /// Incoming Byte Processing
        /// </summary>
        private void ListenThread()
        {
            // Leading spaces, '>' prompt characters and tabs are removed; for example, ">
            // {\"_Event\":...}" becomes "{\"_Event\":...}".
            var toTrim = new char[] { ' ', '>', '\t' };

            while (true)
            {
                try
                {
                    // Blocks while the firmware thread has reset the event, so this thread never
                    // reads from the port the firmware thread is driving.
                    mPortOpenLock.WaitOne();

                    if (!mPort.IsOpen)
                    {
                        Thread.Sleep(50);
                        continue;
                    }


                    // ReadLine waits for the "\r\n" set in Open. It throws TimeoutException after
                    // the 5000 ms ReadTimeout, and that exception, like one from a port closing
                    // mid-read, is swallowed so the loop simply tries again.
                    string received = mPort.ReadLine().TrimStart(toTrim);

                    if (string.IsNullOrWhiteSpace(received)) { continue; }

                    // Runs on this thread, so every card, status and config event is raised from
                    // the listener thread.
                    ProcessInput(received);


                }
                catch (Exception)
                {
                }
            }
        }



        /// <summary>
        /// Incoming Byte Processing
        /// </summary>
        private void ProcessInput(string rxd)
        {  
            // go raw comms first each message regardless of protocol
            OnRawComms(new RawCommsArgs { Text = rxd });

            // Try to interpret...
            // SIFER J.S.O.N.
            // all json events start with "{"
            if (!rxd.Contains("{\""))
            {
                //but console out whatever weve got that didnt have  a JSON..
                OnConsoleText(new ConsoleTextArgs { Text = "-->> " + rxd });
                return;
            }

          
            // Text before the first {" is dropped. For example, "OK {\"_Event\":\"Status\"}"
            // parses from the brace.
            try
            {
                // Get the first and last indices off { & } respectively 
                string sJSON = rxd.Substring(rxd.IndexOf("{\""));

                // Here and below is hack since there is a problem with null terminated string when transmitted as RAW RAM variable
                // due to past issues we just cut everything above and after { }
                if (!sJSON.EndsWith("}"))
                {
                    // Cuts everything after the last closing brace. For example, "{\"a\":1}\0xx"
                    // becomes "{\"a\":1}". With no closing brace at all, LastIndexOf returns -1
                    // and the result is an empty string.
                    sJSON = sJSON.Substring(0, sJSON.LastIndexOf("}") + 1);
                }

               // If the text parses to something other than an object, the as-cast gives null, and
               // the lookup in ProcessJSONResponse then throws into the catch below.
               JObject jResp = JsonConvert.DeserializeObject(sJSON) as JObject;


                // False means the _Event value was not recognised; a message with no _Event takes
                // the empty default and lands there too.
                if (!ProcessJSONResponse(jResp))
                {
                    OnConsoleText(new ConsoleTextArgs { Text = "Unknown JSON: " + rxd });
                }

            }
            catch (Exception ex)
            {
                OnConsoleText(new ConsoleTextArgs { Text = "JSON Deserialize Error: " + ex.Message + " >>> " + rxd });
            }
        }

        /// <summary>
        /// Maps the _Event field to an event-args object built from named fields, each with a
        /// default for when the field is absent, and raises the matching event. Returns true only
        /// for the recognised event names.
        /// </summary>
        private bool ProcessJSONResponse(JObject oJSON)
        {
            switch (GetString(oJSON, "_Event", ""))
            {
                case "Card_Presented":
                    var cardIn = new CardDetectedEventArgs
                    {
                        CSN = GetString(oJSON, "UID_HEX", ""),
                        Format = GetString(oJSON, "format_code_str", ""),
                    };
                    OnCardDetected(cardIn);
                    return true;

                case "Card_Known":
                    // Absent fields fall back to the defaults given here: LimitedUses becomes -1
                    // and SIFERType becomes null.
                    var evecardid = new CardIdentifiedEventArgs
                    {
                        CSN = GetString(oJSON, "UID_HEX", ""),
                        FormatCode = (int)GetInt(oJSON, "format_code", 0),
                        SiferData = GetString(oJSON, "EncDataHex", ""),
                        CardErrorCode = GetString(oJSON, "LibErrStr", ""),
                        ConfigCode = (int)GetInt(oJSON, "config_type", 0),
                        ConfigTypeStr = GetString(oJSON, "config_type_str", ""),
                        SIFERType = GetString(oJSON, "SIFERtype", null),
                        LimitedUses = (int)GetInt(oJSON, "LimitedUses", -1)
                    };
                    OnCardIdentified(evecardid);

                    return true;

                case "Status":

                    // One Status message can raise up to three events. For example,
                    // {"_Event":"Status","CRC":4660,"bSuccess":true} raises SiteKeyCRC with CRC
                    // 4660 and Success true, then StatusEvent with empty strings. Adding
                    // bGoldIndexValid would also raise GoldIndex first.
                    if (oJSON["bGoldIndexValid"] != null )
                    { 
                            var statprog = new GoldIndexArgs
                            {
                                CRC = GetInt(oJSON, "CRC", 0),
                                GoldIndexValid = GetBool(oJSON, "bGoldIndexValid", false)
                        };
                        OnGoldIndexEvent(statprog);
                    }


                         // -1 is the default here, so a message without CRC, or with a CRC of -1,
                         // raises no SiteKeyCRC event.
                         if ( GetInt(oJSON, "CRC", -1) != -1)
                    { 
                            var statprog = new SiteKeyCRCArgs
                            {
                                CRC = GetInt(oJSON, "CRC", 0),
                                Success = GetBool(oJSON, "bSuccess", false)
                        };
                            OnSiteKeyCRCEvent(statprog);
                        }


                    var statevt = new StatusEventArgs
                    {
                        StatusMessage = GetString(oJSON, "StatStr", ""),
                        StageMessage = GetString(oJSON, "Stage", ""),
                    };

                    OnStatusUpdate(statevt); 

                    return true;

                case "Write_Completed":

                    var evewritecomp = new WriteCompleteEventArgs
                    {
                        CSN = GetString(oJSON, "UID_HEX", ""),
                        Success = GetBool(oJSON, "bSuccess", false),
                        SiteCode = GetString(oJSON, "Site", ""),
                        CardNumber = GetString(oJSON, "CardNum", ""),
                        Format = GetString(oJSON, "format_code_str", ""),
                    };
                    OnWriteComplete(evewritecomp);
                    return true;


                case "Card_Removed":
                    // When a write is pending, subscribers first get a failed WriteComplete with
                    // the message "Card Removed". That call also resets mOperation to None, and
                    // only then is the removal itself raised.
                    if (mOperation != WriteOperation.None)
                    {
                        OnWriteComplete(new WriteCompleteEventArgs { Success = false, Message = "Card Removed" }) ;                      
                    }
                    var evecardrem = new CardRemovedEventArgs
                    {
                        CSN = GetString(oJSON, "UID_HEX", ""),
                    };
                    OnCardRemovedEvent(evecardrem);

                    return true;

                // Reply to the CONFIG command sent by GetConfig.
                case "Config":
                    var getConfig = new GetDeviceTypeArgs()
                    {
                        DeviceType = GetString(oJSON, "Device", ""),
                        FirmwareType = GetString(oJSON, "FirmwareType", ""),
                        FirmwareVersion = GetString(oJSON, "Firmware", ""),
                        BootloaderVersion = GetString(oJSON, "Bootloader", "")
                    };
                    OnGetDeviceTypeEvent(getConfig);
                    return true;
                        
                        case "KeyChange":
                    // Unlike the Status case, CRC defaults to -1 here and the event is raised
                    // whether or not CRC is present.
                    var keyCRCarg = new KeyChangeArgs()
                    {
                        CRC = GetInt(oJSON, "CRC", -1),
                        Success = GetBool(oJSON, "bSuccess", false)
                    };
                    OnKeyChangeEvent(keyCRCarg);
                    return true;

                default:
                    return false;
                 
            }
        }
        #endregion

        #region JSON FIELD GETTERS

        private string GetString(JObject oJSON, string key, string defaultValue)
        {

            // The indexer returns null only for a missing key. An explicit JSON null comes back as
            // a token, so the default is not used for it.
            var value = oJSON[key];

            if (value != null)
            {
                // For a string token this yields the raw text without quotes; for a nested object
                // or array it yields JSON text.
                return value.ToString();
            }

            return defaultValue;
        }
        private bool GetBool(JObject oJSON, string key, bool defaultValue)
        {

            var value = oJSON[key];

            if (value != null)
            {
                // Convert.ToBoolean works through the token's IConvertible, so true and "true"
                // both give true. A string such as "yes" throws FormatException, which
                // ProcessInput reports as a deserialise error.
                return Convert.ToBoolean(value);
            }

            return defaultValue;
        }

        private long GetInt(JObject oJSON, string key, long defaultValue)
        {

            var value = oJSON[key];

            if (value != null)
            {
                // Numbers and numeric strings both convert; for example, 4660 and "4660" each give
                // 4660. Non-numeric text throws into ProcessInput's catch.
                return Convert.ToInt64(value);
            }

            return defaultValue;
        }
        #endregion

        #endregion

        #region Lifetime


        /// <summary>
        /// Open The Serial Port
        /// </summary>
        /// <param name="sPortName"></param>
        public void Open(string sPortName)
        {
            //first close the port
            Close();


            //assign port 
            mPort = new SerialPort(sPortName, 115200, Parity.None, 8, StopBits.One) { NewLine = "\r\n", Handshake = Handshake.XOnXOff, ReadTimeout = 5000, WriteTimeout = 2000 };

            //open the port, as long as we get no errors, lets go!
            mPort.Open();

            // check connection 

            SendRaw("Echo off");


            // Reached only if the port opened and the echo-off write succeeded; exceptions from
            // either step go to the caller and no event is raised.
            OnConnectionEstablished(new ConnectionEstablishedEventArgs());
        }

        /// <summary>
        /// Close The Serial Port
        /// </summary>
        public void Close()
        {
            // Exceptions are swallowed. The port object stays assigned, so the listener sees
            // IsOpen as false and goes back to polling.
            try
            {
                if (mPort.IsOpen)
                {
                    mPort.Close();
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// To  use with C#  using patterns, closing the port when finished.
        /// </summary>
        public void Dispose()
        {
            // Dispose only closes the port; the listener is a background thread and ends with the
            // process.
            Close();

        }
        #endregion

        #region Send Command

        public void SendRaw(string message)
        {
            // Uses the default gap of 50 ms.
            SendRaw(new string[] { message });
        }
        /// <summary>
        /// Blocks the caller. It sends an empty line first, then sleeps before each message, so
        /// three messages at 50 ms take at least 150 ms. A closed port makes WriteLine throw
        /// InvalidOperationException to the caller.
        /// </summary>
        public void SendRaw(IEnumerable<string> messages, int msTimeBetweenMessages = 50)
        {

            // Preflight Command
            SendRaw_i("");

            foreach (string command in messages)
            {
                Thread.Sleep(msTimeBetweenMessages);

                SendRaw_i(command);
            }

        }

        private void SendRaw_i(string message)
        {

            // WriteLine appends the port's NewLine, which is "\r\n" for a port made by Open and
            // the default "\n" for the firmware update port.
            mPort.WriteLine(message);
        }

        /// <summary>
        /// Each tuple is a Color or a Tone, a second number placed in the command, and a pause in
        /// milliseconds after sending it. For example, (Color.Lime, 1000, 200) sends
        /// "R0,255,0,1000" and then waits 200 ms, and (Tone(5800,220), 150, 0) sends
        /// "B5800,150,220".
        /// </summary>
        private void PlayVictoryPattern(List<Tuple<Object, int, int>> messages)
        {
            // Send A Pre-flight Command - to wake serial port and clear out command..
            SendRaw_i("");

            // First command gets nullified...
            Thread.Sleep(5);

            foreach (var message in messages)
            {
                // An Item1 that is neither a Color nor a Tone sends nothing but still waits Item3
                // milliseconds.
                if (message.Item1 is Color)
                {
                    var col = (Color)message.Item1;
                    SendRaw_i(String.Format("R{0},{1},{2},{3}", col.R, col.G, col.B, message.Item2));

                }

                if (message.Item1 is Tone)
                {
                    var buzz = (Tone)message.Item1;
                    SendRaw_i(String.Format("B{0},{1},{2}", buzz.Freq, message.Item2, buzz.Volume));
                }

                // Command Send Delay
                Thread.Sleep(message.Item3);
            }

        }


        /// <summary>
        /// Helpers to make no sense play & fail patterns.. (ONLY USE IF STANDALONE!!)
        /// </summary>
        public void PlayVictoryDance()
        {
            // Blocks for the pattern's pauses: 5 ms plus 700 ms for the victory pattern.
            PlayVictoryPattern(mVictoryPattern);
        }
        public void PlayFailIndicator()
        {
            // Blocks for 5 ms plus 1100 ms of pauses in the fail pattern.
            PlayVictoryPattern(mFailPattern);
        }

        /// <summary>
        /// Unlike SendRaw, this sends no empty preflight line. For example, Color.Red sends
        /// "LED1IDLE 255,0,0".
        /// </summary>
        public void SetMainLed(Color col)
        {
            // Add a delay just in case..
            Thread.Sleep(10);

            string command = String.Format("LED1IDLE {0},{1},{2}", col.R, col.G, col.B);

            // send and ignore response 
            SendRaw_i(command);
        }
        #endregion


        /// <summary>
        /// Static and shared by every instance; the code only ever reads it.
        /// </summary>
        private static List<Tuple<Object, int, int>> mVictoryPattern = new List<Tuple<Object, int, int>>
        {
             new Tuple<Object, int, int> (new Tone(5800, 220), 150, 0),
             new Tuple<Object, int, int> (Color.Lime, 1000, 200),
             new Tuple<Object, int, int> (Color.Black, 1000, 150),
             new Tuple<Object, int, int> (new Tone(5800, 220), 120, 0),
             new Tuple<Object, int, int> (Color.Lime, 1000, 200),
             new Tuple<Object, int, int> (Color.Black, 1000, 150),
             new Tuple<Object, int, int> (Color.Lime, 200, 0),
        };

        private static List<Tuple<Object, int, int>> mFailPattern = new List<Tuple<Object, int, int>>
        {
             new Tuple<Object, int, int> (new Tone(800, 255), 1500, 0),
             new Tuple<Object, int, int> (Color.Red, 1000, 400),
             new Tuple<Object, int, int> (Color.Black, 1000, 150),
             new Tuple<Object, int, int> (Color.Red, 1000, 400),
             new Tuple<Object, int, int> (Color.Black, 1000, 150),
             new Tuple<Object, int, int> (Color.Red, 400, 0),
        };

        /// <summary>
        /// Holds a frequency and a volume byte (0 to 255) for the B command built in
        /// PlayVictoryPattern.
        /// </summary>
        private class Tone
        {
            private int mfr = 0;
            private byte mvol = 0;

            public Tone(int freq, byte volume)
            {
                Freq = freq;
                Volume = volume;
            }

            public int Freq
            {
                get
                {
                    return mfr;
                }
                set
                {
                    mfr = value;
                }
            }

            public byte Volume
            {
                get
                {
                    return mvol;
                }
                set
                {
                    mvol = value;
                }
            }
        }

        /// <summary>
        /// Parses two characters base 16 at each even offset; for example, "0A1F" gives {0x0A,
        /// 0x1F} and an empty string gives an empty array. The input needs an even length of hex
        /// digits, since an odd length makes the last Substring throw and a non-hex digit makes
        /// Convert.ToByte throw.
        /// </summary>
        public static byte[] HexStringToByteArray(string src)
        {
            return Enumerable.Range(0, src.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(src.Substring(x, 2), 16))
                             .ToArray();
        }



        #region Card Operations

        /// <summary>
        /// Quick Erase G2 Cards
        /// </summary>
        public void EraseCard()
        {
            // Operation and start time are recorded before sending, so even a fast Write_Completed
            // reply is tagged with this operation.
            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.Erase;

            SendRaw("CARDERASE");
        }

        /// <summary>
        /// Program a G2 Card (Configuration)
        /// </summary>
        /// <param name="featureByte"></param>
        public void ProgramFeatureCard(byte featureByte, int numOfUses, bool unlimited = false)
        {
            // For example, featureByte 3 with numOfUses 10 sends "CONFIGSETFEAT 3" then
            // "CARDCREATE 10"; with unlimited set, numOfUses is ignored and plain "CARDCREATE" is
            // sent.
            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.FeatureCard;

            SendRaw(new string[]{
                "CONFIGSETFEAT " + featureByte.ToString(),
                (unlimited) ?  "CARDCREATE" : "CARDCREATE " + numOfUses.ToString(),
            }, 50);
        }

        /// <summary>
        /// Program a OSDP Address Increment card
        /// </summary>
        public void ProgramAddressIncrementCard()
        {
            // Records the same operation type as ProgramAddressSetCard; the two differ only in the
            // CONFIG command that comes before CARDCREATEP.
            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.OSDPAddressCard;

            SendRaw(new string[]{
                "CONFIGADDRINC",
                "CARDCREATEP"
            }, 50);
        }
        /// <summary>
        /// Program a OSDP Address Set card
        /// </summary>
        /// <param name="address"></param>
        public void ProgramAddressSetCard(int address)
        {
            // For example, address 5 sends "CONFIGADDRSET 5" then "CARDCREATEP".
            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.OSDPAddressCard;

            SendRaw(new string[]{
                "CONFIGADDRSET " + address.ToString() ,
                "CARDCREATEP"
            }, 50);
        }
        /// <summary>
        /// Write A Classic Site Code Card
        /// </summary>
        public void ProgramSiteCodeCard(string siteCode, string cardNumber, bool allowCustomise)
        {
            // Validation comes before any state change, so if a helper throws, mOperation is
            // untouched and nothing is sent.
            CredentialValidationHelper.ValidateSiteCode(siteCode);
            CredentialValidationHelper.ValidateCardNumber(cardNumber);

            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.ProgramSiteCode;

            // Only use the "preset" command set when overwriting for edge-cases of previous settings..
            var cmd = (allowCustomise) ? "CARDCREATE" : "CARDCREATEP" ;

            // Enter Setup Mode
            Thread.Sleep(100);

            // For example, siteCode "12", cardNumber "345" and allowCustomise false send "",
            // "CCSITE 12", "CCCARDNUM 345", "CARDCREATEP". With the 100 ms pause this blocks for
            // at least 250 ms.
            SendRaw(new string[]{
                "CCSITE " + siteCode,
                "CCCARDNUM " + cardNumber,
                cmd,
            }, 50);
        }

        /// <summary>
        /// Configures one custom slot with the key in slot 5, sets the classic and custom site
        /// codes and card numbers, then creates the card. With the 100 ms pause plus seven 50 ms
        /// gaps, it blocks for at least 450 ms.
        /// </summary>
        public void ProgramCustomSiteCodeCard(string siteCode, string cardNumber, string customSiteCode, string customCardNumber, string siteKey)
        {

            CredentialValidationHelper.ValidateSiteCode(siteCode);

            CredentialValidationHelper.ValidateCardNumber(cardNumber);

            CredentialValidationHelper.ValidateCustomSiteCode(customSiteCode);

            CredentialValidationHelper.ValidateCustomCardNumber(customCardNumber);

            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.ProgramSiferC;

            // Enter Setup Mode
            Thread.Sleep(100);

            SendRaw(new string[]{
                // Set single custom Credential, Slot 2 (sifer c/ slot 5 (aperio iclass))
                "CCCUSTSLOTS 1",                
                "CCSITEKEY 5 " +siteKey,
                "CCSITE " + siteCode,
                "CCCARDNUM " + cardNumber,
                "CUSTSITE " + customSiteCode,
                "CUSTCARDNUM " + customCardNumber,
                "CARDCREATEC",
            }, 50);
        }

        /// <summary>
        /// Same as ProgramCustomSiteCodeCard, but it configures two custom slots, sets the
        /// compatibility slot to 6 and writes the same key to slots 5 and 6. Its nine commands
        /// block for at least 550 ms.
        /// </summary>
        public void ProgramAperioCustomSiteCodeCard(string siteCode, string cardNumber, string customSiteCode, string customCardNumber, string siteKey)
        {

            CredentialValidationHelper.ValidateSiteCode(siteCode);

            CredentialValidationHelper.ValidateCardNumber(cardNumber);

            CredentialValidationHelper.ValidateCustomSiteCode(customSiteCode);

            CredentialValidationHelper.ValidateCustomCardNumber(customCardNumber);

            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.ProgramSiferC;

            // Enter Setup Mode
            Thread.Sleep(100);

            SendRaw(new string[]{
                // Set single custom Credential, Slot 2 (sifer c/ slot 5 (aperio iclass))
                "CCCUSTSLOTS 2",
                // Legacy Aperio Iclass uses slot 6, so make sure it writes there.
                "CCCOMPATSLOT 6",
                
                // set site keys
                "CCSITEKEY 5 " +siteKey,
                "CCSITEKEY 6 " +siteKey,
                "CCSITE " + siteCode,
                "CCCARDNUM " + cardNumber,
                "CUSTSITE " + customSiteCode,
                "CUSTCARDNUM " + customCardNumber,
                "CARDCREATEC",
            }, 50);
        }


        /// <summary>
        /// The site code goes through the custom-site-code validator, and readOnly selects
        /// CUSTOMACCESS over CUSTOMACCWR. For example, "7", "1001" and true send "WSSITE 7" then
        /// "CUSTOMACCESS 1001". There is no 100 ms pause here.
        /// </summary>
        public void ProgramAccessCard(string siteCode, string cardNumber, bool readOnly)
        {

            CredentialValidationHelper.ValidateCustomSiteCode(siteCode);

            CredentialValidationHelper.ValidateCardNumber(cardNumber);

            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.CustomAccess;

            // Determine a cmmand from the Read/Write Boolean Paramter

            var cmd = (readOnly) ? "CUSTOMACCESS" : "CUSTOMACCWR";

            // Enter Setup Mode

            SendRaw(new string[]{
                "WSSITE " + siteCode,
                cmd + " " + cardNumber,
            }, 50);
        }

        /// <summary>
        /// Same as ProgramAccessCard, but the access command is sent with no card number argument.
        /// </summary>
        public void ProgramAccessCardKeepNumber(string siteCode, bool readOnly)
        {

            CredentialValidationHelper.ValidateCustomSiteCode(siteCode);

            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.CustomAccess;

            // Determine a cmmand from the Read/Write Boolean Paramter

            var cmd = (readOnly) ? "CUSTOMACCESS" : "CUSTOMACCWR";

            // Enter Setup Mode

            SendRaw(new string[]{
                "WSSITE " + siteCode,
                cmd 
            }, 50);
        }
        /// <summary>
        /// Copy Site Key to M400 reader.
        /// </summary>
        public void ProgramCustomSiteKeyCard()
        {
            // Sends one command and records CustomSiteKey, the same operation type that
            // ProgramSiferCSiteKeyCard uses.
            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.CustomSiteKey;

            SendRaw("CUSTOMSITE");
        }


        public void ProgramSiferCSiteKeyCard(string key)
        {
            // The key is validated, then written to slot 5 with CCSITEKEY, and CREATESITECFG
            // follows.
            CredentialValidationHelper.ValidateKey(key);

            mOperationStarted = DateTime.Now;
            mOperation = WriteOperation.CustomSiteKey;

            SendRaw(new string[]{
                "CCSITEKEY 5 " + key,
                "CREATESITECFG"
            }, 50); ;
        }

        #endregion

        #region Firmware Updates

        /// <summary>
        /// Download a firmware image to the device on the given port (runs on a background thread).
        /// </summary>
        public void UpdateFirmware(string filePath, string comPort)
        {
            // The flag is cleared before the thread starts, so an earlier cancel does not stop the
            // new update.
            mCancelFirmwareUpdate = false;

            Close();

            // The file is read on the caller's thread, so a missing or unreadable file throws here
            // and no update thread is started.
            mFirmwareData = File.ReadAllBytes(filePath);

            // The thread takes over comPort. Meanwhile the listener, seeing the port closed, keeps
            // polling until the thread resets mPortOpenLock.
            new Thread(new ParameterizedThreadStart(FirmwareUpdateThread)) { IsBackground = true }.Start(comPort);
        }

        public void CancelFirmwareUpdate()
        {
            // Checked once per loop pass, about every 10 ms. After a cancel the thread still sends
            // the escape characters and reopens the port normally.
            mCancelFirmwareUpdate = true;
        }

        /// <summary>
        /// Raised from the firmware thread: 0 at the start, once per acknowledged packet, and 100
        /// on success.
        /// </summary>
        public event ProgressChangedEventHandler FirmwareProgressChanged;
        private void OnFirmwareProgressChanged(ProgressChangedEventArgs e)
        {
            ProgressChangedEventHandler handler = FirmwareProgressChanged;
            if (handler != null && e != null) { handler(this, e); }
        }

        private void FirmwareUpdateThread(object comPort)
        {
            // Packets are built before the port is touched. For example, a 1000-byte image gives
            // 16 packets of 15 × 64 bytes plus 40 bytes, each with a 6-byte header. After this the
            // listener is blocked for the rest of the update.
            List<byte[]> packets = MakeDownloadPackets(mFirmwareData, 64).ToList();

            // Stop the listening thread from using the port
            mPortOpenLock.Reset();

            try
            {

            // Apart from the baud rate, this port keeps SerialPort's defaults: 8 data bits, no
            // parity, one stop bit, no handshake, no read timeout and "\n" as NewLine. Replies are
            // gathered by DataReceived, not by ReadLine, because the loop matches them by their
            // last character.
            mPort = new SerialPort((string)comPort, 115200);
            mPort.DataReceived += Port_DataReceived;
            mPort.Open();

            // Put the device into its bootloader
            mPort.Write("echo on\r");
            // These commands end in "\r" alone, since Write adds no NewLine; each one is followed
            // by a 500 ms pause.
            Thread.Sleep(500);
            mPort.Write("RCM 12345\r");
            Thread.Sleep(500);
            mPort.Write("@N\r");
            Thread.Sleep(500);

            FirmwareUpdateState state = FirmwareUpdateState.WaitingForReady;
            int packetIndex = 0;

            OnFirmwareProgressChanged(new ProgressChangedEventArgs(0, null));

            // Each pass takes and clears everything received since the previous pass, so each test
            // below sees only those characters.
            while (!mCancelFirmwareUpdate && state != FirmwareUpdateState.Completed)
            {
                string response = ReceivedText;

                // Text containing "Remaining" ends the loop as an error, reported through
                // RawComms; the escape characters and reopen below still run.
                if (response.Contains("Remaining"))
                {
                    OnRawComms(new RawCommsArgs { Text = "Error: " + response });
                    break;
                }

                switch (state)
                {
                    case FirmwareUpdateState.WaitingForReady:
                        // A reply ending in 'R' starts the transfer with packet 0.
                        if (response.EndsWith("R"))
                        {
                            state = FirmwareUpdateState.WaitingForChunkAck;
                            mPort.Write(packets[packetIndex], 0, packets[packetIndex].Length);
                        }
                        break;

                    case FirmwareUpdateState.WaitingForChunkAck:
                        // 'A' acknowledges the current packet and sends the next one, while 'N' or
                        // '?' resends the current one. With 16 packets, the first acknowledgement
                        // gives 1/16 × 100 = 6.25, reported as 6. Sending packet 15 moves the
                        // state to verification at 93 percent.
                        if (response.EndsWith("A"))
                        {
                            packetIndex++;
                            mPort.Write(packets[packetIndex], 0, packets[packetIndex].Length);

                            int percent = (int)((float)packetIndex / (float)packets.Count * 100f);
                            OnFirmwareProgressChanged(new ProgressChangedEventArgs(percent, null));

                            if (packetIndex == packets.Count - 1)
                            {
                                state = FirmwareUpdateState.WaitingForVerify;
                            }
                        }
                        else if (response.EndsWith("N") || response.EndsWith("?"))
                        {
                            // resend the current packet
                            mPort.Write(packets[packetIndex], 0, packets[packetIndex].Length);
                        }
                        break;

                    case FirmwareUpdateState.WaitingForVerify:
                        // Verification is awaited only once the last packet has been sent.
                        if (response.EndsWith("V"))
                        {
                            state = FirmwareUpdateState.WaitingForSuccess;
                        }
                        break;

                    case FirmwareUpdateState.WaitingForSuccess:
                        // Matched with Contains, not EndsWith, so an 'S' anywhere in the drained
                        // text completes the update. The device then gets an escape character, a
                        // 50 ms pause, and "DT0\r".
                        if (response.Contains("S"))
                        {
                            mPort.Write("\u001B");
                            Thread.Sleep(50);
                            mPort.Write("DT0\r");

                            state = FirmwareUpdateState.Completed;
                            OnFirmwareProgressChanged(new ProgressChangedEventArgs(100, null));
                        }
                        break;
                }

                // Sets the poll rate for the buffer and the cancel flag.
                Thread.Sleep(10);
            }

            // Eight escape characters are sent on every way out of the loop that does not throw:
            // success, cancel, or the "Remaining" error.
            SendRaw_i("\u001B\u001B\u001B\u001B\u001B\u001B\u001B\u001B");

            // Unhooked before Open replaces mPort, so the buffer stops filling once the update is
            // over.
            mPort.DataReceived -= Port_DataReceived;

            Close();
            // Open makes a fresh port with the protocol settings and raises ConnectionEstablished.
            // The listener stays blocked until the finally below sets the event.
            Open((string)comPort);
            }
            catch (Exception ex)
            {
                // After an exception the port is left closed and callers learn of the failure only
                // through the RawComms error text; no progress event reports it.
                mPort.DataReceived -= Port_DataReceived;
                Close();
                OnRawComms(new RawCommsArgs { Text = "Error: " + ex.Message });
            }
            finally
            {
                // Releases the listener on every outcome. If the port ended up closed, the
                // listener just polls.
                mPortOpenLock.Set();
            }
        }

        /// <summary>
        /// Text received since the last call (the buffer is cleared on read).
        /// </summary>
        private string ReceivedText
        {
            get
            {
                // Take and clear happen under the same lock as Port_DataReceived; for example, a
                // buffer of "AR" returns "AR" and leaves "".
                string text = "";

                lock (locker)
                {
                    text = mInputBuffer;
                    mInputBuffer = "";
                }

                return text;
            }
        }

        public bool ProtocolLoggingEnabled
        {
            get { return mProtocolLoggingEnabled; }
            set { mProtocolLoggingEnabled = value; }
        }

        /// <summary>
        /// Runs on a SerialPort event thread, not the firmware thread, and appends characters one
        /// at a time while holding locker.
        /// </summary>
        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (mPort == null)
            {
                return;
            }

            lock (locker)
            {
                // Drains everything waiting in one call, so several replies can be joined together
                // in the buffer.
                while (mPort.BytesToRead != 0)
                {
                    int received = mPort.ReadChar();
                    mInputBuffer += Convert.ToChar(received).ToString();
                }
            }
        }

        /// <summary>
        /// Split a firmware image into packets, each with a header of index, length and checksum.
        /// </summary>
        public IEnumerable<byte[]> MakeDownloadPackets(byte[] value, int nChunkSize)
        {
            // Rounds up to whole packets: 1000 / 64 gives 15, and the 40-byte remainder adds one
            // more for 16. An empty image yields no packets.
            int packetCount = value.Length / nChunkSize;

            if (value.Length % nChunkSize > 0)
            {
                packetCount++;
            }

            for (int index = 0; index < packetCount; index++)
            {
                // Skip and Take re-walk the image from the start for each packet; the final chunk
                // may be shorter than nChunkSize.
                IEnumerable<byte> chunk = value.Skip(index * nChunkSize).Take(nChunkSize);
                int length = chunk.Count();

                // Header bytes are little-endian: index low and high, length low and high,
                // checksum low and high. For example, index 300 becomes 0x2C, 0x01, and indexes
                // above 65535 keep only their low 16 bits.
                byte[] header = new byte[6];
                header[0] = (byte)(index & 0xFF);
                header[1] = (byte)((index >> 8) & 0xFF);
                header[2] = (byte)(length & 0xFF);
                header[3] = (byte)(length >> 8);

                // Seeded with 1234 and summed in a ushort, so the sum wraps modulo 65536. For
                // example, a chunk {0x01, 0x02} gives 1237, stored as 0xD5, 0x04.
                ushort checksum = 1234;
                foreach (byte b in chunk)
                {
                    checksum += b;
                }

                header[4] = (byte)(checksum & 0xFF);
                header[5] = (byte)((checksum >> 8) & 0xFF);

                // Each packet is 6 + length bytes, so a full 64-byte chunk gives 70 bytes.
                yield return header.Concat(chunk).ToArray();
            }
        }

        public void SetDefaults()
        {
            // Sends the preflight line, then "DEFAULT", then "VOLUME 120", 50 ms apart.
            SendRaw(new string[] { "DEFAULT", "VOLUME 120" }, 50);
        }

        public void SetSCPKey(string sKey)
        {
            CredentialValidationHelper.ValidateKey(sKey);

            // After the key, a "B5800,200,200" command follows, in the same B format that
            // PlayVictoryPattern builds from a Tone.
            SendRaw(new string[] { "WSSITEKEY " + sKey, "B5800,200,200" }, 50);
        }

        /// <summary>
        /// Request the device configuration (device type, firmware and bootloader versions).
        /// </summary>
        public void GetConfig()
        {
            // The reply comes back as a Config message and is raised as GetDeviceTypeEvent.
            SendRaw("CONFIG");
        }

        public void GetKeyCRC()
        {
            // The same command as SetSCPKey, but with no key argument.
            SendRaw("WSSITEKEY");
        }
        public void SetGoldIndex(string goldKey)
        {
            CredentialValidationHelper.ValidateKey(goldKey);

            // The key is validated before sending. No operation is recorded, so this command
            // produces no WriteComplete timing.
            SendRaw("GOLDINDEX " + goldKey);
        }

        public void ScanGoldCard()
        {
            // Resets to defaults, sends DOCFGCARD, beeps in the same B format, then sends
            // WSSITEKEY with no key, each 50 ms apart after the preflight line.
            SendRaw(new string[] {"DEFAULT", "DOCFGCARD", "B5800,200,200", "WSSITEKEY"}, 50);
        }


        #endregion

        /// <summary>
        /// Stages of the loop in FirmwareUpdateThread. The loop only moves forward through them and
        /// stops at Completed or on cancel or error.
        /// </summary>
        private enum FirmwareUpdateState
        {
            WaitingForReady = 0,
            WaitingForChunkAck = 1,
            WaitingForVerify = 2,
            WaitingForSuccess = 3,
            Completed = 4,
        }
    }
    #endregion
}
