/*
 * PostSharp location-interception aspect for mapped entity properties that sends every get and set
 * to the entity's EntityTracker, obtained through GetChanges2, before the underlying accessor
 * runs. On a set, when the entity has a ChangedHandler, it reads the old value first and raises
 * PropertyChanged after the assignment if the value differs. CompileTimeValidate applies the
 * aspect only to properties of DBObject subclasses that carry PropertyMappingAttribute and have
 * neither PrimaryKeyAttribute nor SaveOnlyAttribute.
 */
using System;
using System.ComponentModel;
using App.Persistence;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using PostSharp.Aspects;
using PostSharp.Aspects.Formatters;
using PostSharp.Extensibility;
using PostSharp.Reflection;

namespace IXLAVO.ORM.Entity
{
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Property)]
    [LinesOfCodeAvoided(1)]
    public class ORMInterceptPropertyAspect : LocationInterceptionAspect
    {
        /// <summary>
        /// Not serialized; EntityTracker.GetORMPropertyInfo fills it on the first tracked access.
        /// </summary>
        [NonSerialized]
        private ORMPropertyInfo m_ormPropertyInfo;

        public ORMPropertyInfo ORMPropertyInfo
        {
            get { return m_ormPropertyInfo; }
            set { m_ormPropertyInfo = value; }
        }
        

        public sealed override void OnGetValue(LocationInterceptionArgs args)
        {
            IEntity dbo = (IEntity)args.Instance;

            // Tracking runs first, so a lazily loaded value is already in place when the original
            // getter runs.
            dbo.GetChanges2().TrackPropertyRead(dbo, this, args);

            // original get method
            base.OnGetValue(args);

            return;
        }

        public sealed override void OnSetValue(LocationInterceptionArgs args)
        {
            IEntity dbo = (IEntity)args.Instance;
            
            // Tracking runs before the original setter, so the tracker can snapshot the value that
            // is about to be replaced.
            dbo.GetChanges2().TrackPropertySet(dbo, this, args);

            // get notifications before and after to determine if the set operation resulted in a change
            PropertyChangedEventHandler changed = dbo.ChangedHandler;
            // With no handler attached, the old value is not read and no notification is raised.
            if (changed == null)
            {
                base.OnSetValue(args);
                return;
            }

            object oldValue = args.GetCurrentValue();

            // original set method
            base.OnSetValue(args);

            // do not fire property change if setting the same value (e.g. framework does this when parent is set)
            if (oldValue != args.Value)
            {
                changed(dbo, new PropertyChangedEventArgs(args.LocationName));
            }
        }

        /// <summary>
        /// Returning false leaves the property without interception, so none of its reads or writes
        /// are tracked.
        /// </summary>
        public override bool CompileTimeValidate(LocationInfo locationInfo)
        {
            if (!typeof(DBObject).IsAssignableFrom(locationInfo.DeclaringType))
            {
                return false;
            }
            if (null == locationInfo || null == locationInfo.PropertyInfo)
            {
                return false;
            }

            return IXLAVO.Util.AttributeHelper.HasCustomAttribute<PropertyMappingAttribute>(locationInfo.PropertyInfo, true) &&
                !IXLAVO.Util.AttributeHelper.HasCustomAttribute<PrimaryKeyAttribute>(locationInfo.PropertyInfo, true) &&
                !IXLAVO.Util.AttributeHelper.HasCustomAttribute<SaveOnlyAttribute>(locationInfo.PropertyInfo, true);
        }

    }
}
