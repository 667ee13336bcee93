using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace App.Schematics
{
    /// <summary>
    /// The names the format dialog uses for a type descriptor's component type and its properties.
    /// </summary>
    public static class TypeDescriptorBaseExtensions
    {
        extension(TypeDescriptorBase descriptor)
        {
            /// <summary>The type whose items are described.</summary>
            public Type CurrentItemType => descriptor.ComponentType;

            /// <summary>The properties an item of the given type offers to format strings.</summary>
            public IEnumerable<PropertyDescriptor> GetItem(Type type) => descriptor.GetProperties(type);
        }
    }
}
