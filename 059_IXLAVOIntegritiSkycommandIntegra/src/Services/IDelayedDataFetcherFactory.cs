/*
 * Creates a DelayedDataFetcher from a fetching task, a message-based triggering condition and an
 * optional immediate-completion flag.
 */
using IXLAVO.ORM;
using System;
using System.Threading.Tasks;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public interface IDelayedDataFetcherFactory
    {
        DelayedDataFetcher CreateDelayedDataFetcher(Func<Message, Task> fetchingTask, Func<Message, bool> triggeringCondition, bool immediateCompletion = false);
    }
}
