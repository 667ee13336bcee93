using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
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

        [Fact]
        public void CopyRules_ConstantRulesWithChains_CopyEqualsSource()
        {
            var rules = new PermissionRules();
            rules.AddRule(Chain(PermissionCondition.Always));
            rules.ConditionType = ConditionType.Never;

            var copy = rules.CopyRules();

            Assert.Equal(ConditionType.Never, copy.ConditionType);
            Assert.Single(copy.ConditionChains);
            Assert.Equal(rules, copy);
        }

        [Fact]
        public void IsValid_StartedConditionWithNoExpiry_StaysMet()
        {
            // A permission on a time period that started yesterday and has no expiry date.
            var permission = new PermissionGroupPermission
            {
                When = new TimePeriod { ID = NaturalKey.Create(0, EntityType.TimePeriod, 7) },
                StartDateTime = DateTimeOffset.Now.AddDays(-1)
            };

            var condition = PermissionCondition.CreatePermissionCondition(permission);

            Assert.False(condition.IsExpiredOrNotStarted());
            Assert.True(new StateOracle().IsValid(condition));
        }
    }
}
