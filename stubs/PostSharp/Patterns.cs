// Stand-in for PostSharp (PostSharp.Patterns): attributes that the code places on its classes. They stay
// plain markers here; the build step weaves only LocationInterceptionAspect.
using System;
using PostSharp.Extensibility;

namespace PostSharp.Patterns.Diagnostics
{
    /// <summary>Asks for the tracing of the methods of the element it is applied to.</summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class LogAttribute : MulticastAttribute
    {
    }
}

namespace PostSharp.Patterns.Model
{
    /// <summary>Asks for PropertyChanged notification of the class or property it is applied to.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class NotifyPropertyChangedAttribute : Attribute
    {
        public bool OverrideTypePropertyHandling { get; set; }
        public bool NotifyDescendants { get; set; }
    }

    /// <summary>Marks a property as a reference back to an owner, not a child of the object's aggregate.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class BackReferenceAttribute : Attribute
    {
    }
}

namespace PostSharp.Patterns.Recording
{
    /// <summary>Asks for undo/redo recording of the changes of the class it is applied to.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RecordableAttribute : Attribute
    {
    }
}

namespace PostSharp.Patterns.Threading
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class DeclarativeSynchronizationAttribute : Attribute
    {
    }
}
