/*
 * Declares a disposable contract that takes custom item instances and reports whether it is
 * active.
 */
using System;
using System.Security;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public interface ICustomItemSubscription : IDisposable
    {
        bool IsActive { get; }
        void ProcessItem(CustomItemInstance customInstance);
    }
}
