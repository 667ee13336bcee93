using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Limits the review transitions offered by a transitions editor to those of the included categories.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class TransitionTreeFilterAttribute : Attribute
    {
        public ReviewBase.Categories[] IncludedCategories { get; set; }
    }
}
