using System;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// This attribute can be used to decorate a type and apply a custom function to all CriteriaExpressions that are used to query for the given type
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class InterceptCriteriaAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="interceptorType"></param>
        public InterceptCriteriaAttribute(Type interceptorType)
        {
            // The instance is built when the attribute is read by reflection. The type needs a
            // public parameterless constructor and must implement ICriteriaInterceptor. An abstract
            // type names the family whose database-specific subclass the mapping picks.
            this.InterceptorType = interceptorType;
            if (!interceptorType.IsAbstract)
                this.Interceptor = (ICriteriaInterceptor)Activator.CreateInstance(interceptorType);
        }

        public Type InterceptorType { get; }

        /// <summary>
        /// Gets a value indicating the interceptor that should be invokved when a query is executed against a type
        /// </summary>
        public ICriteriaInterceptor Interceptor { get; internal set; }

        /// <summary>
        /// Gets and Sets the ApplyToSubclasses property (Default is false).  Setting this value to true will cause the intercept criteria attribute to be applied for both this type and all derived types while false will only cause the InterceptCriteria to be applied to this particular type.
        /// </summary>
        public bool ApplyToSubclasses { get; set; }
    }
    #region Property Level

    /// <summary>
    /// Should be used to decorate a class property that is only saved to the database
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SaveOnlyAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public SaveOnlyAttribute()
        {

        }
    }

    /// <summary>
    /// Should be used to decorate a class property that is loaded with a stub
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class LoadWithStubAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public LoadWithStubAttribute()
        {

        }
    }
    #endregion
}
