// Namespaces the plug-in's field-info file imports; nothing of them is used there, so they hold nothing here.
namespace IXLAVO.Integriti.DbObjects.Actions
{
}

namespace IXLAVO.Integriti.Integration.IntegritiInterface.IntegritiIntegrationLoop
{
}

// Namespaces the plug-in host file imports; nothing of them is used there.
namespace IXLAVO.Integration.Salto
{
}

namespace IXLAVO.Integration.Salto.SMS
{
}

namespace IXLAVO.Integration.Salto.Models
{
}

namespace IXLAVO.Integriti.Integration.Configuration.XtraFormsGui
{
}

namespace IXLAVO.Integriti.Integration.SaltoPlugin
{
}

// Types the read-response file imports statically; nothing of them is used there, so they hold nothing here.
namespace IXLAVO.Integriti.Integration
{
    internal static class IntegritiIntegrationPluginV1
    {
    }
}

namespace SaltoPlugin
{
    internal static class SaltoCommunicationClass
    {
    }
}

// Namespaces the import editor and the connection import; nothing of them is used there.
namespace IntegritiIntegrationDemo
{
}

namespace IXLAVO.Integration.Extensions
{
}
