using System.Text;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Contains state information about hardware and provides a ToString()
    /// method for display purposes
    /// </summary>
    public class ControllerStatusSummary
    {
        private ControllerHardwareInfo hardwareInfo;

        public ControllerStatusSummary(ControllerHardwareInfo info)
        {
            hardwareInfo = info;
        }

        /// <summary>
        /// Online/Offline/Idle state.
        /// </summary>    
        public HardwareStatus Status
        {
            get { return hardwareInfo.Status; }
        }

        /// <summary>
        /// Controller has changes waiting to be synchronised.
        /// </summary>
        public bool HasPendingSync
        {
            // Any non-zero count means pending, including a negative one, unlike warnings and
            // uploading which need a positive count.
            get { return hardwareInfo.PendingSync != 0; }
        }

        /// <summary>
        /// Controller has errors from a previous sync 
        /// that were skipped. The controller is in a
        /// good work state, but has records set to skip
        /// in the programming.
        /// </summary>
        public bool HasWarnings
        {
            get { return hardwareInfo.Warnings > 0; }
        }

        /// <summary>
        /// Number of skipped errors.
        /// </summary>
        public int WarningCount
        {
            get { return hardwareInfo.Warnings; }
        }

        /// <summary>
        /// All child modules are online.
        /// </summary>
        public bool AllChildrenOnline
        {
            get { return ((hardwareInfo.AllChildrenOnline)); }
        }

        /// <summary>
        /// Controller is uploading.
        /// </summary>
        public bool IsUploading
        {
            get { return(hardwareInfo.Uploading > 0); }
        }

        /// <summary>
        /// Display a summary of the status in one string
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            if (HasWarnings)
            {
                sb.Append(TS.TranslateFS("Wrn:{0}", WarningCount));
            }

            // The warning text built above is discarded here, so third-party controllers always
            // show just "Online" whatever their counts.
            if (hardwareInfo is ThirdPartyControllerHardwareInfo)
            {
                //Third party controllers can only go through basic states
                return TS.Translate("Online");
            }

            // A separator goes in only when something is already written, so parts join as
            // "Wrn:2|Sync:5" with no leading or trailing bar.
            if (sb.Length > 0 && IsUploading)
            {
                sb.Append("|");
            }
            if (IsUploading)
            {
                sb.Append(TS.TranslateFS("Uploading:{0:n0}", hardwareInfo.Uploading));
            }

            if (sb.Length > 0 && HasPendingSync)
            {
                sb.Append("|");
            }
            if (HasPendingSync)
            {
                // The n0 format adds group separators, so 12345 pending items display as
                // "Sync:12,345" in an English culture.
                sb.Append(TS.TranslateFS("Sync:{0:n0}", hardwareInfo.PendingSync));
            }

            if (sb.Length > 0 && !AllChildrenOnline)
            {
                sb.Append("|");
            }
            if (!AllChildrenOnline)
            {
                sb.Append(TS.Translate("Module(s) Offline"));
            }

            return sb.ToString();
        }
    }
}
