// A namespace the plug-in's enum and command files import; nothing of it is used there.
namespace PluginSupport
{
}
