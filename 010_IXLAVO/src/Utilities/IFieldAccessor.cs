/*
 * Contract for reading and writing one reflected field on a given target.
 */
using System.Reflection;

namespace Utilities {
    public interface IFieldAccessor
    {
        object GetValue(object target);
        void SetValue(object target, object value);
        FieldInfo FieldInfo { get; }
    }
}
