// Namespaces the plug-in's files import; nothing of them is used, so they hold nothing here.
namespace IXLAVO.Integriti.Common.Enums
{
}

namespace IXLAVO.Integriti.DbObjects.RecordReferences
{
}

namespace IXLAVO.Integriti.Enums.User
{
}

namespace IXLAVO.Integriti.Integration.IntegritiInterface.Exceptions
{
}

namespace IXLAVO.Integriti.Integration.IntegritiInterface.Helpers
{
}
