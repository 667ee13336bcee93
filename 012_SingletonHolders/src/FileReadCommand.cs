/*
 * Holds a FAT16 read request whose whole body, header included, is one record, so the base header
 * properties read and write that record's m_header. It is built either by ParseCommand from a
 * received buffer or from a channel with function set to READ, and ToPayload serialises the record
 * for sending.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class FileReadCommand : Fat16Command
    {
        private WELLEVIO_FAT16_RW_CMD_T WriteFileInformation;

        /// <summary>
        /// Builds from a received buffer that starts with the WELLEVIO header; the validation result is
        /// not kept.
        /// </summary>
        internal FileReadCommand(byte[] data)
        {
            FromBytes(data);
        }

        public FileReadCommand(WELLEVIO_CHANNEL_TYPES_T type) : base()
        {
            Channel = type;
            // The base constructor already stored a header in WriteFileInformation through the
            // override; saving it before the reset and writing it back keeps it from being wiped.
            var controllerHeader = ControllerHeader;
            WriteFileInformation = default(WELLEVIO_FAT16_RW_CMD_T);
            ControllerHeader = controllerHeader;
            function = WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_READ;
        }

        protected override WELLEVIO_FAT16_HDR_T ControllerHeader
        {
            get => WriteFileInformation.m_header;
            set => WriteFileInformation.m_header = value;
        }

        public string file_name
        {
            get => WriteFileInformation.GetPath();
            set => WriteFileInformation.SetPath(Fat16Command.Identity(value));
        }

        public override bool Validate()
        {
            return base.Validate();
        }

        private bool FromBytes(byte[] data)
        {
            WriteFileInformation = CommonCodebase.FromBytes<WELLEVIO_FAT16_RW_CMD_T>(data);
            return Validate();
        }

        public override byte[] ToPayload()
        {
            var byteStream = CommonCodebase.ToBytes(WriteFileInformation);
            // Drops the leading WELLEVIO header bytes; what remains is the payload.
            var payload = new byte[byteStream.Length - CommonCodebase.Marshal_SizeOf<WELLEVIO_SUBPKT_HDR_T>()];
            Buffer.BlockCopy(byteStream, CommonCodebase.Marshal_SizeOf<WELLEVIO_SUBPKT_HDR_T>(), payload, 0, payload.Length);
            return payload;
        }

        public override string Description =>
            base.Description + $" file_name[{file_name}]";
    }
}
