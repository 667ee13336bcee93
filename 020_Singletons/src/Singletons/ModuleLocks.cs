/*
 * Finds the door-access modules linked to a site and removes the site's doors from them, along
 * with the readers on those doors. It then deletes every module except one chosen by the caller,
 * which is returned. LoadLanModules gathers five module types through GetModulesForLevel, which
 * matches the site ID against one numbered property per lock slot. GetLockLocation and
 * GetUnlockLocation turn a zero-based door index into reader location values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using static IXLAVO.Integriti.DbObjects.Reader;
using static IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation;

namespace Singletons
{
    public static class ModuleLocks
    {
        /// <summary>
        /// Returns the loaded module whose ID equals controlModule.ID. Returns null when
        /// controlModule is null or matches nothing. Every other loaded module is passed to
        /// session.Delete after its doors are processed.
        /// </summary>
        public static LANModuleBase ClearDoorReaderLocks(ISession session, object siteId, LANModuleBase controlModule)
        {
            LANModuleBase returnValue = null;

            List<LANModuleBase> allControlModules = LoadLanModules(session, siteId);
            foreach (LANModuleBase lanModuleBase in allControlModules)
            {
                IDoorAccessModule lanModuleBaseAssociated = lanModuleBase as IDoorAccessModule;
                List<Door> doors = lanModuleBaseAssociated.Doors;
                for (int i = 0; i < doors.Count; i++)
                {
                    var door = doors[i];
                    if (door != null)
                    {
                        long doorId = door.ID;
                        if (doorId.Equals(siteId))
                        {
                            // The door refers to this site, so detach it from the module.
                            lanModuleBaseAssociated.SetDoor(i, null);

                            // Take the readers off the detached door.
                            foreach (Reader reader in lanModuleBaseAssociated.Readers)
                            {
                                ReaderLock readerLock = GetLockFromReaderLocation(reader.Location);
                                // A reader's lock value is its door index plus one, so lock 1
                                // points at door 0. ReaderLock.None is ruled out before the
                                // comparison.
                                if (readerLock != ReaderLock.None && (int)readerLock - 1 == i)
                                {
                                    reader.Location = ReaderLocations.None;
                                }
                            }
                        }
                    }
                }

                if (controlModule != null)
                {
                    if (controlModule.ID == lanModuleBase.ID)
                    {
                        // This is our prime control module and must be returned OUT.
                        returnValue = lanModuleBase;
                        // Continuing here skips the delete below, so the returned module stays in
                        // the session.
                        continue;
                    }
                }
                // Whatever this is - we need to remove it.
                session.Delete(lanModuleBaseAssociated);
            }

            return returnValue;
        }

        public static List<LANModuleBase> LoadLanModules(ISession session, object siteId)
        {
            List<LANModuleBase> allModules = new List<LANModuleBase>();
            // Each query is materialized and appended in this fixed type order.
            allModules.AddRange(GetModulesForLevel<ReaderModule>(session, siteId).ToList());
            allModules.AddRange(GetModulesForLevel<IntelligentReaderModule>(session, siteId).ToList());
            allModules.AddRange(GetModulesForLevel<ControlModule>(session, siteId).ToList());
            allModules.AddRange(GetModulesForLevel<LCDTerminal>(session, siteId).ToList());
            allModules.AddRange(GetModulesForLevel<GraphicTerminal>(session, siteId).ToList());

            return allModules;
        }

        static IQuery<T> GetModulesForLevel<T>(ISession session, object siteId) where T : IDoorAccessModule, new()
        {
            // A new instance exists only to read the lock count, which is why T needs a
            // parameterless constructor.
            int numLocks = new T().NumLocks;
            List<PropertyExpression> criteria = new List<PropertyExpression>();
            for (int i = 1; i <= numLocks; i++)
            {
                // Property names are numbered from 1 to numLocks, one per lock slot, and each is
                // compared with the site ID.
                criteria.Add(Restrictions.Eq(ResourceStrings.FromMilliseconds(46820) + i, siteId));
            }

            // A module is selected if any one of its lock slots matches.
            return session.CreateQuery<T>().Where(Restrictions.Disjunction(criteria));
        }

        public static ReaderLocations GetLockLocation(int doorIndex)
        {
            // Each door owns two consecutive location values, with the lock value first. Door 0
            // gets 1 and door 2 gets 5.
            return (ReaderLocations)((doorIndex * 2) + 1);
        }

        public static ReaderLocations GetUnlockLocation(int doorIndex)
        {
            // The unlock value follows the door's lock value. Door 0 gets 2 and door 2 gets 6.
            return (ReaderLocations)(doorIndex * 2 + 2);
        }
    }
}
