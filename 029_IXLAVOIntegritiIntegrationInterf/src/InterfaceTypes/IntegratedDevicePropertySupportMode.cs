namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Required counts as supported as well as mandatory; NotSupported is the zero default.
    /// </summary>
    public enum IntegratedDevicePropertySupportMode
    {
        NotSupported,
        Supported,
        Required,

        // The mobile credential plug-in (038) names "not supported" so.
        None = NotSupported,
        // What 038's refresh gives the reader settings it shows but does not let be edited, and the one it does (next free values).
        ReadOnly = 3,
        ReadWrite = 4,
    }
}
