using System.Collections.Generic;
using IXLAVO.Integriti.ServerCommon;
using Xunit;

namespace Security.Tests
{
    public class PermissionWhenConditionTests
    {
        private static ConditionStatementChain Chain(params PermissionCondition[] conditions)
        {
            return new ConditionStatementChain(new List<PermissionCondition>(conditions), "", null);
        }

        [Fact]
        public void IsValid_DenyRuleWinsOverAllowRule_AndNoRuleIsAPlainDenial()
        {
            var oracle = new StateOracle();

            var none = new WhenCondition();
            Assert.Equal(ActionAllowed.Denied, none.IsValid(oracle));

            var allowed = new WhenCondition();
            allowed.AllowWhen.AddRule(Chain(PermissionCondition.Always));
            Assert.Equal(ActionAllowed.Allowed, allowed.IsValid(oracle));

            allowed.DenyWhen.AddRule(Chain(PermissionCondition.Always));
            Assert.Equal(ActionAllowed.ExplicitlyDenied, allowed.IsValid(oracle));
        }

        [Fact]
        public void Evaluate_IsAnOrOfAndChains()
        {
            var oracle = new StateOracle();
            var rules = new PermissionRules();

            // (always AND never) is false
            rules.AddRule(Chain(PermissionCondition.Always, PermissionCondition.Never));
            Assert.False(rules.Evaluate(oracle));

            // ... OR (always) is true
            rules.AddRule(Chain(PermissionCondition.Always));
            Assert.True(rules.Evaluate(oracle));
        }
    }
}
