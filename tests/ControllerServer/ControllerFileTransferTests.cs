using System;
using System.Linq;
using Holders;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A file sent to a controller (015 ControllerFileTransfer) goes out as FAT16 transfer packets
    /// of at most 976 bytes, each naming the file, its total size and its offset, numbered from 1.
    /// </summary>
    public class ControllerFileTransferTests
    {
        [Fact]
        public void FileIsSplitInto976BytePartsInOrder()
        {
            var file = Enumerable.Range(0, 2000).Select(i => (byte)i).ToArray();
            var info = new ControllerFileInfo { FileName = "FIRMWARE.BIN", Size = 5 };

            var transfer = new ControllerFileTransfer(Guid.NewGuid(), 7, info, file);

            Assert.Equal(2000, transfer.FileInfo.Size);
            var packets = transfer.Packets;
            Assert.Equal(new uint[] { 0, 976, 1952 }, packets.Select(p => p.Offset).ToArray());
            Assert.Equal(new uint[] { 976, 976, 48 }, packets.Select(p => p.BytesToReadWrite).ToArray());
            Assert.Equal(new ushort[] { 1, 2, 3 }, packets.Select(p => p.return_seq).ToArray());
            Assert.All(packets, p => Assert.Equal("FIRMWARE.BIN", p.Path));
            Assert.All(packets, p => Assert.Equal(2000u, p.TotalFileSize));
            Assert.Equal(file, packets.SelectMany(p => p.Data).ToArray());
        }

        [Fact]
        public void EmptyFileGivesNoPackets()
        {
            var transfer = new ControllerFileTransfer(Guid.NewGuid(), 7, new ControllerFileInfo(), new byte[0]);
            Assert.Empty(transfer.Packets);
        }
    }
}
