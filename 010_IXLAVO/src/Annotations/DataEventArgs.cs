/*
 * Carries one data value for events by building an EventArgs<T> from it and reading Data back
 * through that instance.
 */
using System;
using System.ComponentModel;

using IXLAVO.Util;

namespace Annotations
{

  [Obsolete("DO NOT USE", true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class DataEventArgs<T> : EventArgs
  {
    private readonly EventArgs<T> m_eventArgsImpl;

    public DataEventArgs(T data)
    {
      m_eventArgsImpl = new EventArgs<T>(data);
    }

    public T Data => m_eventArgsImpl.Data;

  } // DataEventArgs

} // Annotations
