using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using Xunit;

namespace Security.Tests
{
    public class DisplayThemeTests
    {
        [Fact]
        public void NotAnyOfRuleMatchesOnlyValuesOutsideItsList()
        {
            // The rule looks at another rule's Operator, an enum, and lists Equals (stored as its number).
            var rule = new DisplayThemeRule { PropertyName = nameof(DisplayThemeRule.Operator), Operator = DisplayThemeOperator.NotAnyOf, PropertyValue = "0" };
            var listed = new DisplayThemeRule { Operator = DisplayThemeOperator.Equals };
            var other = new DisplayThemeRule { Operator = DisplayThemeOperator.Contains };

            Assert.False(TruthEvaluator.IsMatch(listed, rule.ToFilterExpression(listed)));
            Assert.True(TruthEvaluator.IsMatch(other, rule.ToFilterExpression(other)));
        }

        [Fact]
        public void RuleWithAFlashFontThatIsNotInstalledIsCopied()
        {
            var rule = new DisplayThemeRule { EnableFlashing = true, FlashFontFamilyString = "No Such Font Family 63" };

            var copy = rule.CreateCopy();

            Assert.Equal("No Such Font Family 63", copy.FlashFontFamilyString);
        }

        [Fact]
        public void FirstMatchingRuleDecidesTheFontStyle()
        {
            var theme = new DisplayTheme();
            theme.DisplayRules = new List<DisplayThemeRule>
            {
                new DisplayThemeRule { Preference = 1, PropertyName = DisplayThemeRule.ALWAYS_TRUE_PROPERTY_NAME, FontStyle = FontStyleDT.Italic },
                new DisplayThemeRule { Preference = 0, PropertyName = DisplayThemeRule.ALWAYS_TRUE_PROPERTY_NAME, FontStyle = FontStyleDT.Bold },
            };

            var settings = theme.GetColoursForDBObject(new DisplayThemeRule(), null);

            Assert.Equal(FontStyleDT.Bold, settings.FontStyle);
        }
    }
}
