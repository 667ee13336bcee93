// The action-events namespace the plug-in host file imports; nothing of it is used, so it holds nothing here.
namespace IXLAVO.Integriti.Integration.IntegritiInterface.ActionEvents
{
}
