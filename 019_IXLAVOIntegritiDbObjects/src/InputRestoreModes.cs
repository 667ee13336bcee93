using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the unknown restore behaviour of a <see cref="Input"/>
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum InputRestoreModes
    {
        /// <summary>
        /// The input automatically restores itself.
        /// </summary>
        [IRDescription("Auto")]
        Auto = 0,

        /// <summary>
        /// Changes to the input must be manually restored.
        /// </summary>
        [IRDescription("Manual")]
        Manual = 1 ,

        /// <summary>
        /// Input changes to this input are not reported.
        /// </summary>
        [IRDescription("None")]
        None = 2 ,

        /// <summary>
        /// The input inherits restore behaviour from the parent AreaRelation.
        /// </summary>
        [IRDescription("Inherit From Parent")]
        InheritFromParent = 3
    }
}
