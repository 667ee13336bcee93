// Stand-in for PostSharp (PostSharp.Aspects): the location-interception aspect and the arguments that its
// advices receive. The build step in Weaver/ routes the accessors of each selected property through
// OnGetValue/OnSetValue (see Internals.cs).
using System;
using PostSharp.Extensibility;
using PostSharp.Reflection;

namespace PostSharp.Aspects
{
    [Serializable]
    public abstract class Aspect : MulticastAttribute
    {
    }

    /// <summary>
    /// Intercepts reads and writes of a property. The build step asks <see cref="CompileTimeValidate"/>
    /// which properties it applies to; at run time each property gets its own aspect instance.
    /// </summary>
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Property)]
    public abstract class LocationInterceptionAspect : Aspect
    {
        public virtual bool CompileTimeValidate(LocationInfo locationInfo)
        {
            return true;
        }

        public virtual void RuntimeInitialize(LocationInfo locationInfo)
        {
        }

        /// <summary>Reads the property through its original getter.</summary>
        public virtual void OnGetValue(LocationInterceptionArgs args)
        {
            args.ProceedGetValue();
        }

        /// <summary>Writes <see cref="LocationInterceptionArgs.Value"/> through the original setter.</summary>
        public virtual void OnSetValue(LocationInterceptionArgs args)
        {
            args.ProceedSetValue();
        }
    }

    /// <summary>The index arguments of an intercepted location (none for a plain property).</summary>
    [Serializable]
    public class Arguments
    {
        public static readonly Arguments Empty = new Arguments();
    }

    public abstract class AdviceArgs
    {
        protected AdviceArgs(object instance)
        {
            Instance = instance;
        }

        /// <summary>The object whose property is accessed.</summary>
        public object Instance { get; set; }
    }

    public abstract class LocationLevelAdviceArgs : AdviceArgs
    {
        private string m_locationName;

        protected LocationLevelAdviceArgs(object instance, Arguments index)
            : base(instance)
        {
            Index = index;
        }

        public Arguments Index { get; }

        public LocationInfo Location { get; set; }

        public string LocationName
        {
            get { return m_locationName ?? Location?.Name; }
            set { m_locationName = value; }
        }
    }

    public abstract class LocationInterceptionArgs : LocationLevelAdviceArgs
    {
        protected LocationInterceptionArgs(object instance, Arguments index)
            : base(instance, index)
        {
        }

        /// <summary>The value read by the getter, or the value being assigned.</summary>
        public abstract object Value { get; set; }

        /// <summary>Runs the original getter and stores its result in <see cref="Value"/>.</summary>
        public abstract void ProceedGetValue();

        /// <summary>Runs the original setter with <see cref="Value"/>.</summary>
        public abstract void ProceedSetValue();

        /// <summary>Runs the original getter without changing <see cref="Value"/>.</summary>
        public abstract object GetCurrentValue();
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class LinesOfCodeAvoidedAttribute : Attribute
    {
        public LinesOfCodeAvoidedAttribute(int linesOfCodeAvoided)
        {
            LinesOfCodeAvoided = linesOfCodeAvoided;
        }

        public int LinesOfCodeAvoided { get; }
    }
}
