/*
 * Access bits, each a distinct power of two, combinable with bitwise OR.
 */
namespace InsightInterfaceW
{
    public enum UserTypeAccessW
    {
        /// <summary>
        /// Value 0x01 has no member here.
        /// </summary>
        UserTypeAllowFob    = 0x02,
        UserTypeDisabled    = 0x04,
        UserTypeDualUser    = 0x08,
        UserTypeOverRideUser    = 0x10,
        UserTypeAntiPassback    = 0x20,
        UserTypeCancelOnPin     = 0x40,
        UserTypeCancelOnCard    = 0x80
    };
}
