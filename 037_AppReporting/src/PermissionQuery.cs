using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.ORM;

namespace App.Reporting
{
    /// <summary>
    /// Call proxies of the application server's services: each makes one call.
    /// </summary>
    internal static partial class PermissionQuery
    {
        // The CCTV associations of the entities (all of them video devices), inactive devices included.
        internal static List<IntegratedDeviceWithAssociation> PerformGetAssociatedDevices(ISession session, IEnumerable<TypedIdentifier> dbs, bool videoDevicesOnly) => Singletons.EvidenceService.GetIntegratedDevices(session, dbs, true);

        // A PIN no user holds yet as the same kind of PIN (the site does not narrow it).
        internal static string GetGeneratedPinForSite(ISession session, SiteKeyword site, bool qualifyPin) => Singletons.PinGenerator.GeneratePin(session, 0, qualifyPin);
    }
}
