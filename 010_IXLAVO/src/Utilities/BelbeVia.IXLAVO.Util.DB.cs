/*
 * Times one database command from construction until Dispose, and writes a single log entry when
 * the run is worth reporting. The constructor stores the caller label and the command text, then
 * starts the clock. MarkLap may split the time across two stopwatches, and Dispose adds them back
 * together. Dispose picks the log level: Message when the total exceeds 10 seconds, and Warning
 * when RecordException was called. Otherwise nothing is written.
 */
namespace Utilities {
  public class QueryTimer: System.IDisposable {
    private readonly System.Diagnostics.Stopwatch executionWatch;
    private System.Diagnostics.Stopwatch lapWatch;
    private string from;
    private readonly string rawCommand;
    private string errorText;
    public QueryTimer(System.Data.IDbCommand command, string source) {
      From = source;
      // The command text is read once, here, so any later change to the command's text does not
      // show up in the log.
      rawCommand = CommandTextReader.GetCommandText(command);
      executionWatch = System.Diagnostics.Stopwatch.StartNew();
    }
    public string From {
      get {
        return from;
      }
      set {
        from = value;
      }
    }
    public void RecordException(System.Exception exception) {
      // Only the last recorded exception is kept, because a second call replaces the first. Any
      // non-empty text here forces Warning level in Dispose.
      errorText = "<exception>" + exception.GetType().Name + "</exception>: " + exception.Message + "\n";
    }
    public void MarkLap() {
      // Only the first call has any effect: it stops the execution stopwatch and starts a second
      // one for the rest. Repeated calls cannot restart the lap.
      if (lapWatch != null) {
        return;
      }
      executionWatch.Stop();
      lapWatch = System.Diagnostics.Stopwatch.StartNew();
    }
    public void Dispose() {
      if (executionWatch.IsRunning) {
        executionWatch.Stop();
      }
      // Worked example: 4 s before MarkLap plus 7 s after it gives 11 s, which passes the 10,000
      // ms threshold below.
      System.TimeSpan elapsed = executionWatch.Elapsed;
      if (lapWatch != null) {
        lapWatch.Stop();
        elapsed += lapWatch.Elapsed;
      }
      System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
      IXLAVO.Logging.LogLevel level = IXLAVO.Logging.LogLevel.None;
      bool isLongRunning = false;
      if (elapsed.TotalMilliseconds > 10000) {
        level = IXLAVO.Logging.LogLevel.Message;
        isLongRunning = true;
      }
      string message
        = (isLongRunning ? "<db-profile warning=\"long-duration\">" : "<db-profile>");
      if (System.Linq.Enumerable.Any(parameters)) {
        message = message + ("\n" + "Parameters:" + string.Join(
          "\n",
          System.Linq.Enumerable.Select(
            parameters,
            DelegateCache.cachedSelector ?? (DelegateCache.cachedSelector = DelegateCache.Instance.Bracket))));
        level = IXLAVO.Logging.LogLevel.Debug;
      }
      if (!string.IsNullOrEmpty(errorText)) {
        // Warning overrides the long-duration Message level, and the error wording is placed
        // before the profile tag.
        level = IXLAVO.Logging.LogLevel.Warning;
        message = "Something went wrong while executing crud request: \n" + message + "\n" + "Error:" + errorText;
      }
      if (level != IXLAVO.Logging.LogLevel.None) {
        IXLAVO.Logging.Log.Write(
          level,
          message + "CrudRequest: [" + CommonHelpers.FormatTimeSpan(elapsed) + "]" + "From: [" + From + "]" + "Raw Command: [" + rawCommand);
      }
    }
    [System.Serializable]private sealed class DelegateCache {
      public static System.Func<string, string> cachedSelector;
      public static readonly QueryTimer.DelegateCache Instance
       = new QueryTimer.DelegateCache();
      public DelegateCache() {}
      internal string Bracket(string value) {
        return "123456" + value + "123456";
      }
    }
  }
  public static class CommandTextReader {
    public static string GetCommandText(System.Data.IDbCommand command) {
      return command.CommandText;
    }
  }
  public static class StringExtensions {
    public static string CollapseWhitespace(this string text) {
      if (text == null) {
        return null;
      }
      return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(text, "--.*$", "").Trim(), "[ \\n\\r]+", " ").Trim(), "[\\(\\) ]*$", " ").Trim();
    }
  }
}
