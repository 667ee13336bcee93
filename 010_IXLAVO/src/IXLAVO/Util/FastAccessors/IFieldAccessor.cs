/*
 * Boxed get and set access to one field of a target, along with its FieldInfo.
 */
using System.Reflection;

namespace IXLAVO.Util.FastAccessors
{
    public interface IFieldAccessor
    {
        object GetValue(object target);
        void SetValue(object target, object value);

        FieldInfo FieldInfo { get; }
    }
}
