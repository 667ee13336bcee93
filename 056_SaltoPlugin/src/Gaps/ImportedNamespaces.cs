// Namespaces the plug-in's field-info file imports; nothing of them is used there, so they hold nothing here.
namespace IXLAVO.Integriti.DbObjects.Actions
{
}

namespace IXLAVO.Integriti.Integration.IntegritiInterface.IntegritiIntegrationLoop
{
}
