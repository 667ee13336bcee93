using System;
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.DbObjects.Messages;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A logout command from the server (GateKeeper's and System Designer's LogoutForm): once its
    /// deadline has passed the form closes with Yes, which the main window takes as logout and
    /// restart; before the deadline it stays open with the time left.
    /// </summary>
    public class LogoutFormTests
    {
        [Fact]
        public void LogoutClosesWithYesOnlyOnceTheDeadlineHasPassed()
        {
            using (var pending = new LogoutForm())
            using (var due = new LogoutForm())
            {
                DialogResult? closedWith = null;
                due.FormClosed += (sender, e) => closedWith = due.DialogResult;

                pending.HandleLogoutCommand(new ClientControlLogoutCommand { LogoutActionDeadline = DateTimeOffset.UtcNow.AddMinutes(5) });
                due.HandleLogoutCommand(new ClientControlLogoutCommand { LogoutActionDeadline = DateTimeOffset.UtcNow.AddSeconds(-1), ForceLogout = true });

                Assert.True(pending.Visible);
                Assert.InRange(pending.Remaining.TotalMinutes, 4, 5);
                Assert.Equal(DialogResult.Yes, closedWith);
            }
        }
    }
}
