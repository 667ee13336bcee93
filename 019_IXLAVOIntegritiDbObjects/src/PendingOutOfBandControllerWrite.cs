/*
 * Maps a table row that pairs an entity id with a controller id and the time the pair was added,
 * keyed by a Guid made at construction.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class PendingOutOfBandControllerWrite : DBObject
    {
        public PendingOutOfBandControllerWrite()
        {
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// Chaining to the parameterless constructor gives this path a new Guid too.
        /// </summary>
        public PendingOutOfBandControllerWrite(long entityToWriteId, int controllerId) : this()
        {
            this.EntityToWriteId = entityToWriteId;
            this.ControllerId = controllerId;
            // Local time with its offset; the parameterless constructor leaves DateTimeAdded at
            // its default, so only this path stamps it.
            this.DateTimeAdded = DateTimeOffset.Now;
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public long EntityToWriteId { get; set; }

        [Column]
        public int ControllerId { get; set; }

        [Column]
        public DateTimeOffset DateTimeAdded { get; set; }
    }
}
