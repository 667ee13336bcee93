using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using IXLAVO.Util;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public static class MiscHelpers
{
    public static bool NullSafeEquals(object lhs,
        object rhs)
    {
        return Misc.NullSafeEquals(lhs, rhs);
    }

    public static string GetApplicationVersionString()
    {
        return Misc.GetApplicationVersionString();
    }

    public static Version GetApplicationVersion()
    {
        return Misc.GetApplicationVersion();
    }

    public static string GetAssemblyVersionString(Assembly assembly)
    {
        return Misc.GetAssemblyVersionString(assembly);
    }

    public static Version GetAssemblyVersion(Assembly assembly)
    {
        return Misc.GetAssemblyVersion(assembly);
    }

    public static string GetDotNetRuntimeVersion()
    {
        return Misc.GetDotNetRuntimeVersion();
    }

    public static Version GetFullDotNetVersion()
    {
        return Misc.GetFullDotNetVersion();
    }

    public static string GetOperatingSystemVersion()
    {
        return Misc.GetOperatingSystemVersion();
    }

    public static int GetOperatingSystemBuildNumber()
    {
        return Misc.GetOperatingSystemBuildNumber();
    }

    public static string GetOperatingSystemVersionDescription()
    {
        return Misc.GetOperatingSystemVersionDescription();
    }

    public static string GetProcessName()
    {
        return Misc.GetProcessName();
    }

    public static string GetAssemblyDirectory()
    {
        return Misc.GetAssemblyDirectory();
    }

    public static string GetCommandLineArgsString()
    {
        return Misc.GetCommandLineArgsString();
    }

    public static long GetDirectorySize(DirectoryInfo d)
    {
        return Misc.GetDirectorySize(d);
    }

    public static List<List<T>> SplitList<T>(IEnumerable<T> source,
        int grouping)
    {
        return Misc.SplitList(source, grouping);
    }

    public static IEnumerable<IEnumerable<T>> SplitEnumerable<T>(
        IEnumerable<T> source,
        int grouping)
    {
        return Misc.SplitEnumerable(source, grouping);
    }

    public static Color ColorFromAhsb(int a, float h, float s, float b)
    {
        return Misc.ColorFromAhsb(a, h, s, b);
    }

    public static string ColorCodeFromInt(int color)
    {
        return Misc.ColorCodeFromInt(color);
    }

    /// <summary>
    /// Forwards to SmartFormatTimeLikeGmail, which has a different name from this method.
    /// </summary>
    public static string FormatTimeLikeGmail(DateTime dt)
    {
        return Misc.SmartFormatTimeLikeGmail(dt);
    }

    public static string FormatTimeLikeGmail(DateTime utcDt, DateTime dt, int? timeZone)
    {
        return Misc.SmartFormatTimeLikeGmail(utcDt, dt, timeZone);
    }

    public static string GetPrettyDate(DateTime d)
    {
        return Misc.GetPrettyDate(d);
    }

    public static string GetPrettyDate(DateTime utcDt, DateTime dt, int? timeZone)
    {
        return Misc.GetPrettyDate(utcDt, dt, timeZone);
    }

    public static string SmartFormatBytes(ulong bytes)
    {
        return Misc.SmartFormatBytes(bytes);
    }

    /// <summary>
    /// Forwards to the lower-case formatTimeSpan on Misc.
    /// </summary>
    public static string FormatTimeSpan(TimeSpan timeSpan)
    {
        return Misc.formatTimeSpan(timeSpan);
    }

    /// <summary>
    /// Extension method on TimeSpan.
    /// </summary>
    public static string ToPrettyFormat(this TimeSpan span)
    {
        return Misc.ToPrettyFormat(span);
    }

    public static bool ArraysEqual<T>(T[] a1, T[] a2)
    {
        return Misc.ArraysEqual(a1, a2);
    }

    /// <summary>
    /// Extension method on Type.
    /// </summary>
    public static bool IsGenericList(this Type t)
    {
        return Misc.IsGenericList(t);
    }

    public static IEnumerable<PropertyDescriptor> CreateDescriptors(Type stateType,
        string propertyPrefix,
        IEnumerable<Type>? recurseInto = null)
    {
        return Misc.CreateDescriptors(stateType, propertyPrefix, recurseInto);
    }

    public static bool IsValidEmail(string email)
    {
        return Misc.IsValidEmail(email);
    }

    public static bool IsValidInternetAddress(string address)
    {
        return Misc.IsValidInternetAddress(address);
    }

    public static bool IsValidIPv4(string address)
    {
        return Misc.IsValidIPv4(address);
    }

    public static string ByteArrayToHexString(byte[] ba)
    {
        return Misc.ByteArrayToHexString(ba);
    }

    public static byte[] XorByteArrays(byte[] key1, byte[] key2)
    {
        return Misc.XorByteArrays(key1, key2);
    }

    public static string StripNonAlphaNumericCharacters(string value)
    {
        return Misc.StripNonAlphaNumericCharacters(value);
    }

    public static string StripNonDigits(string str)
    {
        return Misc.StripNonDigits(str);
    }

    public static string StripNonHexChars(string strLicenseKey)
    {
        return Misc.StripNonHexChars(strLicenseKey);
    }

    public static bool IsDateTimeType(Type type)
    {
        return Misc.IsDateTimeType(type);
    }

    public static bool IsDateTimeOffsetType(Type type)
    {
        return Misc.IsDateTimeOffsetType(type);
    }

    public static bool IsAnyDateTimeType(Type type)
    {
        return Misc.IsAnyDateTimeType(type);
    }

    public static bool IsNumericType(Type type)
    {
        return Misc.IsNumericType(type);
    }

    public static Type GetNullableType(Type type)
    {
        return Misc.GetNullableType(type);
    }

    public static bool IsSimpleType(Type type)
    {
        return Misc.IsSimpleType(type);
    }

    /// <summary>
    /// Extension method on Type, with the arguments passed on in the same order.
    /// </summary>
    public static bool IsAssignableToGenericType(this Type givenType, Type genericType)
    {
        return Misc.IsAssignableToGenericType(givenType, genericType);
    }

    public static TimeSpan GetTimeSinceLastInput()
    {
        return Misc.GetTimeSinceLastInput();
    }

    public static List<T> ConvertCommaSeparatedStringToEnumList<T>(string commaSeparated) where T : struct, IConvertible
    {
        return Misc.ConvertCommaSeparatedStringToEnumList<T>(commaSeparated);
    }

    public static List<Enum> ConvertCommaSeparatedStringToEnumList(Type enumType, string commaSeparated)
    {
        return Misc.ConvertCommaSeparatedStringToEnumList(enumType, commaSeparated);
    }

    /// <summary>
    /// Extension method on Enum that forwards to Misc.Description.
    /// </summary>
    public static string GetDescription(this Enum val)
    {
        return Misc.Description(val);
    }

    /// <summary>
    /// Intentionally empty, so the argument is ignored.
    /// </summary>
    public static void DoNothing(object obj)
    {
    }
}
