// The obfuscator's runtime namespace that the plug-in's files import; none of its types is used.
namespace DelegateBinding
{
}
