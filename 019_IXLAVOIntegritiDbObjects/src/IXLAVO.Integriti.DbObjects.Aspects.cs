using System;
using System.Reflection;
using IXLAVO.ORM.Entity;
using PostSharp.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Aspect holders of the properties whose accessors in IXLAVO.Integriti.DbObjects.CustomFieldValues.cs and .PermissionsAndInterceptors.cs were woven by
    /// PostSharp: one location and one ORM interception aspect per property (the bindings stand in those files).
    /// </summary>
    internal static class WovenAspects
    {
        public static LocationInfo Location(Type type, string property)
        {
            return new LocationInfo(type.GetProperty(property, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public));
        }

        public static ORMInterceptPropertyAspect Aspect(LocationInfo location)
        {
            var aspect = new ORMInterceptPropertyAspect();
            aspect.RuntimeInitialize(location);
            return aspect;
        }
    }

    internal static class UserPermissionAspects
    {
        public static readonly LocationInfo UserLocation = WovenAspects.Location(typeof(UserPermission), nameof(UserPermission.User));
        public static readonly LocationInfo ManagedByActiveDirectoryLocation = WovenAspects.Location(typeof(UserPermission), nameof(UserPermission.ManagedByActiveDirectory));
        public static readonly ORMInterceptPropertyAspect UserAspect = WovenAspects.Aspect(UserLocation);
        public static readonly ORMInterceptPropertyAspect ManagedByActiveDirectoryAspect = WovenAspects.Aspect(ManagedByActiveDirectoryLocation);
    }

    internal static class IndexedStringCustomFieldValueAspects
    {
        public static readonly LocationInfo IndexedStringValueLocation = WovenAspects.Location(typeof(IndexedStringCustomFieldValue), nameof(IndexedStringCustomFieldValue.IndexedStringValue));
        public static readonly ORMInterceptPropertyAspect IndexedStringValueAspect = WovenAspects.Aspect(IndexedStringValueLocation);
    }

    internal static class LongCustomFieldValueAspects
    {
        public static readonly LocationInfo LongValueLocation = WovenAspects.Location(typeof(LongCustomFieldValue), nameof(LongCustomFieldValue.LongValue));
        public static readonly ORMInterceptPropertyAspect LongValueAspect = WovenAspects.Aspect(LongValueLocation);
    }

    internal static class DoubleCustomFieldValueAspects
    {
        public static readonly LocationInfo DoubleValueLocation = WovenAspects.Location(typeof(DoubleCustomFieldValue), nameof(DoubleCustomFieldValue.DoubleValue));
        public static readonly ORMInterceptPropertyAspect DoubleValueAspect = WovenAspects.Aspect(DoubleValueLocation);
    }

    internal static class GuidCustomFieldValueAspects
    {
        public static readonly LocationInfo GuidValueLocation = WovenAspects.Location(typeof(GuidCustomFieldValue), nameof(GuidCustomFieldValue.GuidValue));
        public static readonly ORMInterceptPropertyAspect GuidValueAspect = WovenAspects.Aspect(GuidValueLocation);
    }
}
