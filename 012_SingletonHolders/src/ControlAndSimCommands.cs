using System;
using System.Text;

using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    #region Test specific Overridden SEND & RECEIVE Commands [WELLEVIO]

    /// <summary>
    /// Miscellaneous control command; the same class is used to build the outgoing request and to
    /// hold a decoded response, where the result field is filled in.
    /// </summary>
    public sealed class MiscControlCommand : ProtocolMessage
    {
        public WELLEVIO_MISC_CONTROL_CMD_T controlCommand;

        public MiscControlCommand(WELLEVIO_CHANNEL_TYPES_T channel)
        {
            Channel = channel;
        }

        ///// <summary>
        ///// Constructor for received data
        ///// </summary>
        ///// <param name="response"></param>
        internal MiscControlCommand(Frame response)
        {
            Decode(response);
        }

        // Public Properties
        public WELLEVIO_MISC_CONTROL_TYPE type { get { return controlCommand.m_type; } set { controlCommand.m_type = value; } }
        /// <summary>
        /// Only meaningful on a decoded response; on an outgoing request it holds whatever was last
        /// set.
        /// </summary>
        public WELLEVIO_MISC_RESULT result { get { return controlCommand.m_result; } set { controlCommand.m_result = value; } }   // response only

        public override WELLEVIO_COMMAND_T Command { get { return WELLEVIO_COMMAND_T.MISC_CONTROL; } }

        /// <summary>
        /// Rebuilds the full struct image from the frame header and data, decodes it into
        /// controlCommand, and reports whether the result passes validation.
        /// </summary>
        bool Decode(Frame response)
        {
            // turn the response data into a byte array
            SubPacket encodedPacket = response.Header;

            // resize the pdu command to the expected command size
            // not all responses will be the exact size as the command.
            byte[] responseData = new byte[SubPacket.HeaderSize + response.Payload.Length];

            // The header is written back in front of the data so the byte layout matches the full
            // struct, header first, before FromBytes reads it from offset 0.
            int offset = 0;
            encodedPacket.WriteTo(responseData, ref offset);
            // Only response.Data.Length bytes are copied, so a response shorter than the struct
            // leaves the remaining bytes zero in the buffer passed to FromBytes.
            Array.Copy(response.Payload, 0, responseData, offset, response.Payload.Length);

            // set the command data
            controlCommand = CommonCodebase.FromBytes<WELLEVIO_MISC_CONTROL_CMD_T>(responseData, 0);

            // validate the decoded command
            return Validate();
        }

        // SEND specific functions
        public override bool Validate()
        {
            return base.Validate();
        }
        public override byte[] ToPayload()
        {
            byte[] tempData = CommonCodebase.ToBytes<WELLEVIO_MISC_CONTROL_CMD_T>(controlCommand);

            // The struct's serialized form starts with a SubPacket header; the payload is
            // everything after it, so this length is the struct size minus SubPacket.HeaderSize and
            // would be negative if the struct were smaller than the header.
            byte[] commandData = new byte[tempData.Length - SubPacket.HeaderSize];

            Array.Copy(tempData, SubPacket.HeaderSize, commandData, 0, commandData.Length);

            //// Optional Data - No Encoding Needed
            // No Optional Data

            return commandData;
        }

        /// <summary>
        /// Display the clean decoded command details on the user interface
        /// </summary>
        public override string Description
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                StringBuilder AppendString;
                // Each label and value is left-aligned and padded to 15 characters so the rows
                // line up as columns.
                const int fieldSize = 15;

                // Decode the basic details i.e. Type, Name, Length
                AppendString = sb.Append(base.Description);

                // Type
                AppendString = sb.Append(String.Format("{0,-" + fieldSize + "}", "Type")).Append(String.Format("{0,-" + fieldSize + "}", type)).Append("\n");
                // Result
                AppendString = sb.Append(String.Format("{0,-" + fieldSize + "}", "Result")).Append(String.Format("{0,-" + fieldSize + "}", result)).Append("\n");

                return sb.ToString();
            }
        }
    }

    /// <summary>
    /// Carries a 16-byte SIM licence; the setter rejects longer arrays with an exception and passes
    /// shorter ones to Populate.
    /// </summary>
    public sealed class WriteSimLicenseCommand : ProtocolMessage
    {
        private WELLEVIO_WRITE_SIM_LICENSE_CMD_T m_data;

        public WriteSimLicenseCommand(WELLEVIO_CHANNEL_TYPES_T channel)
        {
            Channel = channel;
        }

        ///// <summary>
        ///// Constructor for received data
        ///// </summary>
        ///// <param name="response"></param>
        internal WriteSimLicenseCommand(Frame response)
        {
            Decode(response);
        }

        // Public Properties
        public byte[] License { get { return m_data.SubArray(0, 16); } set { if (value.Length > 16)  throw new ArgumentOutOfRangeException("License", "Maximum license length is 16 bytes"); m_data.Populate(value); } }

        public override WELLEVIO_COMMAND_T Command { get { return WELLEVIO_COMMAND_T.WRITE_SIM_LICENSE; } }

        bool Decode(Frame response)
        {
            // turn the response data into a byte array
            SubPacket encodedPacket = response.Header;

            // resize the pdu command to the expected command size
            // not all responses will be the exact size as the command.
            byte[] responseData = new byte[SubPacket.HeaderSize + response.Payload.Length];

            // The header is placed first so the licence bytes land at the offsets the struct
            // expects.
            int offset = 0;
            encodedPacket.WriteTo(responseData, ref offset);
            Array.Copy(response.Payload, 0, responseData, offset, response.Payload.Length);

            // set the command data
            m_data = CommonCodebase.FromBytes<WELLEVIO_WRITE_SIM_LICENSE_CMD_T>(responseData, 0);

            // validate the decoded command
            return Validate();
        }

        // SEND specific functions
        public override bool Validate()
        {
            return base.Validate();
        }
        public override byte[] ToPayload()
        {
            byte[] tempData = CommonCodebase.ToBytes<WELLEVIO_WRITE_SIM_LICENSE_CMD_T>(m_data);

            // Strips the SubPacket header bytes from the serialized struct; the header is sent
            // separately, so only the command body goes into the payload.
            byte[] commandData = new byte[tempData.Length - SubPacket.HeaderSize];

            Array.Copy(tempData, SubPacket.HeaderSize, commandData, 0, commandData.Length);

            //// Optional Data - No Encoding Needed
            // No Optional Data

            return commandData;
        }

        /// <summary>
        /// ToString() method of the data class
        /// </summary>
        /// <returns></returns>
        public override string ToString() { return base.Description; }

        /// <summary>
        /// Display the clean decoded command details on the user interface
        /// </summary>
        public override string Description
        {
            get
            {
                // The licence is shown as space-separated hex after the common description.
                return base.Description + "License: " + PacketCodec.ToSpacedHex(License);
            }
        }
    }

    /// <summary>
    /// Reports the outcome of a SIM write; status and error are only populated on a decoded
    /// response.
    /// </summary>
    public sealed class SimWriteStatusCommand : ProtocolMessage
    {
        // member variables
        private WELLEVIO_SIM_WRITE_STATUS_CMD_T m_data;

        public SimWriteStatusCommand(WELLEVIO_CHANNEL_TYPES_T channel)
        {
            Channel = channel;
        }

        ///// <summary>
        ///// Constructor for received data
        ///// </summary>
        ///// <param name="response"></param>
        internal SimWriteStatusCommand(Frame response)
        {
            Decode(response);
        }

        // Public Properties
        public SIM_WRITE_STATUS_T Status { get { return m_data.m_status; } set { m_data.m_status = value; } }   // response only
        public SIM_WRITE_ERR_CODE_T Error { get { return m_data.m_error; } set { m_data.m_error = value; } }     // response only

        /// <summary>
        /// A response counts as failed when the status says so or when any non-zero error code is
        /// present, even if the status itself is not the failed value.
        /// </summary>
        public bool Failed { get { return (Status == SIM_WRITE_STATUS_T.SIM_WRITE_STATUS_FAILED || Error != 0) ? true : false; } }

        public override WELLEVIO_COMMAND_T Command { get { return WELLEVIO_COMMAND_T.SIM_WRITE_STATUS; } }

        bool Decode(Frame response)
        {
            // turn the response data into a byte array
            SubPacket encodedPacket = response.Header;

            // resize the pdu command to the expected command size
            // not all responses will be the exact size as the command.
            byte[] responseData = new byte[SubPacket.HeaderSize + response.Payload.Length];

            // Header goes first so status and error decode from their struct offsets; a short
            // response leaves the missing bytes zero, which reads as no error.
            int offset = 0;
            encodedPacket.WriteTo(responseData, ref offset);
            Array.Copy(response.Payload, 0, responseData, offset, response.Payload.Length);

            // set the command data
            m_data = CommonCodebase.FromBytes<WELLEVIO_SIM_WRITE_STATUS_CMD_T>(responseData, 0);

            // validate the decoded command
            return Validate();
        }

        // SEND specific functions
        public override bool Validate()
        {
            return base.Validate();
        }
        public override byte[] ToPayload()
        {
            byte[] tempData = CommonCodebase.ToBytes<WELLEVIO_SIM_WRITE_STATUS_CMD_T>(m_data);

            // Same header stripping as the other commands: payload length equals the struct size
            // minus SubPacket.HeaderSize.
            byte[] commandData = new byte[tempData.Length - SubPacket.HeaderSize];

            Array.Copy(tempData, SubPacket.HeaderSize, commandData, 0, commandData.Length);

            //// Optional Data - No Encoding Needed
            // No Optional Data

            return commandData;
        }

        /// <summary>
        /// ToString() method of the data class
        /// </summary>
        /// <returns></returns>
        public override string ToString() { return base.Description; }

        /// <summary>
        /// Display the clean decoded command details on the user interface
        /// </summary>
        public override string Description
        {
            get
            {
                return base.Description;
            }
        }
    }

    #endregion Test specific Overridden SEND & RECEIVE Commands [WELLEVIO]
}
