// Namespaces the plug-in's TCP client and persisted connection import; nothing of them is used there.
namespace Protocom
{
}

namespace IntegritiSecurityIPCommon
{
}

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Alarms
{
}

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Controls
{
}

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Doors
{
}

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Partitions
{
}
