/*
 * Settings for filling one user property for a visitor. ValueSource selects copying from the host,
 * a fixed value, or clearing. IsPropertyVisible shows SpecifiedValue only when that source is
 * chosen, and ToString builds a one-line label from the same fields.
 */
using DelegateBinding;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using System;
using System.Windows.Forms;
using IXLAVO.Util.Translation;

namespace SinePlugin
{
    public class SineVisitorProperty : IDynamicPropertyVisibility
    {
        public SineVisitorProperty()
        {
        }

        [IRDisplayName("Property Name"), ComboBox, IRDescription("The name of the property to specify a value for"), CustomFieldIdentifierAttribute(EntityType = typeof(User))]
        public string PropertyName { get; set; }
        [IRDisplayName("Value Source"), IRDescription("The source of the value given to this property")]
        public SineVisitorInfoSource ValueSource { get; set; }
        [IRDisplayName("Specified Value"), IRDescription("The value given to this property")]
        public string SpecifiedValue { get; set; }

        /// <summary>
        /// Only SpecifiedValue is ever hidden, and only while the source is not SpecifiedValue;
        /// every other name returns true.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            if (propertyName.Equals(nameof(SpecifiedValue)))
                if (ValueSource != SineVisitorInfoSource.SpecifiedValue)
                    return false;
            return true;
        }

        public override string ToString()
        {
            // A blank or whitespace-only name yields a placeholder label regardless of the source.
            if (String.IsNullOrWhiteSpace(PropertyName))
                return "New Property";
            // A source outside the three cases leaves s empty, giving for example "Property
            // [Email] - ".
            var s = "";
            switch (ValueSource)
            {
                case SineVisitorInfoSource.FromHost:
                    s = "From Host";
                    break;

                case SineVisitorInfoSource.SpecifiedValue:
                    // For example, name "Mobile" with value "123" gives "Property [Mobile] -
                    // Specified Value [123]"; a null value shows as empty brackets because
                    // concatenation treats null as empty.
                    s = "Specified Value [" + SpecifiedValue + "]";
                    break;

                case SineVisitorInfoSource.ClearValue:
                    s = "Clear Value";
                    break;
            }
            return "Property [" + PropertyName + "] - " + s;
        }
    }
}
