/*
 * Forwards attribute lookups and type-name formatting to AttributeHelper, passing every argument
 * through unchanged and adding no logic of its own. The class is marked obsolete with the error
 * flag set, so any code that calls it fails to compile, and it is hidden from editor completion
 * lists.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using IXLAVO.Util;

// Misc helper methods for dealing with Attributes

namespace Annotations
{

  [EditorBrowsable(EditorBrowsableState.Never)]
  [Obsolete("DO NOT USE", true)]
  public static class AttributeUtil
  {
    /// <summary>
    /// Returns whatever AttributeHelper finds first for T on the provider, with inherit passed
    /// straight through.
    /// </summary>
    public static T GetAttribute<T>(ICustomAttributeProvider provider, bool inherit) where T : Attribute
    {
      return AttributeHelper.GetFirstCustomAttribute<T>(provider, inherit);
    }

    public static T GetAttribute<T>(System.ComponentModel.AttributeCollection attributeCollection) where T : Attribute
    {
      return AttributeHelper.GetFirstCustomAttribute<T>(attributeCollection);
    }

    public static bool HasAttribute<T>(MemberInfo mi, bool inherit) where T : Attribute
    {
      return AttributeHelper.HasCustomAttribute<T>(mi, inherit);
    }

    public static bool HasAttribute<T>(Type type, bool inherit, bool inheritInterfaces)
    {
      return AttributeHelper.HasCustomAttribute<T>(type, inherit, inheritInterfaces);
    }

    public static string GetTypeName(Type entityType, bool plural)
    {
      return AttributeHelper.GetTypeName(entityType, plural);
    }
  }
}
