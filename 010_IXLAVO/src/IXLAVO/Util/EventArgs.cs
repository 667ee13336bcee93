using System;

namespace IXLAVO.Util
{
    // Summary:
    //     Typed EventArgs, to avoid writing derivatives all the time
    public class EventArgs<T> : System.EventArgs
    {
        /// <summary>
        /// Data is set only here, so it stays fixed for handlers.
        /// </summary>
        public EventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
