// Namespaces the plug-in's XML model file imports; nothing of them is used there, so they hold nothing here.
namespace IXLAVO.Integriti.DbObjects.Partitions
{
}

namespace IXLAVO.Integriti.DbObjects.Controllers.Paxton.Net2
{
}

namespace IXLAVO.Integriti.DbObjects.Controllers.Paxton.NetBox
{
}

namespace IXLAVO.Integriti.DbObjects.WorkSchedules
{
}

namespace IXLAVO.Integriti.DbObjects.Controllers.Dormakaba
{
}

// Namespaces the import state file imports; nothing of them is used there, so they hold nothing here.
namespace IXLAVO.Integriti.Integration.GetData
{
}

namespace IXLAVO.Integriti.Integration.Interface.Areas
{
}

namespace IXLAVO.Integriti.Integration.Interface.Doors
{
}

namespace IXLAVO.Integriti.Integration.ScioPart.Doors
{
}

// Namespaces the entity manager, persisted connection, door status monitor and controller action
// invoker import; nothing of them is used there, so they hold nothing here.
namespace IXLAVO.Integriti.DbObjects.Enums
{
}

namespace IXLAVO.Integriti.DbObjects.Extensions
{
}

namespace IXLAVO.Integriti.DbObjects.Interfaces
{
}

namespace IXLAVO.Integriti.DbObjects.MemberModels
{
}

namespace IXLAVO.Integration.Util.Extensions
{
}

namespace IXLAVO.Util.Logging
{
}

namespace IXLAVO.Util.Interfaces
{
}

namespace TorreNo.Util
{
}
