/*
 * Gives fixed lengths for procedure names, macro labels, comments and mapping names as uint
 * constants.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum macro_logic__LENGTHs : uint
    {
        PROCEDURE_NAME = 24,
        MACRO_LABEL = 16,
    }
    public enum macro_logic__SIZEs : uint
    {
        COMMENT = 44,
        MAPPING_NAME = 24,
    }
}
