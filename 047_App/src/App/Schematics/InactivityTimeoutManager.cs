/*
 * Polls in the background to log the current operator out, either for inactivity or for
 * workstation lockout, by restarting the client process. Each tick first runs the lockout check,
 * which queries the database at most once every 30 seconds. It then compares idle time against the
 * operator type's timeout and shows a warning box that closes itself about when the timeout is
 * reached. Both logout paths write a review record, start a new copy of the executable with a flag
 * argument and kill the current process. The timer is created idle, so StartTimer must be called
 * before anything happens, and Dispose releases it.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
namespace App.Schematics
{
    public class InactivityTimeoutManager : IDisposable
    {
        System.DateTime lastWorkstationCheck = System.DateTime.UtcNow;
        IXLAVO.Util.NonReEntrantTimer timer;
        string hostName;
        public InactivityTimeoutManager()
        {
            // Passing Timeout.Infinite keeps the timer idle until StartTimer gives it a period.
            timer = new IXLAVO.Util.NonReEntrantTimer(OnTimerTick, "InactivityTimeoutManager", null, (int)System.Threading.Timeout.Infinite);
        }
        public void StartTimer()
        {
            // Ticks every 5000 ms.
            timer.ChangePeriod((int)System.TimeSpan.FromSeconds(5).TotalMilliseconds);
        }
        public void StopTimer()
        {
            timer.ChangePeriod(-1);
        }
        void OnTimerTick(object state)
        {
            try
            {
                CheckWorkstationLockout();
                Operator currentOperator = ClientContext.ClientSession.CurrentOperator;
                // Nothing to time out when no operator is logged on, there is no operator type or
                // the mode is None. Returning here also keeps None away from
                // GetTimeSinceLastActivity, which throws for that mode.
                if (currentOperator == null || currentOperator.OperatorType == null || currentOperator.OperatorType.FeaturePermissions.ClientTimeoutMode == ClientTimeoutMode.None)
                    return;
                System.TimeSpan timeoutLength = currentOperator.OperatorType.FeaturePermissions.InactivityTimeoutTime;
                // The warning starts 20 seconds before the timeout. For example, a 300 s timeout
                // warns from 280 s of idle time. A timeout under 20 s gives a negative value, so
                // the warning shows on every tick.
                System.TimeSpan timeWarn = currentOperator.OperatorType.FeaturePermissions.InactivityTimeoutTime - System.TimeSpan.FromSeconds(20);
                System.TimeSpan timePassed = GetTimeSinceLastActivity(currentOperator.OperatorType);
                if (timePassed < timeWarn)
                    return;
                // Example: timeout 300 s and 285 s idle give 15000 ms, so the box closes after
                // 16000 ms, one second past expiry.
                int remainingMilliseconds = (int)(timeoutLength - timePassed).TotalMilliseconds;
                // Show blocks this tick until the box is dismissed or closes itself.
                WpfMessageBox.Show(IXLAVO.Util.TS.Translate("You are about to be automatically logged out of Integriti due to inactivity."), "Inactivity Timeout", remainingMilliseconds + 1000);
                // Idle time is measured again after the box closes, so activity during the warning
                // cancels the logout.
                if (GetTimeSinceLastActivity(currentOperator.OperatorType) > timeoutLength)
                    RestartForInactivity();
            }
            catch (Exception e)
            {
                // Errors are only logged, and the next tick tries again.
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, e, "Exception during InactivityTimeoutManager");
            }
        }

        void CheckWorkstationLockout()
        {
            // lastWorkstationCheck starts at construction time, so the first database query
            // happens about 30 seconds after creation.
            if ((System.DateTime.UtcNow - lastWorkstationCheck).TotalSeconds < 30)
                return;
            // The host name is looked up once and then cached.
            if (string.IsNullOrWhiteSpace(hostName))
                hostName = IXLAVO.Integriti.Common.Util.GetHostName();
            lastWorkstationCheck = System.DateTime.UtcNow;
            // The workstation is matched by a LIKE comparison on host name, and the first match is
            // used. If no record matches, there is no lockout.
            var workstation = ClientContext.ClientSession.DataServices.Query<Workstation>()
                .Where(w => IXLAVO.ORM.LinqHelper.Like(w.HostName, hostName))
                .FirstOrDefault();
            if (workstation == null)
                return;
            // Any lockdown mode other than NotLockedDown forces a logout.
            if (workstation.LockDown != Workstation.LockDownModes.NotLockedDown)
            {
                RestartForLockout(workstation.HostName);
                return;
            }
            // With a lockdown input assigned, the workstation stays usable only while that input
            // shows alarm intensity and its controller is connected.
            if (workstation.LockDownInput != null)
            {
                var inputState = ClientContext.ClientSession.DataServices.Query<InputState>()
                    .Where(o => o.ID == workstation.LockDownInput.ID)
                    .FirstOrDefault();
                if (inputState.SummaryDisplayHint(workstation.LockDownInput).Intensity != StatusIntensity.Alarm)
                {
                    RestartForLockout(workstation.HostName);
                    return;
                }
                if (workstation.LockDownInput.Controller.State.ConnectionStatusWithTimeout == ControllerStateBase.ConnectStatus.NotConnected)
                {
                    RestartForLockout(workstation.HostName);
                    return;
                }
            }
        }
        /// <summary>
        /// Static, so it can be called without a manager instance.
        /// </summary>
        public static void RestartForLockout(string workstationHostName)
        {
            ClientContext.ClientSession.Services.UtilityServices.LogReview(
                   IXLAVO.Util.TS.TranslateFS("Operator '{0}' is being automatically logged out of {1} due to Workstation Lockout",
                   ClientContext.ClientSession.CurrentOperator.Name, workstationHostName),
                   ReviewBase.Transitions.ClientLogout, ReviewBase.Levels.Warning);
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            // The argument tells the new instance why it was started. Kill then ends this process
            // immediately.
            System.Diagnostics.Process.Start(currentProcess.MainModule.FileName, String.Format("--LockoutRestart"));
            currentProcess.Kill();
        }
        void RestartForInactivity()
        {
            ClientContext.ClientSession.Services.UtilityServices.LogReview(
                IXLAVO.Util.TS.TranslateFS("Operator '{0}' is being automatically logged out due to inactivity",
                ClientContext.ClientSession.CurrentOperator.Name),
                ReviewBase.Transitions.ClientLogout,
                ReviewBase.Levels.Warning);
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process.Start(currentProcess.MainModule.FileName, String.Format("--InactivityRestart"));
            currentProcess.Kill();
        }
        /// <summary>
        /// Only AfterComputerInactivity is handled. Any other mode throws, and OnTimerTick catches
        /// and logs the exception.
        /// </summary>
        System.TimeSpan GetTimeSinceLastActivity(OperatorType operatorType)
        {
            if (operatorType.FeaturePermissions.ClientTimeoutMode == ClientTimeoutMode.AfterComputerInactivity)
                return IXLAVO.Util.Misc.GetTimeSinceLastInput();
            throw new Exception("InactivityTimeoutType not handled.");
        }
        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
