// A namespace the plug-in's interop, settings and command files import; nothing of it is used there.
namespace PluginServices
{
}
