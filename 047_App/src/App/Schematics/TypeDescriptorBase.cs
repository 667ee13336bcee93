/*
 * Names a component type and returns property descriptors for a given type.
 */
namespace App.Schematics
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public interface TypeDescriptorBase
    {
        Type ComponentType { get; }

        IEnumerable<PropertyDescriptor> GetProperties(Type type);
    }
}
