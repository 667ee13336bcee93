/*
 * Contract for a startable, stoppable task that raises status-change events carrying connection
 * arguments.
 */
using System;

namespace Holders
{
    public interface IServiceTask
    {
        event EventHandler<ConnectionEventArgs> StatusChanged;

        void Start();

        void Stop();
    }
}
