/*
 * An attribute that stores a Type, given at construction and settable afterwards, for code that
 * reads the attribute.
 */
using System;

namespace IXLAVO.Integriti.DbObjects
{
public class AlternatePermissionTypeAttribute : Attribute
    {
        public AlternatePermissionTypeAttribute(Type permissioningClassType)
        {
            PermissioningClassType = permissioningClassType;
        }
        public Type PermissioningClassType {get; set;}
    }
}
