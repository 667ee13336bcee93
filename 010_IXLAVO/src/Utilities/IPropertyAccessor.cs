/*
 * Contract for getting and setting one reflected property on a target, exposing its PropertyInfo.
 */
using System.Reflection;

namespace Utilities {
    public interface IPropertyAccessor
    {
        object GetValue(object target);
        void SetValue(object target, object value);
        PropertyInfo PropertyInfo { get; }
    }
}
