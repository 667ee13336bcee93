using System;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
    /// <summary>
    /// Marks the FeaturePermissions property that grants importing entities from file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AllowImportDataAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the FeaturePermissions property that grants administering servers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AllowAdministerServersAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the FeaturePermissions property that grants viewing the audit history.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AllowSeeAuditAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the FeaturePermissions property that grants revealing users' PINs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class InspectPINsAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the FeaturePermissions property that grants sending PINs to users.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SendPINsAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the FeaturePermissions property that says whether generated PINs may be set and seen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CanGeneratePINsPermissionAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the FeaturePermissions property that grants setting or clearing any PIN.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SetAnyPINAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the FeaturePermissions property that grants sending Grant Amnesty from context menus.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AllowGrantAmnestyFromContextMenuAttribute : Attribute
    {
    }
}
