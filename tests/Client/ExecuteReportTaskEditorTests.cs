using App.Schematics;
using IXLAVO.Integriti.Scheduler.Actions;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The editor of a scheduled report task refuses a task that saves to disk without a folder or
    /// prints without a printer, and accepts it once the field is filled.
    /// </summary>
    public class ExecuteReportTaskEditorTests
    {
        [Fact]
        public void EmptyFolderOrPrinterIsRefused()
        {
            var task = new ExecuteReportTaskAction { SaveToDisk = true, SaveDirectory = " " };
            using (var editor = new ExecuteReportTaskControl())
            {
                editor.DataSource = task;
                Assert.False(editor.ValidateInput());

                task.SaveDirectory = "/tmp/reports";
                Assert.True(editor.ValidateInput());

                task.Print = true;
                Assert.False(editor.ValidateInput());

                task.PrinterName = "Front office";
                Assert.True(editor.ValidateInput());
            }
        }
    }
}
