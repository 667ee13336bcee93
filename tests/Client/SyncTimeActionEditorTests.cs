using System.Collections.Generic;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Scheduler.Actions;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The editor of a scheduled controller time sync: a task with no controllers chosen opens
    /// without asking the server for controllers, and is accepted as it is.
    /// </summary>
    public class SyncTimeActionEditorTests
    {
        [Fact]
        public void TaskWithoutControllersOpensAndIsAccepted()
        {
            var action = new SyncTimeTaskAction { ControllersList = new List<Controller>() };
            using (var editor = new SyncTimeActionEditor())
            {
                editor.DataSource = action;

                Assert.Same(action, editor.DataSource);
                Assert.Empty(action.Controllers);
                Assert.True(editor.ValidateInput());
            }
        }

        [Fact]
        public void TaskOfAnotherKindLeavesTheEditorUnbound()
        {
            using (var editor = new SyncTimeActionEditor())
            {
                editor.DataSource = new SaveEvidenceToVaultTaskAction();

                Assert.Null(editor.DataSource);
            }
        }
    }
}
