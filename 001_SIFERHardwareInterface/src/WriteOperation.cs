/*
 * Names the kinds of write operation; None is zero, so default(WriteOperation) means no write.
 */
namespace SIFERHardwareInterface
{
    public enum WriteOperation
    {
        None,
        Erase,
        ProgramSiteCode,
        ProgramSiferC,
        ProgramDirect,
        CustomAccess,
        CustomSiteKey,
        FeatureCard,
        OSDPAddressCard,
    }
}
