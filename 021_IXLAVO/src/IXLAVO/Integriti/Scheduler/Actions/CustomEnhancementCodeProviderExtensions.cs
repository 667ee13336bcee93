using System;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Reads a static field of the provider's compiled class (CodeNameSpace.className), found among the
    /// loaded assemblies once the code has been compiled; null when the class or field is not there.
    /// </summary>
    internal static class CustomEnhancementCodeProviderExtensions
    {
        public static object GetInstance(this ICustomEnhancementCodeProvider provider, string className, string fieldName)
        {
            var typeName = provider.CodeNameSpace + "." + className;
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).LastOrDefault(t => t != null);
            var field = type?.GetField(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return field?.GetValue(null);
        }
    }
}
