namespace Utilities
{
    using System;

    /// <summary>
    /// Вызывает заданное действие при освобождении объекта.<para/>
    /// Объект является одноразовым. Необходимо разместить вызов метода Dispose в using.
    /// </summary>
    public sealed class ActionDisposable : IDisposable
    {
        private Action action;

        public ActionDisposable(Action action)
        {
            this.action = action;
        }

        /// <summary>
        /// The action is cleared after it runs, so repeated Dispose calls do nothing. If the action
        /// throws, it is not cleared and runs again on the next Dispose.
        /// </summary>
        public void Dispose()
        {
            this.action?.Invoke();
            this.action = null;
        }
    }
}
