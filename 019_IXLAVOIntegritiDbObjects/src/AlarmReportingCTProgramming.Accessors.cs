/*
 * Private get/set method pairs for the alarm-reporting communications-task programming record,
 * each pair reading or assigning one field of the instance. No method validates, converts, clamps
 * or notifies: a setter overwrites its field with the argument exactly as passed, and a getter
 * returns whatever the field holds at that moment. No method calls another, so the pairs share no
 * state beyond the object's own fields and need no call order. The parameter types alone set the
 * accepted ranges: byte for delays and counts, ushort for ports, long for tick values.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using PostSharp.Aspects;
using PostSharp.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        private DNSName GetPrimaryDns()
        {
            return primaryDns;
        }

        /// <summary>
        /// Replaces the primary DNS value outright, with no check that it differs from the
        /// secondary or backup DNS values.
        /// </summary>
        private void SetPrimaryDns(DNSName value)
        {
            primaryDns = value;
        }

        private string GetReceiverAccount()
        {
            return receiverAccount;
        }

        /// <summary>
        /// Any string is stored, including an empty string or null; no length or format rule
        /// applies here.
        /// </summary>
        private void SetReceiverAccount(string value)
        {
            receiverAccount = value;
        }

        private string GetAuthKey()
        {
            return authKey;
        }

        /// <summary>
        /// The key string is kept in the field as given and handed back unchanged by GetAuthKey,
        /// with no transformation in either direction.
        /// </summary>
        private void SetAuthKey(string value)
        {
            authKey = value;
        }

        private long GetTimeoutTicks()
        {
            return heartbeatIntervalTicks;
        }

        private void SetTimeoutTicks(long value)
        {
            heartbeatIntervalTicks = value;
        }

        private bool GetAutoReset()
        {
            return autoReset;
        }

        private void SetAutoReset(bool value)
        {
            autoReset = value;
        }

        private byte GetRetryCount()
        {
            return retryCount;
        }

        /// <summary>
        /// The byte parameter limits the count to 0–255; 0 is stored like any other value, and no
        /// upper limit below 255 is imposed here.
        /// </summary>
        private void SetRetryCount(byte value)
        {
            retryCount = value;
        }

        private Input GetTriggerInput()
        {
            return triggerInput;
        }

        /// <summary>
        /// Replaces any previously assigned trigger input; assigning the same input to several
        /// roles, such as trigger and reset, is not prevented by any setter in this class.
        /// </summary>
        private void SetTriggerInput(Input value)
        {
            triggerInput = value;
        }

        private Input GetResetInput()
        {
            return resetInput;
        }

        private void SetResetInput(Input value)
        {
            resetInput = value;
        }

        private byte GetTriggerDelay()
        {
            return triggerDelay;
        }

        /// <summary>
        /// As with the other delay setters, the byte type bounds the value to 0–255; the unit of
        /// the delay is not defined by these methods.
        /// </summary>
        private void SetTriggerDelay(byte value)
        {
            triggerDelay = value;
        }

        private Input GetArmInput()
        {
            return armInput;
        }

        private void SetArmInput(Input value)
        {
            armInput = value;
        }

        private Input GetDisarmInput()
        {
            return disarmInput;
        }

        private void SetDisarmInput(Input value)
        {
            disarmInput = value;
        }

        private byte GetArmDelay()
        {
            return armDelay;
        }

        private void SetArmDelay(byte value)
        {
            armDelay = value;
        }

        private Input GetPanicInput()
        {
            return panicInput;
        }

        private void SetPanicInput(Input value)
        {
            panicInput = value;
        }

        private Input GetTamperInput()
        {
            return tamperInput;
        }

        /// <summary>
        /// Tamper, battery, override, exit and bypass delays follow the same pattern: a byte stored
        /// with no check against the paired input being set.
        /// </summary>
        private void SetTamperInput(Input value)
        {
            tamperInput = value;
        }

        private byte GetTamperDelay()
        {
            return tamperDelay;
        }

        private void SetTamperDelay(byte value)
        {
            tamperDelay = value;
        }

        private Input GetAcInput()
        {
            return acInput;
        }

        private void SetAcInput(Input value)
        {
            acInput = value;
        }

        private Input GetBatteryInput()
        {
            return batteryInput;
        }

        private void SetBatteryInput(Input value)
        {
            batteryInput = value;
        }

        private byte GetBatteryDelay()
        {
            return batteryDelay;
        }

        private void SetBatteryDelay(byte value)
        {
            batteryDelay = value;
        }

        private Input GetLowBatteryInput()
        {
            return lowBatteryInput;
        }

        private void SetLowBatteryInput(Input value)
        {
            lowBatteryInput = value;
        }

        private Input GetOverrideInput()
        {
            return overrideInput;
        }

        private void SetOverrideInput(Input value)
        {
            overrideInput = value;
        }

        private byte GetOverrideDelay()
        {
            return overrideDelay;
        }

        private void SetOverrideDelay(byte value)
        {
            overrideDelay = value;
        }

        private Input GetServiceInput()
        {
            return serviceInput;
        }

        private void SetServiceInput(Input value)
        {
            serviceInput = value;
        }

        private Input GetExitInput()
        {
            return exitInput;
        }

        private void SetExitInput(Input value)
        {
            exitInput = value;
        }

        private byte GetExitDelay()
        {
            return exitDelay;
        }

        private void SetExitDelay(byte value)
        {
            exitDelay = value;
        }

        private Input GetResumeInput()
        {
            return resumeInput;
        }

        private void SetResumeInput(Input value)
        {
            resumeInput = value;
        }

        private Input GetBypassInput()
        {
            return bypassInput;
        }

        private void SetBypassInput(Input value)
        {
            bypassInput = value;
        }

        private byte GetBypassDelay()
        {
            return bypassDelay;
        }

        /// <summary>
        /// Setting a bypass delay does not require a bypass input to be assigned first; the two
        /// setters are independent and can run in either order.
        /// </summary>
        private void SetBypassDelay(byte value)
        {
            bypassDelay = value;
        }

        private Input GetZoneInput()
        {
            return zoneInput;
        }

        private void SetZoneInput(Input value)
        {
            zoneInput = value;
        }

        private Input GetSilentInput()
        {
            return silentInput;
        }

        private void SetSilentInput(Input value)
        {
            silentInput = value;
        }

        private string GetReportTitle()
        {
            return reportTitle;
        }

        private void SetReportTitle(string value)
        {
            reportTitle = value;
        }

        private ushort GetReportPort()
        {
            return reportPort;
        }

        /// <summary>
        /// The ushort type keeps the port within 0–65535, so larger numbers cannot reach the field,
        /// but 0 is accepted.
        /// </summary>
        private void SetReportPort(ushort value)
        {
            reportPort = value;
        }

        private DNSName GetSecondaryDns()
        {
            return secondaryDns;
        }

        private void SetSecondaryDns(DNSName value)
        {
            secondaryDns = value;
        }

        private CommsTask.SiaIpInternetProtocol GetPrimaryProtocol()
        {
            return primaryProtocol;
        }

        /// <summary>
        /// The primary protocol is stored without reference to the backup protocol, so both may
        /// hold the same value.
        /// </summary>
        private void SetPrimaryProtocol(CommsTask.SiaIpInternetProtocol value)
        {
            primaryProtocol = value;
        }

        private string GetReportMessage()
        {
            return reportMessage;
        }

        private void SetReportMessage(string value)
        {
            reportMessage = value;
        }

        private ushort GetSecondaryPort()
        {
            return backupPort;
        }

        private void SetSecondaryPort(ushort value)
        {
            backupPort = value;
        }

        private DNSName GetBackupDns()
        {
            return backupDns;
        }

        /// <summary>
        /// Together with the primary and secondary DNS setters, this lets up to three destination
        /// names be held at once, each changed independently.
        /// </summary>
        private void SetBackupDns(DNSName value)
        {
            backupDns = value;
        }

        private CommsTask.SiaIpInternetProtocol GetBackupProtocol()
        {
            return backupProtocol;
        }

        private void SetBackupProtocol(CommsTask.SiaIpInternetProtocol value)
        {
            backupProtocol = value;
        }

        private long GetReportIntervalTicks()
        {
            return lastHeartbeatTicks;
        }

        private void SetReportIntervalTicks(long value)
        {
            lastHeartbeatTicks = value;
        }

        private long GetResetTicks()
        {
            return lastReportTicks;
        }

        private void SetResetTicks(long value)
        {
            lastReportTicks = value;
        }

        private bool GetEnableLogging()
        {
            return enableLogging;
        }

        /// <summary>
        /// A plain flag; toggling it changes only the field and triggers no other work.
        /// </summary>
        private void SetEnableLogging(bool value)
        {
            enableLogging = value;
        }

        private long GetHeartbeatTicks()
        {
            return heartbeatTicks;
        }

        /// <summary>
        /// Being a long, the value may be negative or zero; no lower bound is enforced when it is
        /// stored.
        /// </summary>
        private void SetHeartbeatTicks(long value)
        {
            heartbeatTicks = value;
        }

        private bool GetAllowSiaProtocol()
        {
            return allowSiaProtocol;
        }

        /// <summary>
        /// Stores the flag independently of the protocol fields; setting it to false leaves
        /// primaryProtocol and backupProtocol unchanged.
        /// </summary>
        private void SetAllowSiaProtocol(bool value)
        {
            allowSiaProtocol = value;
        }

        private string GetComment()
        {
            return comment;
        }

        /// <summary>
        /// Free-text field accepted as any string, including null or empty.
        /// </summary>
        private void SetComment(string value)
        {
            comment = value;
        }
    }
}
