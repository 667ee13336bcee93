namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// A plug-in whose devices take users' external credentials: the server's device synchroniser
    /// (030's ThirdPartyDeviceSync.GetSyncProviders) adds its credential sync for it. The plug-ins
    /// (Salto, the mobile credential plug-in) name it among their interfaces; no member is called.
    /// </summary>
    public interface IExternalCredentialSyncProvider
    {
    }

    /// <summary>
    /// A plug-in that runs third-party controllers: the device synchroniser adds its controller sync
    /// for it, and gives it controller 0 when none is configured. No member is called.
    /// </summary>
    public interface IThirdPartyControllerSyncProvider
    {
    }

    /// <summary>
    /// A plug-in that issues mobile credentials (Salto, the mobile credential plug-in name it among
    /// their interfaces); no member is called.
    /// </summary>
    public interface IMobileCredentialIntegration
    {
    }

    /// <summary>
    /// A plug-in that keeps the credentials it issued in step with the users'; named among the
    /// plug-ins' interfaces beside IExternalCredentialSyncProvider; no member is called.
    /// </summary>
    public interface IExternalCredentialSynchroniser
    {
    }
}
