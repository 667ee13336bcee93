namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// The communication path (interface) a device reports over. No caller names a value, so none is listed here;
    /// values travel as their numbers.
    /// </summary>
    public enum DEVICE_INTERFACE : byte
    {
    }
}
