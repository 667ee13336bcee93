// Namespace the command invoker imports; nothing of it is used there (the command attributes stand
// in IXLAVO.Integration.Util).
namespace IXLAVO.Integration.Util.Attributes
{
}
