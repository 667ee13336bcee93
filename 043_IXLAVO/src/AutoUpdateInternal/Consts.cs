namespace AutoUpdateInternal
{
    /// <summary>
    /// Constants of the update objects. The highest supported .NET version is the hidden string
    /// that ProductInfoV3 also gives an upgraded v1 object (ReadString(47)).
    /// </summary>
    internal static class Consts
    {
        internal static class VersionConstants
        {
            internal static string HighestSupportedDotNetVersion => StringTable.ReadString(47);
        }
    }
}
