/*
 * Twelve comparison operators, numbered 0 to 11 in declaration order, each with an IRDescription
 * label for display.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DisplayThemeOperator
    {
        /// <summary>
        /// Because this member is named Equals, it hides the inherited Equals methods when accessed
        /// through the enum type name.
        /// </summary>
        [IRDescription("Equals")] Equals,
        [IRDescription("Does Not Equal")] DoesNotEqual,
        [IRDescription("Contains")] Contains,
        [IRDescription("Does Not Contain")] DoesNotContain,
        [IRDescription("Less Than")] LessThan,
        [IRDescription("Less Than Or Equal To")] LessThanEqual,
        [IRDescription("Greater Than")] GreaterThan,
        [IRDescription("Greater Than Or Equal To")] GreaterThanEqual,
        [IRDescription("More than 'Value' Days Ago")] MoreThanDays,
        [IRDescription("Less Than 'Value' Days Ago")] LessThanDays,
        /// <summary>
        /// AnyOf and NotAnyOf close the list at 10 and 11.
        /// </summary>
        [IRDescription("Any Of")] AnyOf,
        [IRDescription("Not Any Of")] NotAnyOf,
    }
}
