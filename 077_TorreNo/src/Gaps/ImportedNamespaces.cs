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
