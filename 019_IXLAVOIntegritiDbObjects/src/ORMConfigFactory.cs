/*
 * Builds an ORM configuration from the given driver configuration and registers the mapped types
 * found in the assembly that contains DomainAssemblyIdentifier.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;

namespace IXLAVO.Integriti.DbObjects
{
    public static class ORMConfigFactory
    {
        public static ORMConfiguration Create(DriverConfiguration driverConfig)
        {
            var ormConfig = new ORMConfiguration(driverConfig); 
            ormConfig.AddAssemblyMapping(typeof(DomainAssemblyIdentifier).Assembly);
            return ormConfig;
        }
    }
}
