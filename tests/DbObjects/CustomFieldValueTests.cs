using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    public class CustomFieldValueTests
    {
        [Fact]
        public void TypedValues_AreStoredInTheirColumnAndReadBack()
        {
            var flag = new BoolCustomFieldValue { Value = true };
            var number = new LongCustomFieldValue { Value = "42" };
            var bad = new LongCustomFieldValue { Value = "abc" };

            Assert.Equal(1L, flag.LongValue);
            Assert.True((bool)flag.Value);
            Assert.Equal(42L, number.LongValue);
            Assert.Equal(0L, bad.LongValue);
        }
    }
}
