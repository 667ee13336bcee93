using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>The evidence vault and device associations as the service context hands them to scheduled tasks.</summary>
    internal static class EvidenceService
    {
        internal static EvidenceItem GetEvidenceItem(ISession session, Guid evidenceItemID)
        {
            return session.GetObject<EvidenceItem>(evidenceItemID);
        }

        /// <summary>Writes the data as the item's stored file in the system's evidence vault path, then saves the item.</summary>
        internal static Guid SaveEvidenceItem(ISession session, EvidenceItem item, byte[] data)
        {
            string vault = DatabaseManager.GetSystemSettings(session)?.EvidenceVaultPath;
            if (data != null && !string.IsNullOrEmpty(vault))
            {
                Directory.CreateDirectory(vault);
                File.WriteAllBytes(Path.Combine(vault, item.StoredName), data);
                item.UNCPath = vault;
                item.FileSizeBytes = data.Length;
            }
            session.Save(item);
            return item.ID;
        }

        /// <summary>The devices associated with the given entities (their CCTV associations), with each association's PTZ preset.</summary>
        internal static List<IntegratedDeviceWithAssociation> GetIntegratedDevices(ISession session, IEnumerable<TypedIdentifier> typedIdentifiers, bool includeInactiveDevices)
        {
            var result = new List<IntegratedDeviceWithAssociation>();
            foreach (var identifier in typedIdentifiers)
            {
                long id = Convert.ToInt64(identifier.ID);
                var associations = session.CreateLinqQuery<RefCCTVCameraEntity>().Where(a => a.Entity != null && a.Entity.ID == id).ToList();
                foreach (var association in associations.Where(a => a.Entity.GetType() == identifier.Type || identifier.Type == null))
                {
                    if (association.IntegratedDevice == null)
                        continue;
                    if (!includeInactiveDevices && association.IntegratedDevice.PersistedConnectionRunMode == PersistedConnectionRunMode.Disabled)
                        continue;
                    result.Add(new IntegratedDeviceWithAssociation(association.IntegratedDevice, association.PtzId, id));
                }
            }
            return result;
        }
    }
}
