// Stand-in for PostSharp (PostSharp.Aspects.Internals): the arguments and bindings that woven accessors use.
// WovenLocationBinding<T> is what the build step (Weaver/) calls from each rewritten getter and setter.
using System;
using System.Linq.Expressions;
using System.Reflection;
using PostSharp.Reflection;

namespace PostSharp.Aspects.Internals
{
    /// <summary>The path from interception arguments to the storage of one location.</summary>
    public abstract class LocationBinding<T>
    {
        public abstract LocationInfo LocationInfo { get; }

        public virtual DeclarationIdentifier DeclarationIdentifier => default(DeclarationIdentifier);

        public abstract T GetValue(ref object instance, Arguments index, object aspectArgs);

        public abstract void SetValue(ref object instance, Arguments index, T value, object aspectArgs);
    }

    public sealed class LocationInterceptionArgsImpl<T> : LocationInterceptionArgs
    {
        public LocationInterceptionArgsImpl(object instance, Arguments index)
            : base(instance, index)
        {
        }

        public LocationBinding<T> TypedBinding { get; set; }

        public T TypedValue { get; set; }

        public override object Value
        {
            get { return TypedValue; }
            set { TypedValue = (T)value; }
        }

        public override void ProceedGetValue()
        {
            TypedValue = GetTypedCurrentValue();
        }

        public override void ProceedSetValue()
        {
            object instance = Instance;
            TypedBinding.SetValue(ref instance, Index, TypedValue, this);
            Instance = instance;
        }

        public override object GetCurrentValue()
        {
            return GetTypedCurrentValue();
        }

        private T GetTypedCurrentValue()
        {
            object instance = Instance;
            return TypedBinding.GetValue(ref instance, Index, this);
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DebuggerAspectGeneratedCodeAttribute : Attribute
    {
    }

    /// <summary>
    /// Binding of one woven property. The build step moves the property's original accessor bodies into
    /// the private methods "&lt;get_Name&gt;o" and "&lt;set_Name&gt;o" and makes get_Name/set_Name call
    /// <see cref="OnGetValue"/>/<see cref="OnSetValue"/> on the binding held in a static field of the type.
    /// </summary>
    public sealed class WovenLocationBinding<T> : LocationBinding<T>
    {
        private readonly LocationInfo m_location;
        private readonly LocationInterceptionAspect m_aspect;
        private readonly Func<object, T> m_getter;
        private readonly Action<object, T> m_setter;

        private WovenLocationBinding(Type declaringType, string propertyName, Type aspectType)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo property = declaringType.GetProperty(propertyName, flags);
            m_location = new LocationInfo(property);

            ParameterExpression instance = Expression.Parameter(typeof(object), "instance");
            ParameterExpression value = Expression.Parameter(typeof(T), "value");
            MethodInfo getter = declaringType.GetMethod("<get_" + propertyName + ">o", flags);
            MethodInfo setter = declaringType.GetMethod("<set_" + propertyName + ">o", flags);
            if (getter != null)
            {
                m_getter = Expression.Lambda<Func<object, T>>(
                    Expression.Call(Expression.Convert(instance, declaringType), getter), instance).Compile();
            }
            if (setter != null)
            {
                m_setter = Expression.Lambda<Action<object, T>>(
                    Expression.Call(Expression.Convert(instance, declaringType), setter, value), instance, value).Compile();
            }

            // The aspect instance is the attribute as written on the property, its type or its assembly;
            // an aspect spread onto the assembly by the build (PostSharpMulticast) is created fresh.
            m_aspect = (LocationInterceptionAspect)(Attribute.GetCustomAttribute(property, aspectType, false)
                ?? Attribute.GetCustomAttribute(declaringType, aspectType, false)
                ?? Attribute.GetCustomAttribute(declaringType.Assembly, aspectType, false)
                ?? Activator.CreateInstance(aspectType));
            m_aspect.RuntimeInitialize(m_location);
        }

        public override LocationInfo LocationInfo => m_location;

        /// <summary>Returns the binding in <paramref name="field"/>, creating it on first use.</summary>
        public static WovenLocationBinding<T> Bind(ref WovenLocationBinding<T> field, RuntimeTypeHandle declaringType, string propertyName, RuntimeTypeHandle aspectType)
        {
            return field ?? (field = new WovenLocationBinding<T>(Type.GetTypeFromHandle(declaringType), propertyName, Type.GetTypeFromHandle(aspectType)));
        }

        public T OnGetValue(object instance)
        {
            LocationInterceptionArgsImpl<T> args = CreateArgs(instance);
            m_aspect.OnGetValue(args);
            return args.TypedValue;
        }

        public void OnSetValue(object instance, T value)
        {
            LocationInterceptionArgsImpl<T> args = CreateArgs(instance);
            args.TypedValue = value;
            m_aspect.OnSetValue(args);
        }

        public override T GetValue(ref object instance, Arguments index, object aspectArgs)
        {
            return m_getter(instance);
        }

        public override void SetValue(ref object instance, Arguments index, T value, object aspectArgs)
        {
            m_setter(instance, value);
        }

        private LocationInterceptionArgsImpl<T> CreateArgs(object instance)
        {
            return new LocationInterceptionArgsImpl<T>(instance, Arguments.Empty) { Location = m_location, TypedBinding = this };
        }
    }
}
