/*
 * Reflection helpers that find attributes on types and members, and build a display name for an
 * entity type. The name comes from EntityDisplayNameAttribute first, then DisplayNameAttribute,
 * then the type's own name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using IXLAVO.Util.Translation;

namespace IXLAVO.Util;

public static class AttributeHelper
{
    public static T GetFirstCustomAttribute<T>(ICustomAttributeProvider provider, bool inherit) where T : Attribute
    {
        // Asking for typeof(T) returns only T instances, so the cast of the first element
        // succeeds; an empty result gives null instead.
        var cAttrs = provider.GetCustomAttributes(typeof(T), inherit);
        if (cAttrs.Length == 0)
            return null;
        try
        {
            return (T)cAttrs[0];
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    ///     Find an attribute usually returned by TypeDescriptor.GetAttributes()
    /// </summary>
    public static T GetFirstCustomAttribute<T>(AttributeCollection attributeCollection) where T : Attribute
    {
        return attributeCollection.OfType<T>().FirstOrDefault();
    }


    public static bool HasCustomAttribute<T>(MemberInfo mi, bool inherit) where T : Attribute
    {
        return Attribute.IsDefined(mi, typeof(T), inherit);
    }

    /// <summary>
    /// T is not constrained to Attribute here. The inherit flag does not reach interfaces, so when
    /// inheritInterfaces is set and nothing was found, every interface returned by GetInterfaces is
    /// checked as well.
    /// </summary>
    public static bool HasCustomAttribute<T>(Type type, bool inherit, bool inheritInterfaces)
    {
        var found = type.GetCustomAttributes(typeof(T), inherit).Length > 0;
        if (!found && inheritInterfaces)
        {
            foreach (var i in type.GetInterfaces())
            {
                if (i.GetCustomAttributes(typeof(T), inherit).Length > 0)
                {
                    return true;
                }
            }
        }
        return found;
    }

    public static string GetTypeName(Type entityType, bool plural)
    {
        var disp = GetFirstCustomAttribute<EntityDisplayNameAttribute>(entityType, false);
        if (disp != null)
        {
            // Only this branch uses plural; a DisplayNameAttribute or the type-name fallback
            // returns the same text either way, for example "Customer" for both.
            return plural ? disp.PluralName : disp.DisplayName;
        }

        var attr = GetFirstCustomAttribute<DisplayNameAttribute>(entityType, false);
        if (attr != null)
        {
            return attr.DisplayName;
        }

        return null == entityType ? TS.Translate("(unknown)") : entityType.Name;
    }
}
