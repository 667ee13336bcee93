// Namespaces the plug-in's settings and command files import; nothing of them is used there. The
// namespace's one class (DeviceConfigurationClient) does not build yet.
namespace App.Integriti.Axis2N
{
}

// Namespaces of the plug-in contract that the enum and settings files import; nothing of them is
// used there.
namespace IXLAVO.Integriti.Integration.Interface.ComponentBases
{
}

namespace IXLAVO.Integriti.Integration.Interface.Abstracts
{
}
