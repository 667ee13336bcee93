/*
 * Connection configuration base that adds a log verbosity setting, grouped under Logging in
 * property editors.
 */
using IXLAVO.Integration.Util.DataStructures;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;

namespace IXLAVO.Integration.Util
{
    public class ServerConnectionDetailsBase : ConnectionConfigurationBase
    {
        private LogVerbosity logVerbosity;

        public ServerConnectionDetailsBase()
        {
            // Warning is the default from construction, and any later assignment replaces it.
            this.LogVerbosity = LogVerbosity.Warning;
        }

        [IRDescription("Only logs of the specified level or higher will be logged.\r\nIf Warning is selected, only Warning, Error and Fatal logs will be written to the log.")]
        [IRCategory("Logging")]
		[Display(GroupName = "Logging/")]
		[IRDisplayName("Log Verbosity")]
        public LogVerbosity LogVerbosity
        {
            get { return this.logVerbosity; }
            set { this.logVerbosity = value; }
        }
    }
}
