// Stand-in for PostSharp (PostSharp.Extensibility): the multicast attribute base and its usage attribute.
using System;

namespace PostSharp.Extensibility
{
    /// <summary>Kinds of code element that a multicast attribute can be applied to.</summary>
    [Flags]
    public enum MulticastTargets
    {
        Default = 0,
        Class = 1,
        Field = 32,
        Method = 64,
        Property = 512,
        Assembly = 8192,
    }

    /// <summary>An attribute that the build step spreads from a type or the assembly onto its members.</summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public abstract class MulticastAttribute : Attribute
    {
        /// <summary>Removes the attribute from the element it is applied to.</summary>
        public bool AttributeExclude { get; set; }
    }

    /// <summary>Says which elements an aspect class is spread onto.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class MulticastAttributeUsageAttribute : Attribute
    {
        public MulticastAttributeUsageAttribute(MulticastTargets validOn)
        {
            ValidOn = validOn;
        }

        public MulticastTargets ValidOn { get; }
    }
}
