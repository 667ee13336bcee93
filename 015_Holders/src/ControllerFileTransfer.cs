/*
 * Splits a file's bytes into an ordered list of transfer commands for one controller, each
 * carrying at most 976 bytes with the drive, path, total size, byte offset and a sequence number.
 * The constructor records the file size on the supplied file info and builds every packet up
 * front. Callers then either read the whole list or take packets one at a time through an internal
 * cursor. ReleasePackets empties the list.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
    /// <summary>
    ///     Object to wrap up a transfer
    /// </summary>
    public sealed class ControllerFileTransfer
    {
        /// <summary>
        ///     Controller Transfer to be sent to a controller
        /// </summary>
        /// <param name="transferId">unique ID of the transfer</param>
        /// <param name="controllerId">ID the transfer is targeted for</param>
        /// <param name="controllerFileInfo"></param>
        public ControllerFileTransfer(Guid transferId, int controllerId, ControllerFileInfo controllerFileInfo, byte[] file)
        {
            TransferID = transferId;
            ControllerID = controllerId;
            // FileInfo must be assigned before CreatePayload runs, because that method reads its
            // drive type and file name.
            FileInfo = controllerFileInfo;

            // This writes the size onto the caller's file info object itself.
            FileInfo.Size = file.Length;

            _payloads = CreatePayload(file);
        }

        public Guid TransferID { get; private set; }

        public int ControllerID { get; private set; }

        public ControllerFileInfo FileInfo { get; private set; }

        /// <summary>
        ///     Packets to send to an instance
        /// </summary>
        public List<Fat16TransferCommand> Packets
        {
            get { return _payloads; }
        }

        private List<Fat16TransferCommand> CreatePayload(byte[] file)
        {
            var payloads = new List<Fat16TransferCommand>();

            var fileLength = file.Length;
            uint offset = 0;
            ushort i = 0;
            // The drive type is carried over by its integer value.
            var driveType = (DRIVES_T) Enum.ToObject(typeof(DRIVES_T), (int) FileInfo.DriveType);

            // An empty file yields no packets. A 2000-byte file gives chunks of 976, 976 and 48
            // bytes at offsets 0, 976 and 1952.
            while (fileLength > 0)
            {
                var length = Math.Min(976, file.Length - (int) offset);
                var filePart = new byte[length];
                Array.Copy(file, offset, filePart, 0, length);

                payloads.Add(new Fat16TransferCommand(WELLEVIO_CHANNEL_TYPES_T.CONTROLLER_FILE_TRANSFER)
                {
                    drive = driveType,
                    Path = FileInfo.FileName,
                    TotalFileSize = (uint) file.Length,
                    Offset = offset,
                    BytesToReadWrite = (uint) filePart.Length,
                    Data = filePart,

                    identifier = 1,
                    return_seq = ++i
                });

                offset += (uint) length;
                fileLength -= length;
            }

            return payloads;
        }

        /// <summary>
        ///     Clears the packets
        /// </summary>
        public void ReleasePackets()
        {
            _payloads.Clear();
        }

        internal Fat16TransferCommand NextPacket()
        {
            // Returns null once every packet has been handed out. After ReleasePackets the count
            // is zero, so it also returns null.
            if (_internalIndex < _payloads.Count)
            {
                return _payloads[_internalIndex++];
            }

            return null;
        }

        private readonly List<Fat16TransferCommand> _payloads;
        private int _internalIndex;
    }
}
