// Namespaces the refresh imports; nothing of them is used there (its calls go to 044's helpers
// and the plug-in's own session manager).
namespace IXLAVO.Integriti.Integration.IntegritiInterface.DriverInterface.Helper
{
}

namespace IXLAVO.Util.Helper
{
}
