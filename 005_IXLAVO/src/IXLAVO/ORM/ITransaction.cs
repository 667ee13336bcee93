/*
 * Transaction contract: commit or roll back, read the isolation level, and subscribe to commit,
 * rollback and dispose events.
 */
using System;
using System.Data;

namespace IXLAVO.ORM
{
public interface ITransaction : IDisposable
{
    event EventHandler Committed;
    event EventHandler RolledBack;
    event EventHandler Disposed;

    IsolationLevel IsolationLevel { get; }

    void Commit();
    void Rollback();
}
}
