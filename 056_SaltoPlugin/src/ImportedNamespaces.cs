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

// Namespaces the entity manager's, the importer's and the state manager's pieces import (those files are still
// listed); what they use of them is named in the README.
namespace IXLAVO.Integriti.Integration.ServerInterface { }
namespace IXLAVO.Integriti.Integration.ServerInterface.BackgroundTasks { }
namespace IXLAVO.Integriti.Integration.ServerInterface.Imports { }
namespace IXLAVO.Util.Core { }
namespace IXLAVO.Integration.Util.Data { }
namespace IXLAVO.Integriti.Util.Integriti { }
namespace IXLAVO.Integriti.Headless.Controllers { }
namespace IXLAVO.Integriti.Integration.Interface.Interface { }
namespace IXLAVO.Integriti.DbObjects.Tenants { }
namespace IXLAVO.Integriti.DbObjects.Cards { }
namespace SaltoAPI.API { }
namespace SaltoAPI.Model { }
namespace SaltoAPI.Web.ApiModels.Requests.AccessGroup { }
namespace SaltoAPI.Web.ApiModels.Requests.Door { }
namespace SaltoAPI.Web.ApiModels.Requests.PinCode { }
namespace IXLAVO.Integriti.DbObjects.Access { }
namespace IXLAVO.Integriti.DbObjects.Salto { internal static class SaltoPlugin { } }
namespace IXLAVO.ORM.Interface.Model.Password { }
namespace Salto_Fields { }
namespace IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.EditorValues { }
namespace IXLAVO.Integration.Util.Interface { }
namespace IXLAVO.ORM.LinqLib { }

// Namespaces the description imports for its command editors.
namespace SaltoPlugin.SaltoCommands { }
namespace SaltoPlugin.SaltoCommands.CommandForms { }
