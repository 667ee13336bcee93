using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A Type property edited as a choice of entity types; TypeExcludes are left out of the choice, as are abstract
    /// types unless AllowAbstractTypes (the default) is set.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class EntityTypeAttribute : Attribute
    {
        public bool AllowAbstractTypes { get; set; } = true;
        public ModifyItemEnum ModifyFlagsToExclude { get; set; }
        public Type[] TypeExcludes { get; set; }
    }
}
