/*
 * Returns the assembly that contains this abstract class, using the class's own type as the
 * anchor; the lookup runs on every access.
 */
using System.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract class DomainAssemblyIdentifier
    {
        protected DomainAssemblyIdentifier()
        {
        }

        public static Assembly Assembly => Assembly.GetAssembly(typeof(DomainAssemblyIdentifier));
    }
}
