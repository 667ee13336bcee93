/*
 * Eight rank bits filling one byte, 0x1 through 0x80, so ranks can be combined with OR.
 */
namespace InsightInterfaceW
{
    public enum UserTypeRankW
    {
        UserTypeRank1       = 0x1,
        UserTypeRank2       = 0x2,
        UserTypeRank3       = 0x4,
        UserTypeRank4       = 0x8,
        UserTypeRank5       = 0x10,
        UserTypeRank6       = 0x20,
        UserTypeRank7       = 0x40,
        UserTypeRank8       = 0x80
    };
}
