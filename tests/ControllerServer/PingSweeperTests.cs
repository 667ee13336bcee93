using System.Collections.Generic;
using System.Net;
using Holders;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The discovery's ping sweep (015 PingSweeper) raises Completed at its end, which is what
    /// starts the controller scan; a sweep with nothing to ping ends at once.
    /// </summary>
    public class PingSweeperTests
    {
        [Fact]
        public void SweepWithNoAddressesCompletes()
        {
            var sweeper = new PingSweeper();
            int completed = 0;
            sweeper.Completed += (sender, e) => completed++;

            sweeper.Start(new List<IPAddress>(), 4);
            Assert.Equal(1, completed);

            sweeper.Start(IPAddress.Loopback, 0, 4);
            Assert.Equal(2, completed);
        }
    }
}
