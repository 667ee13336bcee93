using System.Reflection;

namespace Common
{
    public static class BaseHelper
    {
        /// <summary>
        /// The name of the assembly stored in the given file.
        /// </summary>
        public static string GetAssemblyName(string location)
        {
            return AssemblyName.GetAssemblyName(location).Name;
        }
    }
}
