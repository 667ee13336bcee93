// Namespaces of the plug-in contract that the enum and settings files import; nothing of them is
// used there.
namespace IXLAVO.Integriti.Integration.Interface.ComponentBases
{
}

namespace IXLAVO.Integriti.Integration.Interface.Abstracts
{
}

// A namespace the description imports; nothing of it is used there.
namespace IXLAVO.Integriti.Pages
{
}
