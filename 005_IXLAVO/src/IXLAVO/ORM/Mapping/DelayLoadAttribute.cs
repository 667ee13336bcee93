using System;

namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// This Attribute can be used to decorate properties and/or entire types that should be lazy loaded
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class DelayLoadAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="delayLoad"></param>
        public DelayLoadAttribute(bool delayLoad)
        {
            // Also settable after construction, so [DelayLoad(false)] can switch delay loading off
            // for a single property.
            this.DelayLoad = delayLoad;
        }

        /// <summary>
        /// Gets and sets a value indicating whether delayloading is enabled or disabled
        /// </summary>
        public bool DelayLoad { get; set; }
    }

    /// <summary>
    /// This Attribute can be used to decorate entire types on which all derived projected properties should be delay loaded by default (the projected properties can be overridden with the 'DelayLoad' attribute on a per-property basis)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DelayLoadDerivedPropertiesAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public DelayLoadDerivedPropertiesAttribute()
        {
            
        }
    }
}
