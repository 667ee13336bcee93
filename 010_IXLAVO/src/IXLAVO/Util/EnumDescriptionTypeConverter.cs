/*
 * Converts enum values to and from display text, where a member's text is its DescriptionAttribute
 * text or else its field name. The constructor fills two lookup tables from that text, one exact
 * and one upper-cased, so ConvertFrom can try an exact match first and then a case-insensitive
 * one. ConvertTo goes the other way through GetEnumName. The static helpers reach the converter
 * through TypeDescriptor, so they use this text only for enum types that have this converter
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace IXLAVO.Util
{
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type enumType)
            : base(enumType)
        {
            // Field initializers run before the base constructor, so both tables already exist
            // here and EnumType is set for GetEnumName. When two members give the same text, the
            // first one enumerated keeps it.
            foreach (Enum v in Enum.GetValues(enumType))
            {
                var strName = GetEnumName(v);
                if (!dictionary.ContainsKey(strName))
                    dictionary.Add(strName, v);
                var strUpperName = strName.ToUpperInvariant();
                if (!dictionaryUpperCase.ContainsKey(strUpperName))
                    dictionaryUpperCase.Add(strUpperName, v);
            }
        }

        //Overriden to return description strings for enums.
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType().IsEnum)
                return GetEnumName(value);
            // An empty string is returned as it is rather than going to the base converter.
            if (destinationType == typeof(string) && value != null && value.GetType() == typeof(string) && value as string == "")
                return value;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        //Overriden to return Enums for strings
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                Enum v;
                if (dictionary.TryGetValue((string)value, out v))
                    return v;
                // Falls back to a case-insensitive match, e.g. "red" finds a member whose text is
                // "Red".
                if (dictionaryUpperCase.TryGetValue(((string)value).ToUpperInvariant(), out v))
                    return v;
            }
            return base.ConvertFrom(context, culture, value);
        }

        //
        // Summary:
        //     It will returns the text associated with the enum field description attribute.
        //
        // Parameters:
        //   c:
        //     Enum value.
        string GetEnumName(object c)
        {
            // Finds the first public static field whose value equals c, so an alias that shares a
            // value with an earlier member gets that earlier member's text. A value with no field,
            // such as an undefined number, yields an empty string.
            var fi = Array.Find(EnumType.GetFields(BindingFlags.Public | BindingFlags.Static), f => f.GetValue(null).Equals(c));
            if (fi == null)
                return "";
            var descriptionAttribute = AttributeHelper.GetFirstCustomAttribute<DescriptionAttribute>(fi, false);
            if (descriptionAttribute != null)
            {
                return descriptionAttribute.Description;
            }
            return fi.Name;
        }

        public static string GetEnumDescription(Enum eValue)
        {
            var converter = TypeDescriptor.GetConverter(eValue.GetType());
            if (converter == null)
                return eValue.ToString();
            return (string)converter.ConvertTo(eValue, typeof(string));
        }

        public static EnumType ParseEnumDescription<EnumType>(string strEnumDescription)
        {
            var type = typeof(EnumType);
            var converter = TypeDescriptor.GetConverter(type);
            if (converter == null)
                return (EnumType)Enum.Parse(type, strEnumDescription);
            return (EnumType)converter.ConvertFrom(strEnumDescription);
        }

        Dictionary<string, Enum> dictionary = new Dictionary<string, Enum>();
        Dictionary<string, Enum> dictionaryUpperCase = new Dictionary<string, Enum>();
    }
}
