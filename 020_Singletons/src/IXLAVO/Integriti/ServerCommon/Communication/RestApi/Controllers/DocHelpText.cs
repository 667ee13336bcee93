using System;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    /// <summary>
    /// Help texts of the types the documentation lists (DocController.GenerateTableRows).
    /// </summary>
    internal static class ApiHelpGenerator
    {
        /// <summary>
        /// The type's text of the given kind: for "Description" (the only kind callers ask for) the
        /// text of its Description attribute (IRDescription included); empty when it has none.
        /// </summary>
        internal static string GetLegacyOrDynamicText(DocController controller, Type type, string textName)
        {
            if (textName != nameof(DescriptionAttribute.Description))
                return string.Empty;
            return type.GetCustomAttributes(typeof(DescriptionAttribute), true).OfType<DescriptionAttribute>().FirstOrDefault()?.Description ?? string.Empty;
        }
    }
}

namespace Singletons
{
    internal static class IntRangeExtensions
    {
        /// <summary>True when value lies from low to high, both included.</summary>
        internal static bool IsBetweenInc(this int value, int low, int high) => value >= low && value <= high;
    }
}
