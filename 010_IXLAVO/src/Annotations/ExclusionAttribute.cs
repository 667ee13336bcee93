namespace Annotations
{
    using System;

    /// <summary>
    /// Applied without arguments, it excludes the element and, through ApplyToMembers, its members.
    /// AllowMultiple permits several instances, e.g. differing in Feature; Inherited = false keeps
    /// derived types from picking it up.
    /// </summary>
    [AttributeUsage(
       AttributeTargets.Assembly |
       AttributeTargets.Class |
       AttributeTargets.Struct |
       AttributeTargets.Enum |
       AttributeTargets.Method |
       AttributeTargets.Property |
       AttributeTargets.Field |
       AttributeTargets.Event |
       AttributeTargets.Interface |
       AttributeTargets.Parameter |
       AttributeTargets.Delegate,
       AllowMultiple = true,
       Inherited = false)]
    public class ExclusionAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets whether the code element should be excluded.
        /// </summary>
        public bool Exclude { get; set; } = true;

        public string Feature { get; set; } = "Strip Deployment";

        /// <summary>
        /// Gets or sets whether the setting applies to members of the target element.
        /// </summary>
        public bool ApplyToMembers { get; set; } = true;

        public bool StripAfterObfuscation { get; set; } = true;
    }
}
