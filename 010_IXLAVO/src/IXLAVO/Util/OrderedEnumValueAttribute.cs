/*
 * Attribute that carries a double order value for an enum member; the constructor argument is
 * stored unchanged in the settable Order property, since enum values themselves cannot be
 * fractional.
 */
using System;

namespace IXLAVO.Util
{
		/// <summary>
		/// This attribute is used when we need to display an enumeration with spaces between each of the enumeration levels.
		/// Due to a limitation with .NEt, you cannot assign double or float enumeration values, therefore we need an attribute
		/// that can display the spaces if needed.
		/// </summary>
        public class OrderedEnumValueAttribute : Attribute
        {
            public OrderedEnumValueAttribute(double offset)
            {
                Order = offset;
            }

            public double Order { get; set; }
        }
}
