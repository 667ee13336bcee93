// Stand-in for PostSharp (PostSharp.Reflection): the description of an intercepted location.
using System;
using System.Linq;
using System.Reflection;

namespace PostSharp.Reflection
{
    /// <summary>A field or property that an aspect is applied to.</summary>
    public sealed class LocationInfo
    {
        public LocationInfo(PropertyInfo propertyInfo)
        {
            PropertyInfo = propertyInfo;
        }

        public LocationInfo(FieldInfo fieldInfo)
        {
            FieldInfo = fieldInfo;
        }

        public PropertyInfo PropertyInfo { get; }
        public FieldInfo FieldInfo { get; }
        public MemberInfo MemberInfo => (MemberInfo)PropertyInfo ?? FieldInfo;
        public Type DeclaringType => MemberInfo.DeclaringType;
        public string Name => MemberInfo.Name;
        public Type LocationType => PropertyInfo != null ? PropertyInfo.PropertyType : FieldInfo.FieldType;

        public override string ToString() => DeclaringType.FullName + "." + Name;
    }

    /// <summary>Identifies one declaration to the aspect framework.</summary>
    [Serializable]
    public struct DeclarationIdentifier
    {
        public DeclarationIdentifier(long id)
        {
            Id = id;
        }

        public long Id { get; }
    }

    public static class ReflectionHelper
    {
        /// <summary>The property of <paramref name="declaringType"/> whose accessors are the given methods.</summary>
        public static LocationInfo GetLocation(Type declaringType, MethodInfo getter, MethodInfo setter)
        {
            MethodInfo accessor = getter ?? setter;
            PropertyInfo property = declaringType
                .GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .First(p => p.GetGetMethod(true) == accessor || p.GetSetMethod(true) == accessor);
            return new LocationInfo(property);
        }
    }
}
