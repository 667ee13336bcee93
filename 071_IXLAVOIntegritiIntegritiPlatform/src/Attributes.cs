using System;

namespace IXLAVO.Integriti.Attributes
{
    /// <summary>
    /// Marks a type whose layout mirrors a controller (hardware) structure.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class | AttributeTargets.Enum)]
    public sealed class HardwareClassAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a field that only pads a hardware structure.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpareBitAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a field the controller no longer uses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ObsoleteBitAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the constant that bounds an array field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MaxElementsAttribute : Attribute
    {
        public MaxElementsAttribute(string constantName)
        {
            ConstantName = constantName;
        }

        public string ConstantName { get; }
    }

    /// <summary>
    /// Names the spare field of a structure.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct)]
    public sealed class SpareStructAccessorAttribute : Attribute
    {
        public SpareStructAccessorAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; }
    }
}
