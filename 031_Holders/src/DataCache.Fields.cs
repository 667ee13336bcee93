using System.Collections.Concurrent;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    // The members of DataCache that its other half names: the card format cache and the
    // per-bit-length lookup that FindCardFormatByTotalBits passes on.
    public sealed partial class DataCache
    {
        private readonly App.Mqtt.EntityCache<long, CardFormat> _cardFormatCache;
        private static readonly ConcurrentDictionary<int, CardFormat> _cardFormatsByTotalBits;
    }

    // Call proxies of DataCache: the lookup's store and its one get-or-add call.
    internal static class DelegateCache { internal static ConcurrentDictionary<int, CardFormat> c6d42727a81d8ac7743b18d76d716f596() => new ConcurrentDictionary<int, CardFormat>(); }
    internal static class QueryInvoker { internal static CardFormat cb0e0a2ef5edde80d05008e5d2bce0aad(ConcurrentDictionary<int, CardFormat> store, int key, System.Func<int, CardFormat> factory) => store.GetOrAdd(key, factory); }
}
