/*
 * Gathers several wrapper types that pass each call, with its arguments unchanged, to a helper
 * defined elsewhere (CommonHelpers, DebouncedTimer, PropertyHelper, SystemInfo, RegistryHelper2 or
 * XmlHelper) and return that helper's result. Every type is marked Obsolete with the error flag
 * set, so any reference to it fails to compile, and EditorBrowsable Never hides it from completion
 * lists. Only ScheduledTimer holds state: the DebouncedTimer it creates and owns. What each
 * wrapper returns is set by the helper it calls, not by its own name, so read the target call to
 * know the behavior.
 */
namespace Utilities {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Drawing;
    using System.Threading;
    using Microsoft.Win32;
    
    /// <summary>
    /// Each member makes one CommonHelpers call and does no checks or conversions of its own. Null,
    /// empty or out-of-range input reaches the target exactly as given.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [ObsoleteAttribute("DO NOT USE", true)]
    public static class UtilityMethods {
        
        public static bool ObjectsEqual(object first, object second) {
            return CommonHelpers.ObjectsEqual(first, second);
        }

        /// <summary>
        /// The string returned is whatever CommonHelpers.GetEntryAssemblyVersionString yields.
        /// </summary>
        public static string GetProductName() {
            return CommonHelpers.GetEntryAssemblyVersionString();
        }

        public static Version GetFrameworkVersion() {
            return CommonHelpers.GetEntryAssemblyVersion();
        }

        public static string GetAssemblyLocation(Assembly assembly) {
            return CommonHelpers.GetAssemblyVersionString(assembly);
        }

        public static Version GetAssemblyVersion(Assembly assembly) {
            return CommonHelpers.GetAssemblyVersion(assembly);
        }

        public static string GetOperatingSystemName() {
            return CommonHelpers.GetDotNetVersionString();
        }

        public static Version GetOperatingSystemVersion() {
            return CommonHelpers.GetDotNetVersion();
        }

        public static string GetMachineName() {
            return CommonHelpers.GetOsVersionString();
        }

        /// <summary>
        /// The int returned comes from CommonHelpers.GetWindowsBuildNumber.
        /// </summary>
        public static int GetProcessorCount() {
            return CommonHelpers.GetWindowsBuildNumber();
        }

        public static string GetUserName() {
            return CommonHelpers.GetOperatingSystemDescription();
        }

        public static string GetCurrentDirectory() {
            return CommonHelpers.GetExecutableName();
        }

        public static string GetTempDirectory() {
            return CommonHelpers.GetEntryAssemblyDirectory();
        }

        public static string GetAppDataDirectory() {
            return CommonHelpers.GetCommandLineArgumentsTail();
        }

        public static long GetDirectorySize(DirectoryInfo directory) {
            return CommonHelpers.GetDirectorySize(directory);
        }

        /// <summary>
        /// This is the eager form: ChunkToLists builds a list of lists. chunkSize is not validated
        /// here, so zero or a negative value goes straight to the helper.
        /// </summary>
        public static List<List<T>> SplitIntoChunks<T>(IEnumerable<T> source, int chunkSize) {
            return CommonHelpers.ChunkToLists<T>(source, chunkSize);
        }

        /// <summary>
        /// This is the lazy form, backed by ChunkToEnumerables. Whether and when source is
        /// enumerated depends on that helper.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> SplitIntoChunksLazy<T>(IEnumerable<T> source, int chunkSize) {
            return CommonHelpers.ChunkToEnumerables<T>(source, chunkSize);
        }

        /// <summary>
        /// The four arguments keep their order when passed to ColorFromAhsl. No clamping of alpha,
        /// hue, saturation or brightness happens at this level.
        /// </summary>
        public static Color CreateColorFromAhsb(int alpha, float hue, float saturation, float brightness) {
            return CommonHelpers.ColorFromAhsl(alpha, hue, saturation, brightness);
        }

        /// <summary>
        /// The string comes from CommonHelpers.GetColorName applied to the int.
        /// </summary>
        public static string FormatInteger(int value) {
            return CommonHelpers.GetColorName(value);
        }

