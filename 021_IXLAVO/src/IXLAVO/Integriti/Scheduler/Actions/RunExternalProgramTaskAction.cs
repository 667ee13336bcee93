/*
 * Starts an external program as a task action, with its arguments filled in from the task context
 * on each run. Execute acts only when a current application exists and ExecuteLocally is set, or
 * when none exists and it is not set. It then starts the program and, if a positive wait is
 * configured, blocks up to that many milliseconds.
 */
using System.Diagnostics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public class RunExternalProgramTaskAction : TaskAction
    {
        public RunExternalProgramTaskAction()
        {
            // Both strings start empty rather than null, because Execute passes
            // CommandLineArguments to the formatter without a null check.
            ProgramToRunPath = string.Empty;
            CommandLineArguments = string.Empty;
        }

        public override TaskActionType ActionType => TaskActionType.RunExternalProgram;

        [IRDisplayName("Program To Run")]
        [IRDescription("Select the file to be run when this task action runs")]
        [FilePath(FileTypeFilter = "Programs|*.bat;*.exe;*.cmd;*.pif;*.com|All Files|*.*", ShowFolderEditor = false)]
        public string ProgramToRunPath { get; set; }

        [IRDescription("Select any command line arguments to be passed to the external program. This can include values from the context.")]
        [FormatString]
        [IRDisplayName("Command Line Arguments")]
        public string CommandLineArguments { get; set; }


        [IRDescription("Select this option to execute the command locally on the current workstation.\n" +
                       "When not selected, this action is performed on the server (without a UI)\n" +
                       "If checked, the program will only execute if this task is manually triggered (ie. On a schematics button, or a manually run scheduled task)")]
        [IRDisplayName("Execute Locally")]
        public bool ExecuteLocally { get; set; }

        [IRDisplayName("Wait For Completion (milliseconds)")]
        [IRDescription("The system will wait up to this amount of time before proceeding with the next action.")]
        public int MillisecondsToWait { get; set; }

        public override bool Execute(ContextBase context)
        {
            // In the mismatch case, for example ExecuteLocally set but no current application, the
            // action returns true without starting anything, so the task is not treated as failed.
            if ((Application.CurrentApplication != null) != ExecuteLocally)
            {
                return true;
            }

            var formatString = new FormatStringConverter(context, CommandLineArguments);
            // The stored template is kept, so each run formats the context placeholders afresh.
            var arguments = formatString.GetValue();

            // Exceptions from Process.Start, such as for a missing file, are not caught here and
            // reach the caller.
            var process = Process.Start(ProgramToRunPath, arguments);

            // Process.Start can return null when no new process is created, and a wait of 0 or
            // less skips waiting. The WaitForExit result is ignored, so the action proceeds after
            // the timeout even if the program is still running.
            if (process != null && MillisecondsToWait > 0)
                process.WaitForExit(MillisecondsToWait);

            return true;
        }

        public override string ActionTypeName()
        {
            return "External Program".Translate();
        }


        public override string ToString()
        {
            var args = string.Empty;
            if (!string.IsNullOrEmpty(CommandLineArguments))
            {
                // Formatted with no context, for display only.
                var formatString = new FormatStringConverter(null, CommandLineArguments);
                args = formatString.GetValue();
            }
            return "{0} {1}".Translate(ProgramToRunPath, args);
        }
    }
}
