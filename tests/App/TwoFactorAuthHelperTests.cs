using System;
using System.Linq;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The two-factor prompt (TwoFactorAuthHelper, TwoFactorMethodPicker) takes a setting as a
    /// single method when its flag values are exactly None plus one method; None always counts,
    /// so a setting with both methods gives three values and the operator is asked.
    /// </summary>
    public class TwoFactorAuthHelperTests
    {
        [Fact]
        public void FlagValuesAlwaysIncludeNoneBesideTheSetMethods()
        {
            Assert.Equal(new Enum[] { TwoFactorAuthMode.None, TwoFactorAuthMode.GoogleTotp },
                TwoFactorAuthMode.GoogleTotp.GetFlagValues().ToArray());
            Assert.Equal(3, (TwoFactorAuthMode.GoogleTotp | TwoFactorAuthMode.Duo).GetFlagValues().Count());
        }
    }
}
