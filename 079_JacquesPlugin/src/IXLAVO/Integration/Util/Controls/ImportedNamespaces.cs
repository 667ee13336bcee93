// A namespace that the command enum imports; nothing of it is used there.
namespace IXLAVO.Integration.Util.Controls
{
}
