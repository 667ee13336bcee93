/*
 * Holds two default settings for the NOSIM options, both zero.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum sim_card__DEFAULTs : uint
    {
        NOSIM_FOREIGN_RDR = 0,
        NOSIM_PHANTOM_SLAM = 0,
    }
}
