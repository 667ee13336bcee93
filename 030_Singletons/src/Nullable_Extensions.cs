namespace Singletons
{
    /// <summary>
    /// Whether an optional value is unset (IntegrationBridge: a device's persisted-connection
    /// preference, a plug-in device's lock state).
    /// </summary>
    internal static class Nullable_Extensions
    {
        internal static bool IsNull<T>(T? value) where T : struct => !value.HasValue;
    }
}
