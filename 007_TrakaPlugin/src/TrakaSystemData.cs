/*
 * Cached Traka reference data for one system along with its device settings. It holds item access
 * groups, regions, cabinets and event definitions, each keyed by string, plus a map from a string
 * key to lists of item access group keys. The constructor creates every map empty, while
 * DeviceData stays null until assigned.
 */
using IXLAVO.Integration.Util;

namespace TrakaPlugin;

public class TrakaSystemData
{
    public TrakaSystemData()
    {
        TrakaItemAccessGroupsMap = new XmlDictionary<string, TrakaItemAccessGroup>();
        TrakaRegionsMap = new XmlDictionary<string, TrakaRegion>();
        TrakaCabinetsMap = new XmlDictionary<string, TrakaCabinetSystem>();
        TrakaEventDefinitionMap = new XmlDictionary<string, TrakaEventDefinition>();
        TrakaRegionToItemAccessGroupsMap = new XmlDictionary<string, System.Collections.Generic.List<string>>();
    }
    
    public TrakaDeviceData DeviceData { get; set; }
    public XmlDictionary<string, TrakaItemAccessGroup> TrakaItemAccessGroupsMap { get; set; }
    public XmlDictionary<string, TrakaRegion> TrakaRegionsMap { get; set; }
    public XmlDictionary<string, TrakaCabinetSystem> TrakaCabinetsMap { get; set; }
    public XmlDictionary<string, TrakaEventDefinition> TrakaEventDefinitionMap { get; set; }
    public XmlDictionary<string, System.Collections.Generic.List<string>> TrakaRegionToItemAccessGroupsMap { get; set; }
}
