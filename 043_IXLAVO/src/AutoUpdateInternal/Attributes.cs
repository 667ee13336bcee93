/*
 * Declares attributes that only carry metadata: one ignores its string argument, and
 * ModuleVersionAttribute stores an integer version, at most once per module.
 */
using System;

namespace AutoUpdateInternal
{
class AssemblyInfoAttribute : Attribute
{
  public AssemblyInfoAttribute(string str)
  {
  }
}

[Marker]
sealed class MarkerAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[Marker]
sealed class ModuleVersionAttribute : Attribute
{
  public readonly int Version;
  public ModuleVersionAttribute(int version)
  {
    Version = version;
  }
}
}
