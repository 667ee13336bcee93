/*
 * Gives the two directions a qualification value can change in, with display texts.
 */
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Qualification
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum QualificationChangeDirection
    {
        [IRDescription("Decrement")]
        Decrement = 0x0,
        /// <summary>
        /// Decrement is 0, so default(QualificationChangeDirection) means Decrement.
        /// </summary>
        [IRDescription("Increment")]
        Increment = 0x1,
    }
}
