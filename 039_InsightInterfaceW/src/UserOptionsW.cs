/*
 * User options, each a distinct single bit, so several can be OR-combined.
 */
namespace InsightInterfaceW
{
    public enum UserOptionsW
    {
        UserNoMsgACK        = 0x01,
        UserDuressCode      = 0x02,
        UserDefaultList     = 0x04,
        UserDisarm          = 0x08,
        UserNoGreeting      = 0x10
    };
}
