/*
 * Gives a string property a list of suggested values, taken from a new TOptions list, while still
 * letting the user type any other text.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace App.Mqtt
{
    public class StandardValuesListConverter<TOptions> : StringConverter where TOptions : List<string>, new()
    {
        private readonly string[] m_values = new TOptions().ToArray();

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // False means the list is not exclusive, so values outside the list are still
            // accepted.
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_values);
        }
    }
}
