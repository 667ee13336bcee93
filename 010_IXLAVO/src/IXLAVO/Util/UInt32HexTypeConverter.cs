/*
 * Converts uint values to and from hexadecimal text. ConvertTo formats a value whose exact type is
 * uint with a format string from the string table. ConvertFrom strips a leading prefix and parses
 * the rest as hex. Other types and targets fall to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace IXLAVO.Util
{
	public class UInt32HexTypeConverter : TypeConverter
	{
		public UInt32HexTypeConverter()
		{
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Null becomes a fixed text from the string table instead of going to the base
            // converter.
            if (value == null)
            {
                return Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(10425);
            }
            if (destinationType == typeof(string) && value.GetType() == typeof(uint))
            {
                return string.Format(Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17515), value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

		/// <summary>
		/// Null gives 0. The prefix check ignores case, and a match drops exactly two characters.
		/// HexNumber parsing then turns "1F" into 31 and throws OverflowException past eight
		/// significant digits.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
			{
				return 0;
			}
			if (value.GetType() == typeof(string))
			{
				string text = (string)value;
				if (text.StartsWith(Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17528), StringComparison.OrdinalIgnoreCase))
				{
					text = text.Substring(2);
				}
				return uint.Parse(text, NumberStyles.HexNumber, culture);
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
