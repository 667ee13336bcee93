/*
 * Flattens a SystemWarning into read-only display strings. Base warning fields are copied first.
 * Hardware and integration warnings then add their sync error to ErrorContext, and fill the source
 * controller or source integrated device. For any other warning type, both source properties stay
 * null.
 */
using System;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    public class SupportDataSystemWarningInfo
    {
        public SupportDataSystemWarningInfo()
        {
        }

        public SupportDataSystemWarningInfo(SystemWarning warning)
        {
            WarningText = warning.Text;
            WarningDetails = warning.Details;
            WarningTime = warning.CreationDate;
            // An absent affected entity yields an empty string rather than null; otherwise the
            // entity's ID is shown as text.
            AffectedObjectID = warning.AffectedEntity == null ? "" : warning.AffectedEntity?.ID.ToString();
            WarningType = warning.WarningType.ToString();
            // ErrorContext starts as the warning's source, and the type checks below may extend
            // it.
            ErrorContext = warning.Source;
            Priority = warning.Priority.ToString();

            // The hardware check comes first, so the integration branch runs only for warnings
            // that are not HardwareWarning.
            if (warning is HardwareWarning warn)
            {
                // Appends a space and the sync error; a null sync error leaves a trailing space.
                ErrorContext += " " + warn.SyncError;
                SourceController = warn.Controller?.ToString();
            }
            else
            {
                if (warning is IntegrationWarning integratedWarning)
                {
                    // Same extension as for hardware warnings, but the device goes into
                    // SourceIntegratedDevice.
                    ErrorContext += " " + integratedWarning.SyncError;
                    SourceIntegratedDevice = integratedWarning.AffectedDevice?.ToString();
                }
            }
        }

        [ReadOnly(true)]
        [DisplayName("Warning Text")]
        public string WarningText { get; set; }

        [ReadOnly(true)]
        [DisplayName("Warning Details")]
        public string WarningDetails { get; set; }

        [ReadOnly(true)]
        [DisplayName("Warning Time")]
        public DateTimeOffset WarningTime { get; set; }

        [ReadOnly(true)]
        [DisplayName("Affected Entity ID")]
        public string AffectedObjectID { get; set; }

        [ReadOnly(true)]
        [DisplayName("Warning Type")]
        public string WarningType { get; set; }

        [ReadOnly(true)]
        [DisplayName("Priority")]
        public string Priority { get; set; }

        [ReadOnly(true)]
        [DisplayName("Error Context")]
        public string ErrorContext { get; set; }

        [ReadOnly(true)]
        [DisplayName("Source Controller")]
        public string SourceController { get; set; }

        [ReadOnly(true)]
        [DisplayName("Source Integrated Device")]
        public string SourceIntegratedDevice { get; set; }

        public override string ToString()
        {
            // Only the warning text is used as the summary label.
            return WarningText;
        }
    }
}
