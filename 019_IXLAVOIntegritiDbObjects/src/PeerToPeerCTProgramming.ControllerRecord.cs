// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class PeerToPeerCTProgramming
    {
        public const string CLIENT_ID = nameof(ClientCode);

        public const string DEST_CONTROLLER = nameof(DestinationController);

        public const string REVIEW_FILTER = nameof(ReviewFilter);

        public const string PEER_BACKUP_INPUT = nameof(BackupInput);

        public const string PEER_FAIL_INPUT = nameof(FailInput);

        [Column()]
        public byte Flags { get; set; }

        public const string FLAGS = nameof(Flags);

        [Column()]
        public byte Options { get; set; }

        public const string OPTIONS = nameof(Options);
    }
}
