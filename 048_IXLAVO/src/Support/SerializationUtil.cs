/*
 * Builds the two IObjectSerializer implementations used on either side of a connection. One turns
 * incoming placeholders back into proxies; the other writes shared host objects as placeholders.
 * Each owns separate formatter instances for reading and writing, so a surrogate selector
 * installed on one affects only that direction.
 */
using System.IO;
using System.Runtime.Serialization;
using IXLAVO.RPC.Serialization;

namespace Support
{
  /// <summary>
  /// Serializer that turns received placeholders back into interface proxies.
  /// </summary>
  internal sealed class PlaceholderSerializer : IObjectSerializer
  {
    private ProxyCache m_proxyCache;
    private PlaceholderSurrogateSelector m_surrogateSelector;
    private IFormatter m_serializer;
    private IFormatter m_deserializer;

    public PlaceholderSerializer(ProxyCache proxyCache)
    {
      m_proxyCache = proxyCache;
      m_surrogateSelector = new PlaceholderSurrogateSelector(m_proxyCache);
      m_serializer = new IXLAVO.Util.CompactSerializer.Formatter ();
      m_deserializer = new IXLAVO.Util.CompactSerializer.Formatter ();

      // Only the deserializer gets the placeholder selector; outgoing objects are written without
      // it. If the formatter already has a selector, ours is chained onto it, together with
      // HighlyCompatibleObjectSurrogateSelector, instead of replacing it.
      if (m_deserializer.SurrogateSelector == null) {
        m_deserializer.SurrogateSelector = m_surrogateSelector;
      } else {
        m_deserializer.SurrogateSelector.ChainSelector (m_surrogateSelector);
        m_deserializer.SurrogateSelector.ChainSelector (new HighlyCompatibleObjectSurrogateSelector ());
      }
    }

    public object Deserialize (Stream rein)
    {
      return m_deserializer.Deserialize (rein);
    }

    public void Serialize (Stream wout, object obj)
    {
      m_serializer.Serialize(wout, obj);
    }
  }

  /// <summary>
  /// Serializer that replaces shared host objects with placeholders.
  /// </summary>
  internal sealed class RemoteObjectSerializer : IObjectSerializer
  {
    private HostSession m_hostSession;
    private RemoteObjectSurrogateSelector m_surrogateSelector;
    private IFormatter m_serializer;
    private IFormatter m_deserializer;

    public RemoteObjectSerializer(HostSession hostSession)
    {
      m_hostSession = hostSession;
      m_surrogateSelector = new RemoteObjectSurrogateSelector(hostSession);
      m_serializer = new IXLAVO.Util.CompactSerializer.Formatter ();
      m_deserializer = new IXLAVO.Util.CompactSerializer.Formatter ();

      // The mirror image of PlaceholderSerializer: here the selector goes on the serializer,
      // because the replacement happens when host objects are written.
      if (m_serializer.SurrogateSelector == null) {
        m_serializer.SurrogateSelector = m_surrogateSelector;
      } else {
        m_serializer.SurrogateSelector.ChainSelector (m_surrogateSelector);
        m_deserializer.SurrogateSelector.ChainSelector (new HighlyCompatibleObjectSurrogateSelector ());
      }
    }

    public object Deserialize (Stream rein)
    {
      return m_deserializer.Deserialize (rein);
    }

    public void Serialize (Stream wout, object obj)
    {
      m_serializer.Serialize(wout, obj);
    }
  }
}
