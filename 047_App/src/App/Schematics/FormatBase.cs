/*
 * Declares a format object that can return a copy of itself.
 */
namespace App.Schematics
{
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes;

    public interface FormatBase
    {
        FormatBase Clone();
    }
}
