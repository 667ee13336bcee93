namespace Utilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Класс, который содержит ссылки на набор объектов, реализующих интерфейс IDisposable.<para/>
    /// При его вызове будет осуществлен вызов на реализацию интерфейса IDisposable для каждого из объектов содержащихся в группе.
    /// </summary>
    public sealed class DisposableCollection : IDisposable
    {
        private readonly Stack<IDisposable> disposables;

        /// <summary>
        /// The stack pops the last argument first, so items are disposed in reverse order. Null
        /// entries are skipped.
        /// </summary>
        public DisposableCollection(params IDisposable[] items)
        {
            disposables = new Stack<IDisposable>(items);
        }

        public void Dispose()
        {
            while (disposables.Count > 0)
            {
                // Each item is popped before its Dispose runs. If one throws, a later Dispose call
                // continues with the remaining items.
                disposables.Pop()?.Dispose();
            }
        }
    }
}
