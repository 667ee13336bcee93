/*
 * Works out which controller module and reader number a virtual card read message should target,
 * and which door ID applies. LinkReaderToModule uses the explicit ParentModuleId and Reader query
 * values when both are present, deriving the door through GetReaderDoorId. Otherwise it resolves a
 * door ID and calls FindDoorAccessModule to find the controller holding that door. It then picks a
 * reader by location according to READERS_TO_USE. ReaderLocationFilter carries the door's 1-based
 * slot from FindDoorAccessModule into the reader matching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Logging;

namespace Singletons
{
    internal partial class RequestHandler2
    {
        private static void LinkReaderToModule(RequestHandler request, InvokeVirtualCardReadMessage message, ISession session, out long doorId)
        {
            var locationFilter = new ReaderLocationFilter();

            if (request.QueryString["ParentModuleId"] != null
                && request.QueryString[nameof(Reader)] != null)
            {
                message.ReaderNumber = Convert.ToInt32(request.QueryString[nameof(Reader)]);

                message.Entity =  session.GetObject<LANModuleBase>(Convert.ToInt32(request.QueryString["ParentModuleId"]));

                if (message.Entity == null)
                    throw new InvalidOperationException("controller was null");

                // In the explicit path doorId comes from the reader's location and is 0 when that
                // reader has no door.
                doorId = GetReaderDoorId(message.Entity as IDoorAccessModule, message.ReaderNumber);

                return;
            }

            var targetDoorId = ResolveControllerId(request, session);

            if (targetDoorId == 0)
                throw new InvalidOperationException("Unable to change database object at this time");

            doorId = targetDoorId;

            IDoorAccessModule objectFromDatabase = FindDoorAccessModule(session, targetDoorId, out locationFilter.LocationIndex);

            // FindIndex gives -1 when nothing matches, so adding 1 yields 0 for none and otherwise
            // a 1-based reader number.
            var REX = objectFromDatabase.Readers.FindIndex(locationFilter.MatchesLowerLocation) + 1;
            var readerFallback = objectFromDatabase.Readers.FindIndex(locationFilter.MatchesUpperLocation) + 1;

            message.Entity = objectFromDatabase as LANModuleBase;

            if (Equals(request.QueryString["READERS_TO_USE"] ?? "", "INTERNAL_REX"))
            {
                message.ReaderNumber = REX;
                return;
            }

            if (Equals(request.QueryString["READERS_TO_USE"] ?? "", "OPPOSITE_SIDE_READER"))
            {
                message.ReaderNumber = readerFallback;
                return;
            }

            if (request.QueryString["READERS_TO_USE"] == null)
            {
                // With no READERS_TO_USE value the upper-location reader is preferred, falling
                // back to the lower one, and the result stays 0 if neither exists.
                message.ReaderNumber = readerFallback > 0 ? readerFallback : REX;
                return;
            }

            // Any READERS_TO_USE value other than the two handled above ends here.
            throw new InvalidOperationException($"Not sure how to proceed this this code, please contact support");
        }


        private static long GetReaderDoorId(IDoorAccessModule module, int readerNumber)
        {
            // readerNumber is 1-based; the Location value plus one, integer-divided by two, maps
            // each pair of locations to one lock value, e.g. location 3 gives 4/2 = 2 and location
            // 4 gives 5/2 = 2.
            DoorReaderAssociation.ReaderLock doorLock = (DoorReaderAssociation.ReaderLock)(((int)module.Readers[readerNumber - 1].Location + 1) / 2);

            if (doorLock == DoorReaderAssociation.ReaderLock.NA)
                return 0;
            
            // Lock values are 1-based, so lock 2 reads Doors[1].
            var door = module.Doors[(int)doorLock - 1];

            if (door == null)
                return 0;

            return door.ID;
        }


        private static IDoorAccessModule FindDoorAccessModule(ISession session, long doorId, out int locationIndex)
        {
            try
            {
                var readerXrefs = session.CreateLinqQuery<XRef>();

                // Only reader cross-references whose property starts with READER and that point at
                // this door are considered.
                List<XRef> xList = readerXrefs.Where(x => x.TypeFrom == FieldTypes.Reader && x.Property.StartsWith("READER") && (long)x.IdTo == doorId).ToList();

                foreach (var xRef in xList.Where(x => Convert.ToInt64(x.IdFrom) >= 1))
                {
                    IDoorAccessModule controller = (IDoorAccessModule)session.GetObject<LANModuleBase>(xRef.IdFrom);

                    // This is the door's 1-based slot on this controller, or 0 when absent, in
                    // which case the next cross-reference is tried.
                    locationIndex = controller.Doors.FindIndex(d => d != null && d.ID == doorId) + 1;

                    if (locationIndex >= 1)
                        return controller;
                }       
            }
            catch (Exception e)
            {
                // Any failure in the lookup, including a failed cast, is logged and rethrown as
                // InvalidOperationException.
                var msg = $"Unable to find the reader that should use the on return location with reader id {doorId}";

                Log.WriteException(LogLevel.Error, e, "Unable to determine the controlling module " + msg);

                throw new InvalidOperationException(msg);
            }

            // Reached when no cross-referenced controller holds the door.
            throw new InvalidOperationException("Unable to find the reader that should use the on return location");
        }
    }
}
