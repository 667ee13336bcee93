/*
 * An immutable progress report raised during an update, holding a status, a current/total pair,
 * message text, an optional exception and caller state. IsCompleted and CanCancel are derived from
 * the status alone, so a handler can check them without knowing the enum.
 */
using System;

namespace IXLAVO.AutoUpdate
{
  public class UpdateProgressEventArgs : EventArgs
  {

    private string m_text;
    private int m_current;
    private int m_total;
    private ProgressStatus m_status;
    private Exception m_exception;
    private object m_userState;

    /// <summary>
    /// None is the default value and counts as neither completed nor cancellable.
    /// </summary>
    public enum ProgressStatus
    {
      None,
      Running,
      CompletedOK,
      CompletedWarning,
      CompletedFail,
      RunningCantCancel
    }

    /// <summary>
    /// The shorter constructors delegate here, passing null for whichever of user state and
    /// exception they omit.
    /// </summary>
    public UpdateProgressEventArgs(ProgressStatus status, int current, int total, string text, object userState, Exception exception)
    {
      Text = text;
      Current = current;
      Total = total;
      Status = status;
      Exception = exception;
      UserState = userState;
    }

    public UpdateProgressEventArgs(ProgressStatus status, int current, int total, string text)
      : this(status, current, total, text, null, null)
    {
    }

    public UpdateProgressEventArgs(ProgressStatus status, int current, int total, string text, Exception exception)
      : this(status, current, total, text, null, exception)
    {
    }

    public UpdateProgressEventArgs(ProgressStatus status, int current, int total, string text, object userState)
      : this(status, current, total, text, userState, null)
    {
    }

    public string Text
    {
      get { return m_text; }
      private set { m_text = value; }
    }

    public int Current
    {
      get { return m_current; }
      private set { m_current = value; }
    }

    public int Total
    {
      get { return m_total; }
      private set { m_total = value; }
    }

    public ProgressStatus Status
    {
      get { return m_status; }
      private set { m_status = value; }
    }

    public Exception Exception
    {
      get { return m_exception; }
      private set { m_exception = value; }
    }

    public object UserState
    {
      get { return m_userState; }
      private set { m_userState = value; }
    }

    /// <summary>
    /// All three Completed states count as finished, whether the outcome was success, warning or
    /// failure.
    /// </summary>
    public bool IsCompleted
    {
      get
      {
        switch (Status)
        {
          case ProgressStatus.CompletedOK:
          case ProgressStatus.CompletedWarning:
          case ProgressStatus.CompletedFail:
            return true;
          default:
            return false;
        }
      }
    }

    public bool CanCancel
    {
      // Only Running allows cancelling; RunningCantCancel, None and all completed states return
      // false.
      get { return Status == ProgressStatus.Running; }
    }

  }
}
