/*
 * Lets byte values be shown and typed as hexadecimal strings in a property editor.
 * IntDescriptionProvider sends descriptor requests for byte to its ByteTypeDescriptor and all
 * other types to its parent provider. That descriptor's GetConverter returns a
 * ByteHexTypeConverter, which formats a byte as "0x" plus two uppercase hex digits and parses
 * strings with or without that prefix.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace App.Mqtt
{
    public class ByteTypeDescriptor : CustomTypeDescriptor
    {
        /// <summary>
        /// Created once per descriptor and returned from every GetConverter call, so all callers
        /// share it; the converter keeps no state of its own.
        /// </summary>
        private readonly ByteHexTypeConverter m_converter =
            new ByteHexTypeConverter();

        public ByteTypeDescriptor()
        {
        }

        public override TypeConverter GetConverter()
        {
            return m_converter;
        }
    }

    public class IntDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Created once per provider, so every byte lookup through this provider gets the same
        /// descriptor instance.
        /// </summary>
        private readonly ByteTypeDescriptor m_descriptor =
            new ByteTypeDescriptor();

        public IntDescriptionProvider(TypeDescriptionProvider parent) : base(parent)
        {
        }

        /// <summary>
        /// Only byte is redirected to the shared byte descriptor. Every other type goes to the
        /// parent provider.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // Exact type match only: byte? and sbyte do not equal typeof(byte), so they fall
            // through to the parent provider.
            if (objectType == typeof(byte))
            {
                ICustomTypeDescriptor customTypeDescriptor = m_descriptor;
                return customTypeDescriptor;
            }

            return base.GetTypeDescriptor(objectType, instance);
        }
    }

    public class ByteHexTypeConverter : TypeConverter
    {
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
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Only a boxed byte is formatted here; an int of the same value falls through to
                // the base conversion.
                if (value != null && value.GetType() == typeof(byte))
                {
                    // X2 pads to two uppercase digits, e.g. 10 gives "0x0A" and 255 gives "0xFF".
                    return string.Format("0x{0:X2}", value);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var str = value as string;
            // Null and non-string values are handed to the base converter.
            if (str == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            str = StripHexPrefix(str);
            // NumberStyles.HexNumber does not accept a "0x" prefix, hence the strip first: "0X1f"
            // becomes "1f" and parses to 31. "100" overflows a byte and throws, and an empty
            // result such as "0x" alone throws a format error.
            return byte.Parse(str, NumberStyles.HexNumber, culture);
        }

        private string StripHexPrefix(string str)
        {
            // Ordinal, case-insensitive check, so "0x" and "0X" are both removed.
            if (!str.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return str;
            }

            return str.Substring(2);
        }
    }
}