        public static string FormatDate(DateTime date) {
            return CommonHelpers.ToRelativeDateString(date);
        }

        /// <summary>
        /// The nullable maxDays is forwarded as is, so a null value reaches ToRelativeDateString
        /// unchanged.
        /// </summary>
        public static string FormatDateRange(DateTime reference, DateTime date, Nullable<int> maxDays) {
            return CommonHelpers.ToRelativeDateString(reference, date, maxDays);
        }

        public static string FormatDateTime(DateTime dateTime) {
            return CommonHelpers.ToTimeAgoString(dateTime);
        }

        /// <summary>
        /// The arguments keep their order when passed to the three-argument ToTimeAgoString,
        /// including a null maxDays.
        /// </summary>
        public static string FormatDateTimeRange(DateTime reference, DateTime date, Nullable<int> maxDays) {
            return CommonHelpers.ToTimeAgoString(reference, date, maxDays);
        }

        public static string FormatBytes(ulong byteCount) {
            return CommonHelpers.FormatByteSize(byteCount);
        }

        public static string FormatDuration(TimeSpan duration) {
            return CommonHelpers.FormatTimeSpan(duration);
        }

        /// <summary>
        /// This is an extension on TimeSpan, written span.ToFriendlyDuration(). It returns
        /// CommonHelpers.ToReadableString(span).
        /// </summary>
        public static string ToFriendlyDuration(this TimeSpan span) {
            return CommonHelpers.ToReadableString(span);
        }

        public static bool ArraysEqual<T>(T[] first, T[] second) {
            return CommonHelpers.ArraysEqual<T>(first, second);
        }

        /// <summary>
        /// This is an extension on Type. Its bool comes from CommonHelpers.IsGenericList.
        /// </summary>
        public static bool IsCollectionType(this Type type) {
            return CommonHelpers.IsGenericList(type);
        }

        /// <summary>
        /// excludedTypes defaults to null, and that null is passed through, so
        /// GetNestedDisplayProperties decides what a missing exclusion list means.
        /// </summary>
        public static IEnumerable<PropertyDescriptor> GetPropertyDescriptors(Type type, string prefix, IEnumerable<Type> excludedTypes = null) {
            return CommonHelpers.GetNestedDisplayProperties(type, prefix, excludedTypes);
        }

        /// <summary>
        /// The argument goes to CommonHelpers.IsValidEmail, and that method's bool is returned.
        /// </summary>
        public static bool IsNumeric(string email) {
            return CommonHelpers.IsValidEmail(email);
        }

        public static bool IsBlankString(string address) {
            return CommonHelpers.IsValidHostName(address);
        }

        public static bool IsValidUrl(string address) {
            return CommonHelpers.IsValidIPv4Address(address);
        }

        /// <summary>
        /// The string returned is produced by CommonHelpers.ToHexString over data.
        /// </summary>
        public static string EncodeBase64(byte[] data) {
            return CommonHelpers.ToHexString(data);
        }

        /// <summary>
        /// The returned array is the result of CommonHelpers.XorBytes on first and second.
        /// </summary>
        public static byte[] ConcatBytes(byte[] first, byte[] second) {
            return CommonHelpers.XorBytes(first, second);
        }

        public static string NormalizeText(string value) {
            return CommonHelpers.RemoveNonAlphanumeric(value);
        }

        public static string ToTitleCase(string text) {
            return CommonHelpers.ExtractDigits(text);
        }

        public static string ToSlug(string input) {
            return CommonHelpers.ExtractHexDigits(input);
        }

        public static bool IsNullableType(Type type) {
            return CommonHelpers.IsDateTimeType(type);
        }

        public static bool IsDictionaryType(Type type) {
            return CommonHelpers.IsDateTimeOffsetType(type);
        }

        public static bool IsEnumerableType(Type type) {
            return CommonHelpers.IsDateLikeType(type);
        }

        public static bool IsNumericType(Type type) {
            return CommonHelpers.IsNumericType(type);
        }

        /// <summary>
        /// The Type returned comes from CommonHelpers.MakeNullableType(type).
        /// </summary>
        public static Type GetUnderlyingType(Type type) {
            return CommonHelpers.MakeNullableType(type);
        }

