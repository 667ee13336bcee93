/*
 * Boxed get and set access to one property of a target, along with its PropertyInfo.
 */
using System.Reflection;

namespace IXLAVO.Util.FastAccessors
{
    public interface IPropertyAccessor
    {
        object GetValue(object target);
        void SetValue(object target, object value);

        PropertyInfo PropertyInfo { get; }
    }
}
