using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace App.Reporting
{
    /// <summary>
    /// The modules a door is placed on (a door slot of the module holds it) and the reader locations of
    /// a zero-based door slot (Reader.ReaderLocations: inside and outside of door 1, then door 2, ...).
    /// </summary>
    internal static class DoorModuleHelper
    {
        internal static List<LANModuleBase> GetModulesForDoor(ISession session, long doorId)
        {
            return session.CreateQuery<LANModuleBase>().List()
                .Where(m => m is IDoorAccessModule access && access.Doors.Any(d => d != null && d.ID == doorId))
                .ToList();
        }

        /// <summary>The stored module the door is on now (the given module when it is one of them).</summary>
        internal static LANModuleBase GetPreviousModule(ISession session, object doorIdentity, LANModuleBase module)
        {
            var modules = GetModulesForDoor(session, Convert.ToInt64(doorIdentity));
            return modules.FirstOrDefault(m => module != null && m.GetType() == module.GetType() && Equals(m.ID, module.ID)) ?? modules.FirstOrDefault();
        }

        internal static Reader.ReaderLocations GetInsideReaderLocation(int doorIndex) => (Reader.ReaderLocations)(doorIndex * 2 + 1);

        internal static Reader.ReaderLocations GetOutsideReaderLocation(int doorIndex) => (Reader.ReaderLocations)(doorIndex * 2 + 2);
    }
}
