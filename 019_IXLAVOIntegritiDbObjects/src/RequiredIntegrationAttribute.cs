using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The integration (by its plugin ID) a type is only available with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class RequiredIntegrationAttribute : Attribute
    {
        public RequiredIntegrationAttribute(string requiredIntegrationId)
        {
            RequiredIntegrationId = new Guid(requiredIntegrationId);
        }

        public Guid RequiredIntegrationId { get; private set; }
        public IntegratedDeviceType RequiredIntegratedDeviceType { get; set; }
    }
}
