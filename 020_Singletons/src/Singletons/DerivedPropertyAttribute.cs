using System;

namespace Singletons
{
    /// <summary>
    /// Marks a property of a request model whose value is worked out from others, so the
    /// documentation does not offer it as a query parameter (DocController.GenerateQueryParams).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DerivedPropertyAttribute : Attribute
    {
    }
}
