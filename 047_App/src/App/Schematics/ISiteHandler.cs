/*
 * Internal contract for a handler that is initialized and then receives hardware information and a
 * navigation group.
 */
namespace App.Schematics
{
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.Integriti.DbObjects;

    internal interface ISiteHandler
    {
        void Initialize();

        void ApplyHardwareInfo(IXLAVO.Integriti.SharedTypes.HardwareInfo hardwareInfo);

        void ApplyNavigationGroup(NavigationGroup navigationGroup);
    }
}
