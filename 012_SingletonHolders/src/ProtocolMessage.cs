/*
 * Converts between protocol frames and typed message objects. Incoming frames go through
 * ProtocolMessage.Create, which switches on the header's command to build a concrete message; that
 * message parses its own payload, and Create then copies the header's channel and cancel ID onto
 * it. Outgoing messages go the other way through WriteTo, which stamps channel and command on a
 * frame header and fills the payload from ToPayload. Payload structs start with the sub-packet
 * header, so parsing puts the header back in front of the payload bytes and serialising cuts it
 * off again. Validate checks that the channel and command are named enum values.
 */
using System;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    /*
     * PAYLOADS
     */

    public sealed class ActionStatusMessage : ProtocolMessage
    {
        /// <summary>
        /// Holds the whole struct image, header fields included, and both read-only properties take
        /// their values from it. An outgoing message keeps the default-constructed struct, since
        /// nothing in this class assigns its fields.
        /// </summary>
        WELLEVIO_ASTATUS_CMD_T statusCommand;

        //out
        public ActionStatusMessage(WELLEVIO_CHANNEL_TYPES_T channel)
        {
            // Outgoing path: the channel is set here directly, and the struct stays at default
            // values until serialised by ToPayload.
            Channel = channel;
            statusCommand = new WELLEVIO_ASTATUS_CMD_T();
        }

        //in
        internal ActionStatusMessage(Frame frame)
        {
            // Incoming path: the payload is parsed during construction, while Channel and CancelID
            // are assigned afterwards by Create from the frame header.
            bool success = ParsePayload(frame);
        }

        /// <summary>
        /// Read from the parsed struct. It is separate from the base Sequence property that
        /// ToString prints.
        /// </summary>
        public ushort ActionSequence
        {
            get { return statusCommand.m_action_seq; }
        }

        public ACTION_PRESULT_T ActionStatus
        {
            get { return statusCommand.m_status; }
        }

        /// <summary>
        /// A fixed value, so WriteTo always stamps ASTATUS on the frame, and Create maps ASTATUS
        /// back to this class.
        /// </summary>
        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.WELLEVIO_COM_ASTATUS; }
        }

        bool ParsePayload(Frame frame)
        {
            // The struct layout starts with the sub-packet header, so the header is written back
            // in front of the data to give FromBytes the full struct image; the buffer is exactly
            // SubPacket.HeaderSize bytes longer than the received data.
            byte[] buffer = new byte[SubPacket.HeaderSize + frame.Payload.Length];
            // The offset is passed by reference to the header's WriteTo, and the payload copy
            // starts wherever that call leaves it.
            int offset = 0;
            frame.Header.WriteTo(buffer, ref offset);
            System.Array.Copy(frame.Payload, 0, buffer, offset, frame.Payload.Length);

            // The struct is rebuilt from the start of the combined buffer, so its header fields
            // come from the frame header and the rest from the payload.
            statusCommand = CommonCodebase.FromBytes<WELLEVIO_ASTATUS_CMD_T>(buffer, 0);

            // This resolves to the override below, which just runs the base channel and command
            // checks.
            return Validate();
        }

        public override bool Validate()
        {
            return base.Validate();
        }

        public override byte[] ToPayload()
        {
            byte[] data = CommonCodebase.ToBytes(statusCommand);
            // The serialised struct begins with the sub-packet header, which the frame supplies
            // separately, so only the bytes after SubPacket.HeaderSize form the payload. A struct of 20
            // bytes with an 8-byte header gives a 12-byte payload.
            byte[] outputData = new byte[data.Length - SubPacket.HeaderSize];
            Array.Copy(data, SubPacket.HeaderSize, outputData, 0, outputData.Length);
            return outputData;
        }

        public override string Description
        {
            get
            {
                // Appends a tab, the struct's action sequence and its status after the base header
                // line. For example, sequence 5 gives "...\tSEQUENCE: 5, ASTATUS:" followed by the
                // status name.
                return ToString() + String.Format("\tSEQUENCE: {0}, ASTATUS:{1}", ActionSequence, ActionStatus);
            }
        }
    }

    /*
     * SYSTEMS
     */

    public class ProtocolMessage
    {
        WELLEVIO_CHANNEL_TYPES_T channel;
        string lastParseError;
        string inconsistencyError;
        bool parsedCorrectly;
        /// <summary>
        /// Only used for formatting in ToString; neither Create nor WriteTo moves it to or from a
        /// frame.
        /// </summary>
        ushort sequence;
        /// <summary>
        /// Filled from the frame header by Create. WriteTo does not write it back to a frame.
        /// </summary>
        Guid cancelId;

        //manufacture; use in creating a packet you send from this side
        public ProtocolMessage()
        {
            // Messages start out marked as parsed correctly, with empty error texts, so the error
            // properties are not null unless a subclass sets them so.
            wasParsedCorrectly = true;
            LastParseError = "";
            InconsistencyError = "";
        }

        /// <summary>
        /// Chains to the parameterless constructor so the flag and error defaults apply before the
        /// channel is set.
        /// </summary>
        protected ProtocolMessage(WELLEVIO_CHANNEL_TYPES_T channel)
            : this()
        {
            Channel = channel;
        }

        /// <summary>
        /// For a received frame; Create sets the channel after construction.
        /// </summary>
        protected ProtocolMessage(Frame frame)
            : this()
        {
        }

        //generally used to create a concrete command when you receive bytes and need to create the appropriate class, based on type
        public static ProtocolMessage Create(Frame frame, StructRegistry registry = null)
        {
            ProtocolMessage creationCmd = null;

            // Each case picks the class for one header command. Some commands share a class: both
            // serial-config commands map to CommandPacket, and a request and its result can share
            // one too.
            switch (frame.Header.Command)
            {
                case WELLEVIO_COMMAND_T.WELLEVIO_COM_VERSION_CAPS_REQUEST:
                    creationCmd = new ConnectionRequest(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_VERSION_CAPS_REPLY:
                    creationCmd = new CommandTypeB(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_REQ_SERIAL_CONFIG_INFO:
                    creationCmd = new CommandPacket(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_SET_SERIAL_CONFIG_INFO:
                    creationCmd = new CommandPacket(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_AUTHENTICATE:
                    creationCmd = new WriteEntriesCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_AUTHENTICATE_REPLY:
                    creationCmd = new ChannelRequest(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_SET_BULK_DATATYPE:
                case WELLEVIO_COMMAND_T.WELLEVIO_COM_SET_BULK_DATATYPE_RESULT:
                    // The only case that uses the registry argument; it is passed through as
                    // given, which is null when the caller omits it.
                    creationCmd = new EntityRecordCommand(frame, registry);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_BULK_REVIEW_EVENT_LAST:
                    creationCmd = new DeleteEntitiesCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_MULTIPOINT_OUTPUT_CMD:
                    creationCmd = new CommandTypeG(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_MULTIPOINT_OUTPUT_RESULT:
                    creationCmd = new ChannelEntityList(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_BULK_REVIEW_EVENT_FIRST:
                    creationCmd = new CommandTypeI(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_CARMEN_EVENT:
                    creationCmd = new ChannelRecord(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_CARMEN_EVENT_ACK:
                    creationCmd = new WriteChannelStatus(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_CARMEN_BULK_EVENT:
                    creationCmd = new ControlStatusMessage(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_CARMEN_BULK_EVENT_ACK:
                    creationCmd = new IrStreamStatusMessage(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_GET_EVENT_NAME:
                    creationCmd = new StreamBigStatusMessage(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_LIST_OUTPUTS_AND_NAMES:
                    creationCmd = new ActivityLogMessage(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_LIST_CARD_FORMATS:
                    creationCmd = new StreamCountPacket(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_LIST_CARD_FORMAT_NAMES:
                    creationCmd = new ControlRfInfoPacket(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_LIST_PIN_LABELS:
                    creationCmd = new ReviewControlCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_SET_BULK_MODE:
                case WELLEVIO_COMMAND_T.WELLEVIO_COM_SET_BULK_MODE_RESULT:
                    // Built through a static factory instead of a constructor. Its result gets the
                    // same null check and header copy as the others.
                    creationCmd = ReviewBatch.CreateCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_SET_OUTPUT_STATE:
                    creationCmd = new ReviewStatusCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_OTA_OUTPUT_COMMAND:
                    creationCmd = new CommandTypeT(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_OTA_OUTPUT_RESULT:
                    creationCmd = Fat16Command.ParseCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_BROADCAST_SUBSCRIBE:
                    creationCmd = new ActionCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_ASTATUS:
                    creationCmd = new ActionStatusMessage(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_BULK_REVIEW_VERIFY_FAILED:
                    creationCmd = new PanelInfoCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_BULK_REVIEW_VERIFY_PASSED:
                    creationCmd = new SetTimeCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_SEND_BUCKETS_TO_RESERVE:
                    creationCmd = new ReviewQueryCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_RESERVED_BUCKETS_CLEARED:
                    creationCmd = new FirmwareUpdateCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_LOCAL_LIST_EMPTY:
                    creationCmd = new WriteSimLicenseCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_KEEP_ALIVE:
                    creationCmd = new SimWriteStatusCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_BROADCAST_SUBSCRIBE_RESPONSE:
                    creationCmd = new ModuleFirmwareUpdateCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_SERIALPORT_MODE_CHANGED:
                    creationCmd = new MiscControlCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_REQUEST_PARAM_STATE:
                    creationCmd = ReviewBatch.CreateCommand(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_DATATRANS_CREATE_PORT:
                    creationCmd = new LoadBalancerStatusMessage(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_DATATRANS_CONNECT_REQ_AUTH:
                    // The generic cases pick the struct type per command, and PayloadMessage keeps
                    // the header's command as its own Command value.
                    creationCmd = new PayloadMessage<WELLEVIO_CONN_REQ_AUTHENTICATE_T>(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_REVIEW_CONTROL_REQUEST2:
                    creationCmd = new PayloadMessage<WELLEVIO_REVIEW_CONTROL2_T>(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_AURM_REQUEST:
                    creationCmd = new PayloadMessage<WELLEVIO_AURM_REQUEST_CMD_T>(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_AURM_REPLY:
                    creationCmd = new PayloadMessage<WELLEVIO_AURM_REPLY_CMD_T>(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_CARMEN_CARD_DATA:
                    creationCmd = new PayloadMessage<WELLEVIO_CARD_DATA_CMD_T>(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_DELETE_LOCALS:
                    creationCmd = new PayloadMessage<WELLEVIO_DELETE_LOCALS_CMD_T>(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_PIN_MISMATCH_ERROR:
                    creationCmd = new PayloadMessage<WELLEVIO_PIN_MISMATCH_CMD_T>(frame);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COM_CARMEN_CARD_DATA_REPLY:
                    creationCmd = new PayloadMessage<WELLEVIO_CARD_DATA_REPLY_CMD_T>(frame);
                    break;

                default:
                    // Unrecognised commands produce null, and null is returned unchanged, so
                    // callers must check the result before using it.
                    creationCmd = null; //command not supported yet
                    break;
            }

            //set up the header.
            if (creationCmd != null)
            {
                // The channel and cancel ID are copied here once rather than in every constructor.
                // Only a non-null result receives them.
                creationCmd.Channel = frame.Header.Channel;
                creationCmd.CancelID = frame.Header.CancelID;
            }
            return creationCmd;
        }

        public WELLEVIO_CHANNEL_TYPES_T Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        //THIS MUST BE IMPLEMENTED BY ALL COMMANDS AND RETURN THE CORRECT TYPE!
        public virtual WELLEVIO_COMMAND_T Command
        {
            // Subclasses override this; WriteTo and ToString read it virtually, so the subclass
            // value is the one sent and printed.
            get { return WELLEVIO_COMMAND_T.WELLEVIO_COM_NONE; }
        }

        public string LastParseError
        {
            get { return lastParseError; }
            protected set { lastParseError = value; }
        }

        public string InconsistencyError
        {
            get { return inconsistencyError; }
            protected set { inconsistencyError = value; }
        }

        /// <summary>
        /// Only subclasses can change this, since the setter is protected. The base class never
        /// sets it to false.
        /// </summary>
        public bool wasParsedCorrectly
        {
            get { return parsedCorrectly; }
            protected set { parsedCorrectly = value; }
        }

        public ushort Sequence
        {
            get { return sequence; }
            set { sequence = value; }
        }

        public Guid CancelID
        {
            get { return cancelId; }
            set { cancelId = value; }
        }

        public virtual string Description
        {
            get
            {
                // Subclasses build on this header line by appending their own fields.
                return ToString();
            }
        }

        /// <summary>
        /// Relies on the subclass Command override; the base class reports WELLEVIO_COM_NONE.
        /// </summary>
        public override string ToString() //call after we've done command specific parsing to get our string!
        {
            // The format named a fourth placeholder with no argument, which made every call throw.
            return String.Format("WELLEVIO {0} #{1:x4} {2}", Command, Sequence, Channel);
        }

        /// <summary>
        /// The message's header line, as error texts name the message (EntityRecordCommand, ReviewItemsResponse).
        /// </summary>
        protected string Identify()
        {
            // Gives the same text as ToString, including whatever Command override the subclass
            // supplies.
            return ToString();
        }

        protected string GetConnectionTitle()
        {
            return ToString();
        }

        /// <summary>
        /// Failures are reported through InconsistencyError, not LastParseError. The channel check
        /// runs first, so a message failing both checks reports only the channel problem.
        /// </summary>
        public virtual bool Validate()
        {
            //check channeltype is more definite, ie has a command specification
            if (!Enum.IsDefined(typeof(WELLEVIO_CHANNEL_TYPES_T), Channel) || (Channel == WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_TYPE_UNKNOWN))
            {
                // Fails for numbers outside the channel enum's named values and for the explicit
                // UNKNOWN channel.
                InconsistencyError = String.Format("value supplied {0} is too abstract, commandtype must be supplied - in most cases youCANNOT rely on the received command to identify the channel, as datatransports use multiple commands before the datatype is determined.", Channel);
                return false;
            }

            //command can never be none
            if (!Enum.IsDefined(typeof(WELLEVIO_COMMAND_T), Command))
            {
                // Only a command value outside the enum's named members fails here, for example a
                // number read from a header that the enum does not name.
                InconsistencyError = String.Format("value supplied {0} is too abstract", Command);
                return false;
            }

            return true;
        }

        public virtual byte[] ToPayload()
        {
            // Commands without a body send an empty array, not null, so the frame always gets a
            // payload array.
            return new byte[0]; //no payload! Override if required
        }

        //can use as is in many commands, but may need data checking by subclasses to assure size etc. set up
        public virtual void WriteTo(Frame frame)
        {
            // Only channel, command and payload are written here; Sequence and CancelID on this
            // object are left out of the frame by this method.
            frame.Header.Channel = Channel;

            frame.Header.Command = Command;

            // Whatever payload the frame held before is replaced by the bytes from ToPayload.
            frame.payload = ToPayload();
        }

    }

    /// <summary>
    /// One generic message class serves every command whose body is a single struct. The command is
    /// stored per instance instead of coming from a fixed override.
    /// </summary>
    public sealed class PayloadMessage<T> : ProtocolMessage where T : struct //structures have to be value types
    {
        /// <summary>
        /// A public field, so callers can change the struct after construction; ToPayload
        /// serialises whatever value it holds at that moment.
        /// </summary>
        public T Payload;
        WELLEVIO_COMMAND_T command;

        //out
        public PayloadMessage(WELLEVIO_COMMAND_T commandType, T payload)
        {
            // This constructor does not set Channel, so the caller has to assign it before
            // Validate can pass.
            command = commandType;
            Payload = payload;
        }

        //in
        internal PayloadMessage(Frame frame)
        {
            // The command is taken from the header before parsing, so Command already has its real
            // value when ParsePayload calls Validate.
            command = frame.Header.Command;
            bool success = ParsePayload(frame);
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return command; }
        }

        public override byte[] ToPayload()
        {
            byte[] data = CommonCodebase.ToBytes(Payload);
            // The struct T must begin with the sub-packet header for this slice to give the
            // payload; a struct smaller than SubPacket.HeaderSize makes the array length negative and
            // throws.
            byte[] outputData = new byte[data.Length - SubPacket.HeaderSize];
            Array.Copy(data, SubPacket.HeaderSize, outputData, 0, outputData.Length);
            return outputData;
        }

        bool ParsePayload(Frame frame)
        {
            // Same reconstruction as in ActionStatusMessage: the header bytes come first, then the
            // payload, giving T its full struct image.
            byte[] buffer = new byte[SubPacket.HeaderSize + frame.Payload.Length];
            int offset = 0;
            frame.Header.WriteTo(buffer, ref offset);
            System.Array.Copy(frame.Payload, 0, buffer, offset, frame.Payload.Length);

            // T is the struct type that the Create case chose for this command, so each command's
            // payload is read with the layout that case names.
            Payload = CommonCodebase.FromBytes<T>(buffer, 0);

            return Validate();
        }

        public override string Description
        {
            get
            {
                StringBuilder data = new StringBuilder();
                data.Append(base.Description);
                // Appended straight after the header line with no separator. The text after
                // "struct type:" is the command name, which identifies T only through the mapping
                // in Create.
                data.AppendFormat("struct type: {0}", Command.ToString());
                return data.ToString();
            }
        }
    }
}