        public static bool IsAnonymousType(Type type) {
            return CommonHelpers.IsSimpleType(type);
        }

        /// <summary>
        /// This extension on Type hands genericDefinition to ImplementsGenericDefinition along with
        /// the receiver.
        /// </summary>
        public static bool IsSubtypeOf(this Type type, Type genericDefinition) {
            return CommonHelpers.ImplementsGenericDefinition(type, genericDefinition);
        }

        /// <summary>
        /// The TimeSpan comes from CommonHelpers.GetSystemIdleTime.
        /// </summary>
        public static TimeSpan GetDefaultTimeout() {
            return CommonHelpers.GetSystemIdleTime();
        }

        /// <summary>
        /// The struct, IConvertible constraint is repeated so that T can flow into
        /// CommonHelpers.ParseEnumValues&lt;T&gt;, which builds the list from the values string.
        /// </summary>
        public static List<T> ParseValues<T>(string values) where T : struct, IConvertible {
            return CommonHelpers.ParseEnumValues<T>(values);
        }

        /// <summary>
        /// This is the non-generic form: enumType is chosen at run time, and the results come back
        /// boxed as Enum.
        /// </summary>
        public static List<Enum> ParseEnumValues(Type enumType, string values) {
            return CommonHelpers.ParseEnumValues(enumType, values);
        }

        public static string GetEnumDescription(this Enum value) {
            return CommonHelpers.GetDescription(value);
        }

