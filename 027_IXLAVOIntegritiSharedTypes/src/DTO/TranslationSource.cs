/*
 * Names where a translation comes from: client app, site server or web, with fixed values 0 to 2.
 */
namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public enum TranslationSource
    {
        ClientApp = 0,
        SiteServer = 1,
        Web = 2
    }
}
