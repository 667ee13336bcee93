using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that may require specific controls to be disabled or hidden from UI when interacting with it.
    /// </summary>
    /// <seealso cref="IXLAVO.Integriti.DbObjects.EntityBase" />
    public interface IDynamicPropertyVisibility 
    {
        /// <summary>
        /// Determines whether [is property visible] [the specified property name].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        ///   <c>true</c> if [is property visible] [the specified property name]; otherwise, <c>false</c>.
        /// </returns>
        bool IsPropertyVisible(string propertyName);
    }
}
