using System;
using Xunit;
using ZenlaLor;

namespace Security.Tests
{
    public class LogRecordTests
    {
        [Fact]
        public void LineSplitsIntoFields()
        {
            var rec = new LogRecord("03\t2026-12-13\t12:57:34.123\tFF\tdoor\t12\tDoor¬theld¬nopen");
            Assert.Equal(new DateTime(2026, 12, 13, 12, 57, 34, 123), rec.Time);
            Assert.Equal(LogLevel.Warning, rec.LogLevel);
            Assert.Equal("0xFF Unknown", rec.SrcApp);
            Assert.Equal("door", rec.FilterKey);
            Assert.Equal(12, rec.FilterNum);
            Assert.Equal("Door held open", rec.Text);
        }
    }
}
