/*
 * Two hands, RightHand = 0 and LeftHand = 1, so an unset value means right hand.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum HandType
    {
        [IRDescription("Right Hand")] RightHand,
        [IRDescription("Left Hand")] LeftHand,
    }
}
