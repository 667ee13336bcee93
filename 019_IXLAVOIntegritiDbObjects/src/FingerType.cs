/*
 * Ten finger positions numbered by declaration order, which alternates right and left hands, while
 * CustomEnumSort lists all ten hand by hand, right thumb first.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [CustomEnumSort(FingerType.RightThumb,FingerType.RightIndex,FingerType.RightMiddle,FingerType.RightRing,FingerType.RightLittle,FingerType.LeftThumb,FingerType.LeftIndex,FingerType.LeftMiddle,FingerType.LeftRing,FingerType.LeftLittle)]
    public enum FingerType
    {
        /// <summary>
        /// RightIndex is 0, so an unset FingerType means right index; RightThumb is 2 even though
        /// it sorts first.
        /// </summary>
        [IRDescription("Right Index Finger")] RightIndex,
        [IRDescription("Left Index Finger")] LeftIndex,
        [IRDescription("Right Thumb")] RightThumb,
        [IRDescription("Left Thumb")] LeftThumb,
        [IRDescription("Right Middle Finger")] RightMiddle,
        [IRDescription("Left Middle Finger")] LeftMiddle,
        [IRDescription("Right Ring Finger")] RightRing,
        [IRDescription("Left Ring Finger")] LeftRing,
        [IRDescription("Right Little Finger")] RightLittle,
        [IRDescription("Left Little Finger")] LeftLittle
    }
}
