/*
 * Sets up assembly resolution from the static constructor of EmbeddedAssemblyResolver, which wraps
 * two methods as ResolveEventHandler delegates, passes them on, and caches an assembly built from
 * a resource name derived from an assembly it obtains. One handler returns that cached assembly
 * when a requested name matches a name it lists. The other reads the named resource, decodes it
 * and builds an assembly from the bytes. The attribute types hold no logic beyond storing a module
 * version number.
 */
namespace App
{
[MarkerAttribute()]
internal sealed class MarkerAttribute : System.Attribute
{
public MarkerAttribute()
{
}
}
internal class AssemblyInfoAttribute : System.Attribute
{
public AssemblyInfoAttribute (string str)
{
}
}
[System.AttributeUsageAttribute(System.AttributeTargets.Module, AllowMultiple=false, Inherited=false), MarkerAttribute()]
internal sealed class ModuleVersionAttribute : System.Attribute
{
 public readonly int Version;
 public ModuleVersionAttribute(int version)
 {
 Version = version;
 }
}
internal sealed class EmbeddedAssemblyResolver
{
private static readonly System.Reflection.Assembly loadedAssembly;
/// <summary>
/// Runs once, before the first use of the type, so calling the empty PrepareResolver is enough to
/// trigger this setup.
/// </summary>
static EmbeddedAssemblyResolver()
{
SingletonHolder0272.Call((SingletonHolder1362.Invoke()), (new System.ResolveEventHandler(ResolveFromLoadedAssembly)));
SingletonHolder100.Call((SingletonHolder1362.Invoke()), (new System.ResolveEventHandler(ResolveEmbeddedAssembly)));
System.Reflection.Assembly assembly = SingletonHolderA01.Invoke();
string resourceName = GetResourceName(assembly);
// The field is readonly, so it can only be set here; if it ends up null, ResolveFromLoadedAssembly
// resolves nothing.
loadedAssembly = SingletonHolder0303.Invoke(resourceName);
}
internal static void PrepareResolver()
{
}
private static System.Reflection.Assembly ResolveEmbeddedAssembly(object sender, System.ResolveEventArgs args)
{
System.Reflection.Assembly assembly = SingletonHolderA01.Invoke();
string resourceName = GetResourceName(assembly);
// The resource is read and decoded only when this name check passes; otherwise null is returned so
// that other resolvers can try.
if ((SingletonHolder0733.Call((SingletonHolder105.Call(args)), resourceName)))
{
System.IO.Stream stream = SingletonHolder0852.Call(assembly, resourceName);
byte[] data = Networking.PayloadDecoder.DecodeWithFallback(97L, stream);
return SingletonHolder144.Invoke(data);
}
return null;
}
private static string GetResourceName(System.Reflection.Assembly assembly)
{
string name = SingletonHolder1422.Call(assembly);
int index = SingletonHolder1092.Call(name, ',');
if (index >= 0)
{
name = SingletonHolder0163.Call(name, 0, index);
}
return SingletonHolderA02.Invoke(name, (object)(char)38, (object)(char)38);
}
private static System.Reflection.Assembly ResolveFromLoadedAssembly(object sender, System.ResolveEventArgs args)
{
if ((loadedAssembly != null))
{
// The cached assembly is returned on the first listed name that matches the request.
foreach (string name in SingletonHolder030.Call(loadedAssembly))
{
if ((SlotHolder50.Invoke(name, (SingletonHolder105.Call(args)))))
{
return loadedAssembly;
}
}
return null;
}
else
{
return loadedAssembly;
}
}
}
}
