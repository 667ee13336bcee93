using System;
using System.Linq;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;


namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Abstract base holding the persisted settings common to automation-style comms tasks. The
    /// timing values are stored as long tick counts and exposed through TimeSpan wrappers for
    /// editing.
    /// </summary>
    public abstract class Printer_Automation_CTCommon : CommsTaskProgramming
    {
        /// <summary>
        /// Initialisation of the composed parts is done in Preconstructor, not here.
        /// </summary>
        public Printer_Automation_CTCommon()
        {
        }

        /// <summary>
        /// The filter and serial interface objects are created here rather than in the constructor,
        /// after base.Preconstructor has run. This means every instance starts with non-null
        /// composed parts before any property is read or mapped. Moving these lines ahead of the
        /// base call would let base setup run while they are still null.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            // CTReviewFilter and Rs232 are compositions mapped by foreign key (ReviewFilter_ID,
            // SerialInterface_ID). Each settings object owns a fresh instance rather than sharing
            // one.
            CTReviewFilter = new CTReviewFilter();
            Rs232 = new Rs232();
        }
        
                /// <summary>
        /// Enables Review streaming output. (Streaming: Applies to drivers configured to send Review messages to a device across an RS-232 or RS-422 link)
        /// </summary>
        [IRDescription("Enables Review streaming output."), IRDisplayName("Send Review"), IRCategory("Review Options"), Visibility(VisLevel.Default_WithAutoExpand), Column()]
        public  bool StreamReview { get; set; }
        
                /// <summary>
        /// The Automation Comms Task will expect an acknowledge message to be returned following each Review event sent.
        /// </summary>
        [IRDescription("The Automation Comms Task will expect an acknowledge message to be returned following each Review event sent."), IRDisplayName("Acknowledge Review"), IRCategory("Review Options"), Column()]
        public  bool AckReview { get; set; }
        
                /// <summary>
        /// Starts the Comms Task with the review pointer at the oldest event, allowing all review to be printed.
        /// </summary>
        [IRDescription("This option starts the Comms Task with the review pointer at the oldest event, allowing the user to print all review."), IRDisplayName("All Review"), IRCategory("Review Options"), Column()]
        public  bool AllReview { get; set; }
        
                /// <summary>
        /// Insert a checksum field in all transmissions. A checksum field comprises a ~ character followed by two hexadecimal digits inserted just prior to the end of frame character .
        /// </summary>
        [IRDescription("Insert a checksum field in all transmissions. A checksum field comprises a \'~\' character followed by two hexadecimal digits inserted just prior to the end of frame character \'}\'."), IRDisplayName("Transfer Checksum"), IRCategory("Review Options"), Column()]
        public  bool TransferChecksum { get; set; }
        
                /// <summary>
        /// The Automation Comms Task will expect a checksum field in all received packets, and will reject any packet that has a bad checksum.
        /// </summary>
        [IRDescription("The Automation Comms Task will expect a checksum field in all received packets, and will reject any packet that has a bad checksum. "), IRDisplayName("Receive Checksum"), IRCategory("Review Options"), Column()]
        public  bool ReceiveChecksum { get; set; }
        
                /// <summary>
        /// When selected, Aux output changes will be sent.
        /// </summary>
        [IRDescription("Transmit aux changes"), IRDisplayName("Transmit Aux"), IRCategory("Review Options"), Column()]
        public  bool Tx_Aux { get; set; }
        
                /// <summary>
        /// When selected, Aux output changes will be sent, which expects a return Acknowledge message back before sending the next event.
        /// </summary>
        [IRDescription("Transmit aux changes with acknowledgment"), IRDisplayName("Transmit Aux Ack"), IRCategory("Review Options"), Column()]
        public  bool Tx_Aux_Ack { get; set; }
        
        
                /// <summary>
        /// Select the option for the Review Header format.
        /// </summary>
        [IRDescription("Select the option for the Review Header format."), IRDisplayName("Header Format"), IRCategory("Review Options"), Column()]
        public  ReviewTextHeaderFormat ReviewTextHeaderFormat { get; set; }
        
                /// <summary>
        /// Select the option for the Review Body format.
        /// </summary>
        [IRDescription("Select the option for the Review Body format."), IRDisplayName("Body Format"), IRCategory("Review Options"), Column()]
        public  ReviewTextBodyFormat ReviewTextBodyFormat { get; set; }
        
                /// <summary>
        /// When unselected, line breaks are sent after each review message.
        /// </summary>
        [IRDescription("Do not send line breaks between review messages."), IRDisplayName("No Line Breaks"), IRCategory("Review Options"), Column()]
        public  bool NoCrLf { get; set; }
        
        /// <summary>
        /// Has no display name or description, unlike the other Review Options, so it shows under
        /// its raw property name.
        /// </summary>
        [IRCategory("Review Options"), Column()]
        public  bool LcdYear { get; set; }
        
                /// <summary>
        /// When selected, Header, Braces and field codes are removed.
        /// </summary>
        [IRDescription("Select to only show text."), IRDisplayName("No Headers Or Braces in Review"), IRCategory("Review Options"), Column()]
        public  bool TextOnly { get; set; }
        
                /// <summary>
        /// When selected, review is sent as encoded state changes.
        /// When NOT selected, the \'Body Format\' is used.
        /// Use this option only directed to do so by 3rd party system documentation.
        /// </summary>
        [IRDescription("When selected, review is sent as encoded state changes.\nWhen NOT selected, the \'Body Format\' is used.\nUse this option only directed to do so by 3rd party system documentation."), IRDisplayName("Encoded Review"), IRCategory("Review Options"), Column()]
        public  bool EncodedReview { get; set; }
        
                /// <summary>
        /// The Review Filter allows up to 5 Entities to be selected to restrict the system entities that are sent via the Automation Comms Task Review streaming.
        /// </summary>
        [IRDescription("The Review Filter allows up to 5 Entities to be selected to restrict the system entities that are sent via the Automation Comms Task Review streaming."), Composition(), IRDisplayName("Review Filter"), Visibility(VisLevel.Default_WithAutoExpand), IRCategory("Review Options"), ManyToOne(ColumnName="ReviewFilter_ID")]
        public  CTReviewFilter CTReviewFilter { get; set; }

        /// <summary>
        /// An RS-232 port is a serial port that is used to transfer data between the control panel and an external device.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand), Composition(), IRDisplayName("RS-232 Serial Interface"), IRCategory("Connectivity"), ManyToOne(ColumnName="SerialInterface_ID")]
        public  Rs232 Rs232 { get; set; }
                
        /// <summary>
        /// Select an Input to be used to monitor the Online status of the Automation Comms Task communications link. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.
        /// </summary>
        [IRDescription("Select an Input to be used to monitor the Online status of the Automation Comms Task communications link. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]        
        [IRDisplayName("Online Input"), IRCategory("Options"), ManyToOne(ColumnName="OnlineInput_ID")]
        public  Input OnlineInput { get; set; }
        
                /// <summary>
        /// View or Enter the IP Address of the Server PC.
        /// </summary>
        [IRDescription("View or Enter the IP Address of the Server PC.")]
        [IRDisplayName("Server IP Address"), IRCategory("Ethernet Connection"), IpAddress(), Column()]
        public  string IPAddress { get; set; }
        
                /// <summary>
        /// View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed.
        /// </summary>
        [IRDescription("View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed.")]
        [IRDisplayName("TCP Port")]
        [IRCategory("Ethernet Connection")]
        [Column()]
        public  ushort Port { get; set; }
        
                /// <summary>
        /// Select required DNS Name. \r\nDNS Names are programmed separately.
        /// </summary>
        [IRDescription("Select required DNS Name. \r\nDNS Names are programmed separately.")]
        [IRDisplayName("DNS Name"), IRCategory("Ethernet Connection"), ManyToOne(ColumnName="DNSName"), TypeFilter(typeof (DNSName))]
        public  DNSName DnsName { get; set; }
        
                /// <summary>
        /// Select required TCP Mode.\r\nSERVER mode causes the driver to open the nominated listening port and wait for the communications server to establish a connection over the Ethernet. \r\nCLIENT connects to the Communications Server’s listening port.\r\nSERVER+CLIENT allows the particular driver to access either end of a TCP/IP connection. There can be up to 16 separate TCP Server instances (OUTBOUND) and 16 separate TCP client instances (INBOUND).
        /// </summary>
        [IRDescription("Determines whether to run as a Server, a Client, or Neither.")]
        [IRDisplayName("TCP Mode"), IRCategory("Ethernet Connection"), Column()]
        public  TcpMode TcpMode { get; set; }
        
                /// <summary>
        /// The number of attempts to connect to the Server PC if the initial connection is not successful. When this number of retries has been exceeded, the connection attempt will halt for a ‘Poll Time’ period before making another series of attempts.
        /// </summary>
        [IRDescription("The number of times to retry connecting upon failing to connect before it disconnects. (Only applicable for Client \'TCP Mode\')")]
        [IRDisplayName("Retries"), IRCategory("Ethernet Connection"), Column()]
        public  byte Retries { get; set; }

        /// <summary>
        /// The connection timeout expressed as the number of ticks (1 tick = 100 nanoseconds). \r\nIf the driver does not receive a connection acknowledgement packet from the communications server after a time exceeding the nominated value, it will close the TCP connection and attempt to open it again.
        /// </summary>
        [Column()]
        public  long ConnectionTimeoutTicks { get; set; }

        /// <summary>
        /// Unlike PollTime, PacingTime and RepeatTime, this wrapper has no PersistedProperty
        /// attribute, and only ConnectionTimeoutTicks carries Column. Any code that finds the
        /// stored field through that attribute will not find it here.
        /// </summary>
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("Ethernet Connection")]
        [IRDisplayName("Connection Timeout")]
        [IRDescription("")]
        public TimeSpan ConnectionTimeout
        {
            get
            {
                // The persisted value is in ticks of 100 ns, so a 30 second timeout is stored as
                // 300,000,000. The editor caps input at 6,553,500 ms (65,535 seconds, about 18
                // hours 12 minutes), but this getter applies no range check, so a stored value
                // outside that cap is returned as is.
                return TimeSpan.FromTicks(ConnectionTimeoutTicks);
            }
            set
            {
                // TimeSpan.Ticks keeps sub-millisecond precision, so the stored value may not be a
                // whole number of milliseconds even though the editor works in milliseconds. A
                // negative TimeSpan is stored as a negative tick count.
                ConnectionTimeoutTicks = value.Ticks;
            }
        }
        
                /// <summary>
        /// TimeOut Period when listening for connections.  If a new connection has not been made within this period, the port shuts down and automatically listens for new connections
        /// </summary>
        [Column()]
        public  long ConnectAttemptTimeoutTicks { get; set; }
        
        /// <summary>
        /// Has the same shape as ConnectionTimeout: no PersistedProperty link, an empty
        /// description, and storage in ConnectAttemptTimeoutTicks as 100 ns ticks.
        /// </summary>
        [IRDisplayName("Connection Attempt Timeout")]
        [IRCategory("Ethernet Connection")]
        [IRDescription("")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan ConnectAttemptTimeout
        {
            get
            {
                return TimeSpan.FromTicks(ConnectAttemptTimeoutTicks);
            }
            set
            {
                ConnectAttemptTimeoutTicks = value.Ticks;
            }
        }
        
                /// <summary>
        /// Sets the maximum time allowed between received packets before the Comms Task considers the link to have failed and triggers the \'Online Input\'.
        /// </summary>
        [Column()]
        public  long PollTimeTicks { get; set; }
        
        /// <summary>
        /// PersistedProperty ties this TimeSpan to PollTimeTicks. Renaming the tick property
        /// requires changing this string as well, because the name is matched as text and not
        /// checked at compile time.
        /// </summary>
        [IRDisplayName("Poll Time"), IRCategory("Timing")]
        [IRDescription("Sets the maximum time allowed between received packets before the Comms Task considers the link to have failed and triggers the \'Online Input\'.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty("PollTimeTicks")]
        public TimeSpan PollTime
        {
            get
            {
                return TimeSpan.FromTicks(PollTimeTicks);
            }
            set
            {
                PollTimeTicks = value.Ticks;
            }
        }
        
                /// <summary>
        /// Used for drivers that ‘write’ data to the Integriti/ Infiniti.  For example, a driver streaming data to the Communications Task PRINTER Type may require a pacing time of 1s, meaning it will only send one item every second.
        /// </summary>
        [Column()]
        public  long PacingTimeTicks { get; set; }
        
        /// <summary>
        /// The pacing cap of 327,675 ms is lower than the other timing fields and allows fractional
        /// seconds through the "sss.fff" mask, so pacing can be set to millisecond steps. For
        /// example, 1 second is stored in PacingTimeTicks as 10,000,000.
        /// </summary>
        [IRCategory("Timing")]
        [IRDisplayName("Pacing Time")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        [PersistedProperty("PacingTimeTicks")]
        [IRDescription("Adjust the rate at which review is sent from the controller.")]
        public TimeSpan PacingTime
        {
            get
            {
                return TimeSpan.FromTicks(PacingTimeTicks);
            }
            set
            {
                PacingTimeTicks = value.Ticks;
            }
        }
        
                /// <summary>
        /// Time to repeat the transmission of a packet if an acknowledge packet not received (3 seconds suggested).\r\nUsed for drivers that ‘write’ data to the Integriti/ Infiniti.  For example, a driver streaming data to the Communications Task PRINTER Type may require an acknowledge. If an acknowledgement is not received within 5 seconds of the initial transmission, the driver will transmit the next item until acknowledgement received.
        /// </summary>
        [Column()]
        public  long RepeatTimeTicks { get; set; }
        
        /// <summary>
        /// Like the other timing fields, only RepeatTimeTicks holds data. This property is a view
        /// over it, so both must be kept in step when the storage unit or name changes.
        /// </summary>
        [PersistedProperty("RepeatTimeTicks")]
        [IRDescription("If the \'Acknowledge Review\' option has been selected, then for each review event sent, an acknowledge packet must be received before advancing to the next event. If an acknowledge is not received within 5 seconds, the event will be resent after waiting out the Repeat time.")]
        [IRCategory("Timing")]
        [IRDisplayName("Repeat Time"), TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan RepeatTime
        {
            get
            {
                return TimeSpan.FromTicks(RepeatTimeTicks);
            }
            set
            {
                RepeatTimeTicks = value.Ticks;
            }
        }

    }
}
