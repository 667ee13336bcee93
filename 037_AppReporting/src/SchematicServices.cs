using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;

namespace App.Reporting
{
    /// <summary>
    /// The schematic map service the server hands to each client (ClientServicesProvider), written
    /// from ISchematicServices and the client's calls (047's map designer and "show on map").
    /// </summary>
    public sealed class SchematicServices : ISchematicServices
    {
        /// <summary>A live state query of one map (the client then calls InitializeMap).</summary>
        public ISchematicMapStateQuery CreateMapQuery()
        {
            return new SchematicMapStateMonitor();
        }

        /// <summary>Saves the designer's map changes, as the data service saves a change (the operator must be allowed to save it).</summary>
        public void UpdateSchematicFormat(ChangeToken mapChanges)
        {
            Save(mapChanges);
        }

        /// <summary>Saves an element presenter's changes, as UpdateSchematicFormat does.</summary>
        public void UpdatePresenterFormat(ChangeToken presenterChanges)
        {
            Save(presenterChanges);
        }

        /// <summary>The ID of the map that was stored under the old numeric ID (SchematicMap.OldID); Guid.Empty when none was.</summary>
        public Guid GetNewMapIDFromOldMapID(long id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                SchematicMap map = session.CreateLinqQuery<SchematicMap>().Where(m => m.OldID == id).ToList().FirstOrDefault();
                return map?.ID ?? Guid.Empty;
            }
        }

        /// <summary>
        /// The first map the operator may see whose elements show one of the items, with that
        /// item; null when none does. The elements are read as SchematicMapStateMonitor reads them.
        /// </summary>
        public FindContainingSchematicResult FindMapThatContainItems(List<TypedIdentifier> t_ids)
        {
            var wanted = new HashSet<TypedIdentifier>(t_ids, new TypedIdentifier.Comparer());
            using (ISession session = ServerApplication.Current.OpenOperatorSession())
            {
                foreach (SchematicMap map in session.CreateLinqQuery<SchematicMap>().ToList())
                {
                    if (string.IsNullOrEmpty(map.MapData?.ElementsXML))
                        continue;
                    foreach (XElement element in XDocument.Parse(map.MapData.ElementsXML).Descendants(StringPool.ReadString(23796)))
                    {
                        var item = new TypedIdentifier { TypeSerialized = element.Element(StringPool.ReadString(38222)).Value };
                        string idText = element.Element(StringPool.ReadString(1952)).Value;
                        if (long.TryParse(idText, out long longId))
                            item.ID = longId;
                        else if (Guid.TryParse(idText, out Guid guidId))
                            item.ID = guidId;
                        else
                            continue;
                        if (wanted.Contains(item))
                            return new FindContainingSchematicResult { FoundSchematic = new TypedIdentifier(map), ItemOnMap = item };
                    }
                }
            }
            return null;
        }

        private static void Save(ChangeToken changeToken)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                if (changeToken is EntityChange entityChange)
                    OperatorContext2.OperatorContext.Permissions.HandleEntityChange(session, entityChange);
                session.PersistChangeToken(changeToken);
            }
        }
    }
}
