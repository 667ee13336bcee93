/*
 * Declares three attributes: a marker that tags itself and the module-version attribute, a
 * once-per-module attribute keeping one int, and one whose string argument is discarded.
 */
using System;

[MarkerAttribute]
internal sealed class MarkerAttribute : Attribute
{
	public MarkerAttribute()
	{
	}
}

[MarkerAttribute]
[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
internal sealed class ModuleVersionAttribute : Attribute
{
	public readonly int Version;
    public ModuleVersionAttribute(int version) 
    {
        Version = version;
    }
}

internal class AssemblyInfoAttribute : Attribute {
    public AssemblyInfoAttribute(string str) {
    }
}
