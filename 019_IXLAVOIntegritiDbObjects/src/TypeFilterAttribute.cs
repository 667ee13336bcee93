using System;

namespace IXLAVO.Integriti.DbObjects
{

    /// <summary>
    /// Declare that a property has a restricked set of allowed types.
    /// It is strongly suggested that there be a parameterless constructor on all allowed types.
    /// </summary>
    [global::System.AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class TypeFilterAttribute : System.Attribute
    {
        /// <summary>
        /// Calling with no arguments gives an empty array, not null; an explicit null argument
        /// leaves AllowedTypes null.
        /// </summary>
        public TypeFilterAttribute(params Type[] allowedTypes)
        {
            // Stores the caller's array itself, so later changes to it show through AllowedTypes.
            this.AllowedTypes = allowedTypes;
        }

        /// <summary>
        /// These are the types that are allowed in the property.
        /// </summary>
        public Type[] AllowedTypes { get; private set; }
    }
}
