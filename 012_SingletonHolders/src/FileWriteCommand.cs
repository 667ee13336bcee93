using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Write request whose body struct also carries the FAT16 header, the file name and the sizes.
    /// </summary>
    public sealed class FileWriteCommand : Fat16Command
    {
        private WELLEVIO_FAT16_RW_CMD_T WriteFileInformation;

        /// <summary>
        /// Builds from a received buffer that starts with the WELLEVIO header; the result of validation
        /// is not kept, so check LastError or call Validate again.
        /// </summary>
        internal FileWriteCommand(byte[] data)
        {
            FromBytes(data);
        }

        public FileWriteCommand(WELLEVIO_CHANNEL_TYPES_T type) : base()
        {
            Channel = type;
            // The body is reset here, which would also clear the header, so the header is saved
            // first and put back afterwards.
            var controllerHeader = ControllerHeader;
            WriteFileInformation = default(WELLEVIO_FAT16_RW_CMD_T);
            ControllerHeader = controllerHeader;
            function = WELLEVIO_FAT16_FUNCTION_T.WELLEVIO_FAT16_WRITE;
        }

        /// <summary>
        /// Points the base header properties at the header inside WriteFileInformation, keeping
        /// both in step.
        /// </summary>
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

        public uint total_file_size
        {
            get => WriteFileInformation.m_total_file_size;
            set => WriteFileInformation.m_total_file_size = value;
        }

        public uint bytes_to_read_write
        {
            get => WriteFileInformation.m_bytes_to_read_write;
            set => WriteFileInformation.m_bytes_to_read_write = value;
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
            // The serialised body begins with the WELLEVIO header, which is sent separately, so only
            // the bytes after it form the payload.
            var payload = new byte[byteStream.Length - CommonCodebase.Marshal_SizeOf<WELLEVIO_SUBPKT_HDR_T>()];
            Buffer.BlockCopy(byteStream, CommonCodebase.Marshal_SizeOf<WELLEVIO_SUBPKT_HDR_T>(), payload, 0, payload.Length);
            return payload;
        }

        public override string Description =>
            base.Description + $" file_name[{file_name}]";
    }
}
