/*
 * Attribute data for a property selector editor, where the reference type is given either directly
 * as a Type or as the name of a property that holds it.
 */
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PropertySelectorEditorAttribute : Attribute
    {
        /// <summary>
        /// Defaults to True. 
        /// </summary>
        public bool ShowRootNode { get; set; } = true;
        public PropertySelectorEditorAttribute(Type referenceType)
        {
            ReferenceType = referenceType;
        }

        /// <summary>
        /// Leaves ReferenceType null unless it is also set as a named argument.
        /// </summary>
        public PropertySelectorEditorAttribute(string referenceTypePropertyName)
        {
            ReferenceTypePropertyName = referenceTypePropertyName;
        }

        public Type ReferenceType { get; set; }
        public string ReferenceTypePropertyName { get; set; }
    }
}
