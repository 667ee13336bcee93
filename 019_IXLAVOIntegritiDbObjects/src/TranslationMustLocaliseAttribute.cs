using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a property whose shown texts must be localised.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class TranslationMustLocaliseAttribute : Attribute
    {
    }
}
