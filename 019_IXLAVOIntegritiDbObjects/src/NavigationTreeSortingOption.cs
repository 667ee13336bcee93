using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the sorting options available to a tree navigation control
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum NavigationTreeSortingOption
    {
        /// <summary>
        /// Not sorted
        /// </summary>
        [IRDescription("Unsorted")]
        Unsorted = 0,

        /// <summary>
        /// Alphabetically
        /// </summary>
        [IRDescription("Sort Alphabetically")]
        Alphabetical = 1,

        /// <summary>
        /// By state
        /// </summary>
        [IRDescription("Sort by State")]
        State = 2,

        // The navigation tree's names: Default/None leave the tree unsorted, Health sorts by state.
        Default = Unsorted,
        None = Unsorted,
        Health = State
    }
}
