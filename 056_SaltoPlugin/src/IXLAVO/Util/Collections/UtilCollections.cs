// The collections namespace the plug-in's state files import; the dictionary they use (XmlDictionary)
// is the plug-in's own, so the namespace holds nothing here.
namespace IXLAVO.Util.Collections
{
}
