using System;
using System.Runtime.CompilerServices;

namespace Scheduling
{
    public interface INotifier {
        /// <summary>
        /// Handlers receive the raising object and a TaskScheduledEventArgs instance.
        /// </summary>
        event EventHandler<TaskScheduledEventArgs> TaskScheduled;
        void Start();
        void Stop();
    }
}
