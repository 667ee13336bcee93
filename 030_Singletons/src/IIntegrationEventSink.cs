/*
 * Declares a disposable contract that accepts integration event details and reports whether the
 * sink is active.
 */
using System;
using System.Collections.Concurrent;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;

namespace Singletons
{
    public interface IIntegrationEventSink : IDisposable
    {
        bool IsActive { get; }
        void ProcessEvent(IntegrationEventDetails eventDetails);
    }
}
