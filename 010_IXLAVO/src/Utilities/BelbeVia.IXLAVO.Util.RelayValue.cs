/*
 * Lets one thread run an action and then block until another thread supplies a result through
 * SetValue, or until a timeout passes. Both waiting methods hold the lock while calling the
 * action. A SetValue from another thread therefore cannot enter until Monitor.Wait releases the
 * lock, so its pulse arrives after the wait has begun.
 */
namespace Utilities {
  public class ValueWaiter<
   SettingValue> {
    private SettingValue value;
    private object syncRoot = new object();
    public ValueWaiter() { }
    public SettingValue InvokeAndWait(
     System.Action action,
     int timeoutMilliseconds) {
      lock (syncRoot) {
        value = default(SettingValue);
        action();
        System.Threading.Monitor.Wait(
         syncRoot,
         timeoutMilliseconds);
        // On timeout this returns the default unless a value was stored during this wait.
        return value;
      }
    }
    public SettingValue InvokeAndWaitOr(
     System.Action action, 
     int timeoutMilliseconds,
     SettingValue fallback) {
      lock (syncRoot) {
        // Unlike InvokeAndWait, this does not clear the stored value first; on timeout the
        // fallback is returned instead.
        action();
        if (!System.Threading.Monitor.Wait(
         syncRoot,
         timeoutMilliseconds)) {

          return fallback;
        }
        return value;
      }
    }
    public void SetValue(
     SettingValue newValue) {
      object lockObject = syncRoot;
      bool lockTaken = false;
      try {
        System.Threading.Monitor.Enter(lockObject, ref lockTaken);
        value = newValue;
        System.Threading.Monitor.PulseAll(syncRoot);
      } finally {
        if (lockTaken) {
          System.Threading.Monitor.Exit(lockObject);
        }
      }
    }
  }
}
