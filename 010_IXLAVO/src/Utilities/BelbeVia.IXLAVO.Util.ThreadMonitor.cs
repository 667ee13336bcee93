/*
 * Runs a watchdog on its own thread. Every SecondsBetweenRuns seconds it queues a heartbeat task,
 * then logs the delay until that task ran along with current thread-pool usage. Start launches a
 * loop that calls TriggerRun and then waits on waitLock; Dispose clears isRunning and pulses that
 * lock, so the loop wakes and exits. RunHeartbeat and ProcessHeartbeat share processingLock and
 * the isProcessing flag, so a heartbeat is skipped with a warning while the previous one is still
 * pending. The latest busy and minimum counts stay in fields for GetThreadPoolStats.
 */
namespace Utilities {
  public class ThreadPoolMonitor: System.IDisposable {
    private int secondsBetweenRuns;
    private int secondsBeforeTerminatingLatencyTest;
    private bool isProcessing;
    private bool isRunning;
    private int busyWorkerThreads;
    private int busyIoThreads;
    private int minWorkerThreads;
    private int minIoThreads;
    private System.Threading.Thread workerThread;
    private object processingLock = new object();
    private TickTime
     lastRunStart
      = TickTime.Now;
    private long sequence = 1;
    private object waitLock = new object();
    public ThreadPoolMonitor() {
      SecondsBetweenRuns = 120;
      SecondsBeforeTerminatingLatencyTest = 300000;
    }
    public int SecondsBetweenRuns {
      get {
        return secondsBetweenRuns;
      }
      set {
        secondsBetweenRuns = value;
      }
    }
    public int SecondsBeforeTerminatingLatencyTest {
      get {
        return secondsBeforeTerminatingLatencyTest;
      }
      set {
        secondsBeforeTerminatingLatencyTest = value;
      }
    }
    public void Start() {
      if (isRunning) {
        return;
      }
      isRunning = true;
      workerThread
       = new System.Threading.Thread(RunLoop, 262144);
      // A background thread does not keep the process alive if Dispose is never called.
      workerThread.IsBackground = true;
      workerThread.Start();
    }
    private void RunHeartbeat() {
      lock (processingLock) {
        // isProcessing stays true until the previous task has run ProcessHeartbeat, so in that
        // case this call returns without queuing another task.
        if (isProcessing) {
          IXLAVO.Logging.Log.Write(
           IXLAVO.Logging.LogLevel.Warning,
           "Watchdog Heartbeat overlap, we are exiting early/dirty and"
            + " dumping standard logging.");
          return;
        }
        isProcessing = true;
        lastRunStart
         = TickTime.Now;
        BackgroundInvoker.RunInBackground(
         new System.Action<TickTime, long>(ProcessHeartbeat),
         new object[] { lastRunStart, sequence++ });
      }
    }
    private void ProcessHeartbeat(
     TickTime
      started,
     long sequenceNumber) {

      lock (processingLock) {
        if (sequenceNumber != sequence - 1) {
          IXLAVO.Logging.Log.Write(
           IXLAVO.Logging.LogLevel.Warning,
           "Watchdog Heartbeat Processing "
            + "Detected Out Of Order Aggregation Response!");
        }
        System.TimeSpan elapsed
         = TickTime.Subtract(
         TickTime.Now,
         started);
        IXLAVO.Logging.LogLevel level = IXLAVO.Logging.LogLevel.Trace;
        // Example: a task that starts 1.5 s after RunHeartbeat logs at Warning, while one that
        // starts within 1 s logs at Trace.
        if (elapsed > System.TimeSpan.FromSeconds(1)) {
          level = IXLAVO.Logging.LogLevel.Warning;
        }
        int maxWorker, maxIo;
        System.Threading.ThreadPool.GetMaxThreads(out maxWorker, out maxIo);
        int minWorker, minIo;
        System.Threading.ThreadPool.GetMinThreads(
         out minWorker,
         out minIo);
        int availableWorker, availableIo;
        System.Threading.ThreadPool.GetAvailableThreads(
         out availableWorker,
         out availableIo);
        // Busy counts are derived as maximum minus available; for example, 32767 maximum workers
        // with 32760 available gives 7 busy.
        busyWorkerThreads = maxWorker - availableWorker;
        busyIoThreads = maxIo - availableIo;
        minWorkerThreads = minWorker;
        minIoThreads = minIo;
        string stats = string.Format(
         "ThreadPool Availability   BUSY:{0} / {1}, MIN:{2} / {3}, MAX:{4} / {5}",
         busyWorkerThreads,
         busyIoThreads,
         minWorker,
         minIo,
         maxWorker,
         maxIo);
        IXLAVO.Logging.Log.Write(
         level,
         "Watchdog Sequence={0} Done. Took {1} Total. {2}",
         sequenceNumber,
         elapsed.ToString("g"),
         stats);
        // Clearing the flag last, while still under the lock, is what lets the next RunHeartbeat
        // queue a new task.
        isProcessing = false;
      }
    }
    public void TriggerRun() {
      RunHeartbeat();
    }
    private void RunLoop() {
      try {
        while (isRunning) {
          TriggerRun();
          lock (waitLock) {
            if (isRunning) {
              // Waiting on waitLock with a timeout lets the PulseAll in Dispose cut the interval
              // short. The isRunning recheck avoids sleeping a full interval after Dispose has
              // already pulsed.
              System.Threading.Monitor.Wait(
               waitLock,
               SecondsBetweenRuns * 1000);
            }
          }
        }
      } catch (System.Threading.ThreadInterruptedException) {
      }
    }
    public(
     int busyWorkerThreads,
     int busyIoThreads,
     int minWorkerThreads,
     int minIoThreads)
     GetThreadPoolStats() {

      object lockObject = waitLock;
      bool lockTaken = false;
      try {
        System.Threading.Monitor.Enter(lockObject, ref lockTaken);
        // Returns the counts stored by the most recent ProcessHeartbeat; all four are zero until
        // the first one completes.
        return (
         busyWorkerThreads,
         busyIoThreads,
         minWorkerThreads,
         minIoThreads);
      } finally {
        if (lockTaken) {
          System.Threading.Monitor.Exit(lockObject);
        }
      }
    }
    public void Dispose() {
      isRunning = false;
      object lockObject = waitLock;
      bool lockTaken = false;
      try {
        System.Threading.Monitor.Enter(lockObject, ref lockTaken);
        System.Threading.Monitor.PulseAll(waitLock);
      } finally {
        if (lockTaken) {
          System.Threading.Monitor.Exit(lockObject);
        }
      }
      // After the pulse, the loop thread gets 100 ms to exit; if it is still running, Interrupt
      // breaks it out of its wait. If Start was never called, the null check skips both steps.
      if (workerThread?.Join(100) == false) {
        workerThread.Interrupt();
      }
      workerThread = null;
    }
  }
}