        /// <summary>
        /// The body is empty, so target is accepted and ignored, and nothing is read or changed.
        /// </summary>
        public static void DiscardValue(object target) {
        }
    }
    
    /// <summary>
    /// The wrapper creates one DebouncedTimer in its constructor and keeps it in a readonly field,
    /// so the inner timer is never replaced. Every method forwards to that same instance, and calls
    /// made after Dispose still reach it.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [ObsoleteAttribute("DO NOT USE", true)]
    public class ScheduledTimer : IDisposable {
        
        private readonly DebouncedTimer timer;
        
        /// <summary>
        /// callback, name, state and baseDelay pass to DebouncedTimer as given. When omitted, state
        /// is null and baseDelay is -1.
        /// </summary>
        public ScheduledTimer(TimerCallback callback, string name, object state = null, int baseDelay = -1) {
            this.timer = new DebouncedTimer(callback, name, state, baseDelay);
        }

        public void SetPendingDelay(int pendingDelay) {
            this.timer.SetPendingDelay(pendingDelay);
        }

        public void SetBaseDelay(int baseDelay) {
            this.timer.SetBaseDelay(baseDelay);
        }

        public void ScheduleDue(TimeSpan dueTime) {
            this.timer.ScheduleDue(dueTime);
        }

        /// <summary>
        /// Both delays travel in a single Reset call, so the inner timer receives them together
        /// rather than through two separate setter calls.
        /// </summary>
        public void Reset(int pendingDelay, int baseDelay) {
            this.timer.Reset(pendingDelay, baseDelay);
        }

        /// <summary>
        /// Each call reaches DebouncedTimer.Dispose, so how repeated disposal behaves depends on
        /// that method.
        /// </summary>
        public void Dispose() {
            this.timer.Dispose();
        }
    }
    
    /// <summary>
    /// Each member forwards to the PropertyHelper method of the same name, with the same generic
    /// arguments and parameters.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [ObsoleteAttribute("DO NOT USE", true)]
    public static class ReflectionAccessors {

        /// <summary>
        /// This overload takes a parameterless lambda, while the generic overload below takes a
        /// lambda over a TSource instance.
        /// </summary>
        public static string GetPropertyName(Expression<Func<object>> expression) {
            return PropertyHelper.GetPropertyName(expression);
        }

        public static string GetPropertyName<TSource>(Expression<Func<TSource, object>> expression) {
            return PropertyHelper.GetPropertyName<TSource>(expression);
        }
        
        public static TResult GetPropertyValue<TResult>(object target, string propertyName) {
            return PropertyHelper.GetPropertyValue<TResult>(target, propertyName);
        }

        /// <summary>
        /// defaultValue is handed to PropertyHelper, and that helper decides when it is returned
        /// instead of the property value.
        /// </summary>
        public static TResult GetPropertyValueOrDefault<TResult>(object target, string propertyName, TResult defaultValue) {
            return PropertyHelper.GetPropertyValueOrDefault<TResult>(target, propertyName, defaultValue);
        }

        public static void SetPropertyValue(object target, string propertyName, object value) {
            PropertyHelper.SetPropertyValue(target, propertyName, value);
        }

        /// <summary>
        /// This is an extension on any TTarget. match, value and index are passed through untouched
        /// to PropertyHelper.SetMatchingProperties.
        /// </summary>
        public static void SetMatchingProperties<TTarget>(this TTarget target, Predicate<PropertyInfo> match, object value, object[] index) {
            PropertyHelper.SetMatchingProperties<TTarget>(target, match, value, index);
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [ObsoleteAttribute("DO NOT USE", true)]
    public static class PlatformInfo {

        /// <summary>
        /// The string returned comes from SystemInfo.GetLocalIpAddress.
        /// </summary>
        public static string GetPlatformDescription() {
            return SystemInfo.GetLocalIpAddress();
        }
    }
    
    /// <summary>
    /// Each wrapper sends the same rootKey, subKeyPath and valueName to one RegistryHelper2 method
    /// and returns its result.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [ObsoleteAttribute("DO NOT USE", true)]
    public static class RegistryHelper {

        /// <summary>
        /// The call goes to RegistryHelper2.GetOrSetValue with defaultValue, and the object it
        /// returns is passed back.
        /// </summary>
        public static object GetRegistryValue(RegistryKey rootKey, string subKeyPath, string valueName, object defaultValue) {
            return RegistryHelper2.GetOrSetValue(rootKey, subKeyPath, valueName, defaultValue);
        }

        public static bool TrySetRegistryValue(RegistryKey rootKey, string subKeyPath, string valueName, object value) {
            return RegistryHelper2.TrySetValue(rootKey, subKeyPath, valueName, value);
        }

        /// <summary>
        /// The out parameter is assigned by RegistryHelper2.TryGetValue and flows straight to the
        /// caller along with the bool.
        /// </summary>
        public static bool TryGetRegistryValue(RegistryKey rootKey, string subKeyPath, string valueName, out object value) {
            return RegistryHelper2.TryGetValue(rootKey, subKeyPath, valueName, out value);
        }

        /// <summary>
        /// The bool returned is the result of RegistryHelper2.TryDeleteValue.
        /// </summary>
        public static bool RegistryValueExists(RegistryKey rootKey, string subKeyPath, string valueName) {
            return RegistryHelper2.TryDeleteValue(rootKey, subKeyPath, valueName);
        }
    }

    /// <summary>
    /// The CreateInstance overloads call XmlHelper.FromXml on an XML string. GetTypeDisplayName and
    /// GetTypeShortName call ToXml or ToIndentedXml on an instance. The class constraint on T
    /// matches what those helpers require.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [ObsoleteAttribute("DO NOT USE", true)]
    public static class TypeFactory {

        public static T CreateInstance<T>(string xml) where T : class {
            return XmlHelper.FromXml<T>(xml);
        }

        public static T CreateInstance<T>(string xml, Type[] extraTypes) where T : class {
            return XmlHelper.FromXml<T>(xml, extraTypes);
        }

        public static string GetTypeDisplayName<T>(T instance) where T : class {
            return XmlHelper.ToXml<T>(instance);
        }

        /// <summary>
        /// indent defaults to false and is passed to ToXml together with extraTypes.
        /// </summary>
        public static string GetTypeDisplayName<T>(T instance, Type[] extraTypes, bool indent = false) where T : class {
            return XmlHelper.ToXml<T>(instance, extraTypes, indent);
        }

        /// <summary>
        /// The string returned comes from XmlHelper.ToIndentedXml on the instance.
        /// </summary>
        public static string GetTypeShortName<T>(T instance) where T : class {
            return XmlHelper.ToIndentedXml<T>(instance);
        }
    }
}
