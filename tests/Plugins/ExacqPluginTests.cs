using System;
using System.Collections.Generic;
using System.Threading;
using ExacqPlugin;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The recorder plug-in (067): its description does not build yet, so this starts at the
    /// action queue every recorder job (login, refresh, commands) is run through.
    /// </summary>
    public class ExacqPluginTests
    {
        [Fact]
        public void QueuedActionsRunInOrderOnOneStaThreadAndAFailureReachesTheWaiter()
        {
            var queue = new ExacqActionThread();
            var device = new DeviceInfo { Name = "Recorder" };
            var ran = new List<string>();
            ApartmentState apartment = ApartmentState.Unknown;

            queue.EnqueueAction(device, () => { lock (ran) ran.Add("first"); apartment = Thread.CurrentThread.GetApartmentState(); }, "first");
            var failing = queue.EnqueueAction(device, () => throw new InvalidOperationException("no recorder"), "second");
            var last = queue.EnqueueAction(device, () => { lock (ran) ran.Add("third"); }, "third");

            Assert.Equal("no recorder", Assert.Throws<InvalidOperationException>(() => failing.WaitForCompletion(10000)).Message);
            Assert.True(last.WaitForCompletion(10000));
            Assert.Equal(new[] { "first", "third" }, ran);
            Assert.Equal(ApartmentState.STA, apartment);
            queue.Shutdown();
        }
    }
}
