/*
 * Base for FAT16 file commands: its header properties read and write a FAT16 header record through
 * the virtual ControllerHeader, which subclasses may redirect into their own body record.
 * ParseCommand rebuilds a received frame into one buffer, reads the header's function and hands
 * the whole buffer to the matching subclass. Validate checks the function and status enum values
 * before the base checks. Equality and ordering both use identifier and return_seq.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public class Fat16Command : ProtocolMessage, IEquatable<Fat16Command>, IComparable<Fat16Command>
    {
        /// <summary>
        /// The header is assigned through the virtual setter, so in a subclass that overrides
        /// ControllerHeader it lands in that subclass's own record.
        /// </summary>
        public Fat16Command()
        {
            ControllerHeader = new WELLEVIO_FAT16_HDR_T();
        }

        /// <summary>
        /// A command to send on the given channel.
        /// </summary>
        protected Fat16Command(WELLEVIO_CHANNEL_TYPES_T channel)
            : base(channel)
        {
            ControllerHeader = new WELLEVIO_FAT16_HDR_T();
        }

        /// <summary>
        /// Subclasses override this to keep the header inside their own body record; every property
        /// below goes through it, so the override decides where header fields are stored.
        /// </summary>
        protected virtual WELLEVIO_FAT16_HDR_T ControllerHeader { get; set; }

        public ushort return_seq
        {
            get
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                return controllerHdr.m_return_seq;
            }
            set
            {
                // Reads the header, changes one field and assigns the whole header back through
                // ControllerHeader, so an override that stores the header elsewhere receives the
                // change; the other setters follow the same pattern.
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                controllerHdr.m_return_seq = value;
                ControllerHeader = controllerHdr;
            }
        }

        public byte identifier
        {
            get
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                return controllerHdr.m_identifier;
            }
            set
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                controllerHdr.m_identifier = value;
                ControllerHeader = controllerHdr;
            }
        }

        public DRIVES_T drive
        {
            get
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                return controllerHdr.m_drive;
            }
            set
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                controllerHdr.m_drive = value;
                ControllerHeader = controllerHdr;
            }
        }

        public WELLEVIO_FAT16_FUNCTION_T function
        {
            get
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                return controllerHdr.m_function;
            }
            set
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                controllerHdr.m_function = value;
                ControllerHeader = controllerHdr;
            }
        }

        public WELLEVIO_FAT16_STATUS_T return_status
        {
            get
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                return controllerHdr.m_return_status;
            }
            set
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                controllerHdr.m_return_status = value;
                ControllerHeader = controllerHdr;
            }
        }

        public ushort written_blocks
        {
            get
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                return controllerHdr.m_written_blocks;
            }
            set
            {
                WELLEVIO_FAT16_HDR_T controllerHdr = ControllerHeader;
                controllerHdr.m_written_blocks = value;
                ControllerHeader = controllerHdr;
            }
        }

        /// <summary>
        /// Counts 1024-byte blocks: 3 written blocks give 3072, and the largest ushort, 65535,
        /// gives 67,107,840, which fits in int.
        /// </summary>
        public int bytes_written => written_blocks * 1024;

        public static Fat16Command ParseCommand(Frame packet)
        {
            //Extract the command data pointed to in the packet into a byte array
            int headerSize = CommonCodebase.Marshal_SizeOf<WELLEVIO_SUBPKT_HDR_T>();
            // A frame with no payload gives a buffer that holds only the header.
            int dataSize =
                packet.Payload == null
                    ? 0
                    : packet.Payload.Length; //Take null into account
            // The subclasses parse from the start of the WELLEVIO header, so the header is written in
            // front of the command data before the body is read.
            var tempArray = new byte[headerSize + dataSize]; //Need to copy the header and the packet data into this array
            int offset = 0;

            // WriteTo advances offset past the header, so the payload is copied right after it.
            packet.Header.WriteTo(tempArray, ref offset);
            if (packet.Payload != null)
            {
                Buffer.BlockCopy(packet.Payload, 0, tempArray, offset, packet.Payload.Length);
            }

            byte[] temp_ch = new byte[CommonCodebase.Marshal_SizeOf<WELLEVIO_FAT16_HDR_T>()];
            // The FAT16 header is read from byte 0 of the combined buffer, not from the payload
            // start; only its function is used here, and the chosen subclass parses the same
            // buffer again.
            Buffer.BlockCopy(tempArray, 0, temp_ch, 0, CommonCodebase.Marshal_SizeOf<WELLEVIO_FAT16_HDR_T>());
            var controllerHeader = CommonCodebase.FromBytes<WELLEVIO_FAT16_HDR_T>(temp_ch);

            // Picks the subclass by function; DELETE is built as Fat16ReadWriteCommand, and any
            // function not listed returns null, so callers must handle a null result.
            switch (controllerHeader.m_function)
            {
                case WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_READ:
                    return new FileReadCommand(tempArray);
                case WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_WRITE:
                    return new FileWriteCommand(tempArray);
                case WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_DELETE:
                    return new Fat16ReadWriteCommand(tempArray);
                case WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_TRANSFER:
                    return new Fat16TransferCommand(tempArray);
                case WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_FILES:
                    return new FatFilesCommand(tempArray);
                case WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_DRIVES:
                    return new FatDrivesCommand(tempArray);
                case WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_RENAME:
                    return new Fat16RenameCommand(tempArray);
                default:
                    return null;
            }
        }

        public override WELLEVIO_COMMAND_T Command => WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_WELLEVIO_FAT16;

        public override bool Validate()
        {
            // Checks run in order and stop at the first failure, which sets InconsistencyError and
            // returns false without calling the base check; an undefined function is reported even
            // when the status is undefined too.
            if (!Enum.IsDefined(typeof(WELLEVIO_FAT16_FUNCTION_T), function))
            {
                InconsistencyError = string.Format(
                    "Invalid commandType[{0}] parameter value specified for WELLEVIO_FAT16_FUNCTION_T",
                    function);
                return false;
            }

            if (!Enum.IsDefined(typeof(WELLEVIO_FAT16_STATUS_T), return_status))
            {
                InconsistencyError = string.Format(
                    "Invalid commandType[{0}] parameter value specified for WELLEVIO_FAT16_STATUS_T",
                    return_status);
                return false;
            }

            return base.Validate();
        }

        public override string ToString()
        {
            return base.ToString() +
                $"function[{function}]drive[{drive}]identifier[{identifier}]return_seq[{return_seq}]return_status[{return_status}]";
        }

        /// <summary>
        /// Unlike ToString, separates fields with spaces and adds written_blocks.
        /// </summary>
        public override string Description => base.ToString() +
                                             $" function[{function}] drive[{drive}] return_status[{return_status}] identifier[{identifier}] return_seq[{return_seq}] written_blocks[{written_blocks}]";

        /// <summary>
        /// Two commands are equal when identifier and return_seq match, whatever their function or
        /// drive; other must not be null, since its fields are read directly.
        /// </summary>
        public virtual bool Equals(Fat16Command other)
        {
            if (identifier == other.identifier && return_seq == other.return_seq)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Orders by identifier, then return_seq, in step with Equals: identifier 2 with return_seq
        /// 9 sorts before identifier 3 with return_seq 1.
        /// </summary>
        public int CompareTo(Fat16Command other)
        {
            var retval = identifier.CompareTo(other.identifier);
            if (retval != 0)
            {
                return retval;
            }

            return return_seq.CompareTo(other.return_seq);
        }

        /// <summary>
        /// Returns the value unchanged; subclass file_name setters pass the name through it.
        /// </summary>
        internal static string Identity(string value)
        {
            return value;
        }
    }
}
