/*
 * Sync progress: the last row version processed, starting at zero, and cached Traka info for each
 * user keyed by long.
 */
using IXLAVO.Integration.Util;

namespace TrakaPlugin;

public class TrakaStateData
{
    public TrakaStateData()
    {
        LastRowVersion = 0;
        TrakaUserMap = new XmlDictionary<long, CachedUserInfo>();
    }
    
    public long LastRowVersion { get; set; }
    
    public XmlDictionary<long, CachedUserInfo> TrakaUserMap { get; set; }
}
