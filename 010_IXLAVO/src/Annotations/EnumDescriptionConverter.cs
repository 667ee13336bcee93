/*
 * Adapts an enum type converter so that conversions and description lookups are done by an
 * EnumDescriptionTypeConverter created for the same enum type. The base EnumConverter is still
 * constructed with that type, but ConvertTo and ConvertFrom bypass it and return the inner
 * converter's results.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using IXLAVO.Util;

namespace Annotations
{
  [Obsolete("DO NOT USE", true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class EnumDescriptionConverter : EnumConverter
  {
    /// <summary>
    /// Set once in the constructor and shared by both conversion overrides.
    /// </summary>
    private readonly EnumDescriptionTypeConverter _enumDescriptionTypeConverter;

    public EnumDescriptionConverter(Type enumType) :
      base(enumType)
    {
      _enumDescriptionTypeConverter = new EnumDescriptionTypeConverter(enumType);
    }

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
    {
      return _enumDescriptionTypeConverter.ConvertTo(context, culture, value, destinationType);
    }

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
    {
      return _enumDescriptionTypeConverter.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Static forwarders need no instance and call EnumDescriptionTypeConverter directly.
    /// </summary>
    public static string GetEnumDescription(System.Enum eValue)
    {
      return EnumDescriptionTypeConverter.GetEnumDescription(eValue);
    }

    public static EnumType ParseEnumDescription<EnumType>(string strEnumDescription)
    {
      return EnumDescriptionTypeConverter.ParseEnumDescription<EnumType>(strEnumDescription);
    }
  }
}
