using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
    /// <summary>
    /// One record change queued for a controller (the sync service's operation; ControllerChannel3
    /// sends it and tracks it as a queued message until the controller acknowledges it). Written
    /// from its callers: the sync builds it, the channel numbers it when sent, confirms it by
    /// sequence and slot, and drops out-of-band writes once confirmed.
    /// </summary>
    public sealed class SyncOperation
    {
        public enum Operations
        {
            Write,
            Delete,
            Refresh
        }

        private readonly List<long> entityIds = new List<long>();

        public SyncOperation(Operations operation, Controller controller, EntityKey entity)
        {
            Operation = operation;
            Controller = controller;
            Entity = entity;
        }

        public Operations Operation { get; private set; }

        public bool IsDelete => Operation == Operations.Delete;

        public Controller Controller { get; private set; }

        /// <summary>The controller record the operation is for (the sync calls it the reference).</summary>
        public EntityKey Entity { get; private set; }

        public EntityKey Reference => Entity;

        /// <summary>The record's bytes as sent (the sync compares them as Data).</summary>
        public byte[] Record { get; set; }

        public byte[] Data => Record;

        /// <summary>Extra records that follow the first in Record, each of the same length.</summary>
        public int SubRecordCount { get; set; }

        public byte Flags { get; set; }

        /// <summary>The frame sequence the channel gave it when it was sent.</summary>
        public ushort Sequence { get; set; }

        public long RowVersion { get; set; }

        /// <summary>The row-version kind it was dispatched under; the channel confirms per slot.</summary>
        public int SyncOrder { get; set; }

        public int Slot => SyncOrder;

        public long EntityId => entityIds.Count > 0 ? entityIds[0] : 0L;

        public void AddEntityId(long id)
        {
            entityIds.Add(id);
        }

        /// <summary>The out-of-band write this operation stands for; it is removed once confirmed.</summary>
        public Guid RecordId { get; private set; }

        public bool RemoveOnConfirm { get; private set; }

        public void SetPendingWrite(PendingOutOfBandControllerWrite pendingWrite)
        {
            RecordId = pendingWrite.ID;
            RemoveOnConfirm = true;
        }

        /// <summary>The controller database version that acknowledged the write.</summary>
        public uint ConfirmedVersion { get; private set; }

        public void MarkConfirmed(uint dbVersion)
        {
            ConfirmedVersion = dbVersion;
        }
    }
}
