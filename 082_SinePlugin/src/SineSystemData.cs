/*
 * Deserialized from a device's Attributes, this pairs SineDeviceData with a permission group name
 * map that starts empty.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;

namespace SinePlugin
{
  public class SineSystemData
  {
    public SineSystemData()
    {
      PermissionGroupNameIDMap = new XmlDictionary<string, object>();
    }
    
    public SineDeviceData DeviceData { get; set; }
    public XmlDictionary<string, object> PermissionGroupNameIDMap { get; set; }
  }
}
