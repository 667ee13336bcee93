/*
 * Expresses cleanup as IDisposable: one class runs a wrapped action at most once, the other
 * disposes several objects in reverse of the order given.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.Util.DisposableUtilities
{
    public sealed class DisposableAction : IDisposable
    {
        private Action action;

        public DisposableAction(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            action?.Invoke();
            action = null;
        }
    }
    
    public sealed class DisposableGroup : IDisposable
    {
        private readonly Stack<IDisposable> disposables;

        public DisposableGroup(params IDisposable[] disposables)
        {
            // Popping yields the last argument first. Null entries are skipped, and if one Dispose
            // throws, the rest stay queued for a later call.
            this.disposables = new Stack<IDisposable>(disposables);
        }

        public void Dispose()
        {
            while (disposables.Count > 0)
            {
                disposables.Pop()?.Dispose();
            }
        }
    }
}
