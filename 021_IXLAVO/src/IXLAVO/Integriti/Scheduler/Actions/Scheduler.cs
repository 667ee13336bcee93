/*
 * Declares two enums whose members each carry a display text in an IRDescriptionAttribute. Both
 * enums also carry an EnumDescriptionTypeConverter. TaskActionType numbers the kinds of action a
 * scheduled task can perform. GuardTourDefinitionSource gives two choices for where a guard tour
 * definition comes from.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.SharedTypes;
using System;
using System.ComponentModel;
using IXLAVO.Util;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The array names 8 of the 24 values in a non-numeric order: None, ControllerAction,
    /// RunExternalProgram, ExecuteReport, ControlWorkstation, Delay, LogReview,
    /// SendCommunicationMessage.
    /// </summary>
    [CustomEnumSortAttribute(new object[] { 0, 1, 14, 15, 9, 3, 4, 8 })]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TaskActionType
    {
        // Every member has an explicit number, so reordering or inserting declarations leaves the
        // meaning of 0 to 23 unchanged. SendIntegratedDeviceEvent is marked Obsolete, so code
        // naming it gets a compiler warning, but 11 stays defined and no later value shifts.
        [IRDescriptionAttribute("(None)")]
        None = 0,
        [IRDescriptionAttribute("Controller Action")]
        ControllerAction = 1,
        [IRDescriptionAttribute("Backup Database")]
        DBBackup = 2,
        [IRDescriptionAttribute("Pause")]
        Delay = 3,
        [IRDescriptionAttribute("Log Review")]
        LogReview = 4,
        [IRDescriptionAttribute("Parallel Task List")]
        ParallelList = 5,
        [IRDescriptionAttribute("Sequential Task List")]
        SequentialList = 6,
        [IRDescriptionAttribute("Synchronize Controller Time")]
        SyncTime = 7,
        [IRDescriptionAttribute("Send Communication Message")]
        SendCommunicationMessage = 8,
        [IRDescriptionAttribute("Control Workstation")]
        ControlWorkstation = 9,
        [IRDescriptionAttribute("Escalate Alert")]
        EscalateAlert = 10,
        [IRDescriptionAttribute("Send Integrated Device Event")]
        [Obsolete]
        SendIntegratedDeviceEvent = 11,
        [IRDescriptionAttribute("Invoke Integrated Device Command")]
        InvokeIntegratedDeviceCommand = 12,
        [IRDescriptionAttribute("Custom Enhancement")]
        ExecuteCode = 13,
        [IRDescriptionAttribute("Run External Program")]
        RunExternalProgram = 14,
        [IRDescriptionAttribute("Execute Report")]
        ExecuteReport = 15,
        [IRDescriptionAttribute("Cleanup Database")]
        CleanupDatabase = 16,
        [IRDescriptionAttribute("Set Custom Item Value")]
        SetCustomItemValue = 17,
        [IRDescriptionAttribute("Start Guard Tour")]
        StartGuardTour = 18,
        [IRDescriptionAttribute("Skip Guard Tour Step")]
        SkipGuardTourStep = 19,
        [IRDescriptionAttribute("Change System Programming")]
        ChangeSystemProgramming = 20,
        [IRDescriptionAttribute("Save Evidence To Vault")]
        SaveEvidenceToVault = 21,
        [IRDescriptionAttribute("Send Camera/s To Ptz Preset")]
        SendCameraToPtzPreset = 22,
        [IRDescriptionAttribute("Send HTTP Request")]
        SendHTTPRequest = 23,
    }


    /// <summary>
    /// Both members carry a description in the same way as TaskActionType.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum GuardTourDefinitionSource
    {
        /// <summary>
        /// Because this member is 0, it is what default(GuardTourDefinitionSource) and an unset
        /// field of this type hold.
        /// </summary>
        [IRDescriptionAttribute("From Context")]
        FromContext = 0,
        [IRDescriptionAttribute("Specific")]
        Specific = 1,
    }

}
