using System.Collections.Generic;
using KeyWatcherPlugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>The key-cabinet plug-in's (042) connection details as a value: compared and hashed.</summary>
    public class KeyWatcherConnectionDetailsTests
    {
        [Fact]
        public void FreshDetailsCompareWithNullAndGoIntoASet()
        {
            var details = new KeyWatcherConnectionDetails();
            Assert.False(details == null);
            Assert.True(details != null);
            Assert.False(null == details);
            var set = new HashSet<KeyWatcherConnectionDetails> { details };
            Assert.Contains(new KeyWatcherConnectionDetails(), set);
        }
    }
}
