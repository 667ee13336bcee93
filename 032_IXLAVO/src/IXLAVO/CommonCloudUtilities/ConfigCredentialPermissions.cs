namespace IXLAVO.CommonCloudUtilities
{
    /// <summary>
    /// Permission flags written into a reader config credential; the payload carries them as one byte.
    /// </summary>
    [System.Flags]
    public enum ConfigCredentialPermissions : byte
    {
    }
}
