using Singletons;

namespace App.Reporting
{
    /// <summary>The running communication services of this server (CommunicationServiceManager).</summary>
    internal static class ComponentHost
    {
        internal static class ComponentLocator
        {
            internal static System.Collections.Generic.IEnumerable<T> GetAll<T>() where T : ICommunicationService
            {
                return CommunicationServiceManager.Current.GetServicesOfType<T>();
            }
        }
    }
}
