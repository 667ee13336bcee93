/*
 * Publishes auto-update services on an RPC server under four interface versions. The constructor
 * builds one context per version, and all of them share the same optional update-required
 * callback. RegisterInterfaces must be called after construction before clients can reach them;
 * each instantiator then hands the same context to every session.
 */
namespace IXLAVO.AutoUpdate
{
  /// <summary>
  /// Includes methods specific to autoupdate on the server side.
  /// </summary>
  public class AutoUpdateSource
  {
    /// <summary>
    /// Used only by RegisterInterfaces.
    /// </summary>
    private IXLAVO.RPC.RPCServer m_rpcServer;
    private ClientAutoUpdateContextV1 m_autoUpdateProviderV1;
    private ClientAutoUpdateContextV2 m_autoUpdateProviderV2;
    private ClientAutoUpdateContextV3 m_autoUpdateProviderV3;
    private ClientAutoUpdateContextV4 m_autoUpdateProviderV4;

    /// <summary>
    /// A null callback makes every context fall back to the built-in version comparison in
    /// UpdateHelper.
    /// </summary>
    public AutoUpdateSource(IXLAVO.RPC.RPCServer rpcServer, IsUpdateRequiredCallback updateRequiredCallback = null)
    {
      m_rpcServer = rpcServer;
      m_autoUpdateProviderV1 = new ClientAutoUpdateContextV1(updateRequiredCallback);
      m_autoUpdateProviderV2 = new ClientAutoUpdateContextV2(updateRequiredCallback);
      m_autoUpdateProviderV3 = new ClientAutoUpdateContextV3(updateRequiredCallback);
      m_autoUpdateProviderV4 = new ClientAutoUpdateContextV4(updateRequiredCallback);
    }

    /// <summary>
    /// Registers the autoupdate interfaces
    /// </summary>
    public void RegisterInterfaces()
    {
      bool added = m_rpcServer.AddInterfaceInstanceProvider<IClientAutoUpdate>(new IXLAVO.RPC.Server.ServiceInstantiator(GetProviderV1));
      added = m_rpcServer.AddInterfaceInstanceProvider<IClientAutoUpdateV2>(new IXLAVO.RPC.Server.ServiceInstantiator(GetProviderV2));
      added = m_rpcServer.AddInterfaceInstanceProvider<IClientAutoUpdateV3>(new IXLAVO.RPC.Server.ServiceInstantiator(GetProviderV3));
      added = m_rpcServer.AddInterfaceInstanceProvider<IClientAutoUpdateV4>(new IXLAVO.RPC.Server.ServiceInstantiator(GetProviderV4));
    }

    /// <summary>
    /// Session and arguments are ignored, so all callers share one instance; the contexts keep no
    /// per-session state beyond the callback.
    /// </summary>
    private object GetProviderV1(IXLAVO.RPC.Server.IHostSession session, object[] args)
    {
      return m_autoUpdateProviderV1;
    }

    private object GetProviderV2(IXLAVO.RPC.Server.IHostSession session, object[] args)
    {
      return m_autoUpdateProviderV2;
    }

    private object GetProviderV3(IXLAVO.RPC.Server.IHostSession session, object[] args)
    {
      return m_autoUpdateProviderV3;
    }

    private object GetProviderV4(IXLAVO.RPC.Server.IHostSession session, object[] args)
    {
      return m_autoUpdateProviderV4;
    }
  }
}
