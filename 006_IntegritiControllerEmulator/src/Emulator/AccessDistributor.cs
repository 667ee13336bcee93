/*
 * Builds a simulated layout of doors, areas and users, then links doors and inputs to areas for a
 * controller. The constructor fills the inherited Doors, Areas and Users lists. ProcessMessage
 * takes free doors in list order and uses them as entry, inner, link and exit doors, with the
 * first area on the outer side of entry, inner and exit doors. It then assigns the controller to
 * every area and calls CreateInputs. CreateInputs builds 32 expander inputs per module number and
 * gives each area a consecutive block of them while holding SyncRoot.
 */
using System;
using System.Linq;

namespace Emulator
{
    public sealed class AccessDistributor :
        EntityRegistry
    {
        public AccessDistributor(
            int doorCount,
            int areaCount,
            int userCount
                = 100)
        {
            // The door and area counts are capped at 250, so the byte loop counters below reach
            // their limit without wrapping.
            if (doorCount <= 1 ||
                doorCount > 250)
            {
                throw new ArgumentOutOfRangeException(
                    $"invalid door or area sizes. Valid Range 2 - 250");
            }

            if (areaCount <= 0 ||
                areaCount > 250)
            {
                throw new ArgumentOutOfRangeException(
                    $"invalid area sizes. Valid Range 1 - 250");
            }

            if (userCount <= 0)
            {
                throw new ArgumentOutOfRangeException(
                    $"invalid users size. Must be > 0");
            }

            for (byte i = 1; i <= doorCount; i++)
            {
                Doors.Add(
                    new DoorEntry(i));
            }

            for (byte i = 1; i <= areaCount; i++)
            {
                Areas.Add(
                    new AreaEntry(i));
            }

            // User numbers start just above PanelSyncJob.UserIdOffset. With the default of 100
            // users they run from offset+1 to offset+100.
            for (uint i = 1; i <= userCount; i++)
            {
                Users.Add(
                    new UserEntry(
                        i + PanelSyncJob.
                            UserIdOffset));
            }
        }

        public override void ProcessMessage(
            ControllerBase controller)
        {
            // With 10 doors this gives 2 entry doors, 1 exit door and (10-3)/2 = 3 link doors, and
            // the remaining 4 become inner doors.
            var entryDoorCount =
                GetEntryDoorCount();
            var exitDoorCount =
                GetExitDoorCount();
            var linkDoorCount =
                (Doors.Count -
                 (entryDoorCount + exitDoorCount)) /
                2;
            var innerDoorCount =
                Doors.Count -
                (entryDoorCount + exitDoorCount + linkDoorCount);

            var door =
                GetNextFreeDoor();
            int doorIndex;
            // Entry doors only get the first area as their inside area, and their outside area is
            // left unset.
            for (doorIndex = 0; doorIndex < entryDoorCount && door != null; door = GetNextFreeDoor(), doorIndex++)
            {
                door.InsideArea =
                    GetFirstArea();
            }

            var innerIndex = 0;
            var areaIndex = 1;
            // Inner doors lead from the first area into areas 1 onward, cycling back to area 1
            // when the list runs out. With a single area this stage is skipped.
            while (innerIndex < innerDoorCount
                   && door != null
                   && Areas.Count > 1)
            {
                door.OutsideArea =
                    GetFirstArea();
                if (areaIndex >=
                    Areas.Count)
                {
                    areaIndex = 1;
                }

                door.InsideArea =
                    Areas[areaIndex];
                door = GetNextFreeDoor();
                innerIndex++;
                areaIndex++;
            }

            // Link doors join two areas other than the first, one index apart. With 4 areas the
            // pairs run (1,2), (2,3), (3,1), then restart at (1,2).
            if (Areas.Count > 3)
            {
                var linkIndex = 0;
                var outsideIndex = 1;
                var insideIndex = 2;
                while (linkIndex < linkDoorCount
                       && door != null)
                {
                    if (outsideIndex >=
                        Areas.Count)
                    {
                        outsideIndex = 1;
                    }

                    if (insideIndex >=
                        Areas.Count)
                    {
                        insideIndex =
                            outsideIndex == 1 ? 0 : 1;
                    }

                    door.OutsideArea =
                        Areas[outsideIndex];
                    door.InsideArea =
                        Areas[insideIndex];
                    door = GetNextFreeDoor();
                    linkIndex++;
                    outsideIndex++;
                    insideIndex++;
                }
            }

            // Exit doors only get the first area as their outside area.
            for (int exitIndex = 0;
                exitIndex < exitDoorCount
                && door != null;
                door = GetNextFreeDoor(), exitIndex++)
            {
                door.OutsideArea =
                    GetFirstArea();
            }

            foreach (var area in Areas)
            {
                area.AreaController = controller;
            }

            CreateInputs(
                controller);
        }

        private void
            CreateInputs(
                ControllerBase
                    controller)
        {
            lock (SyncRoot)
            {
                // Module numbers run from 1 to ControllerCode, and each module adds inputs 1 to
                // 32.
                for (byte d = 1;
                    d <= controller.ControllerCode;
                    d++)
                {
                    for (byte i = 1; i <= 32; i++)
                    {
                        Inputs.Add(
                            new InputEntry(
                                IXLAVO.Integriti.IntegritiPlatformDefinitions.
                                    MOD_TYPES_T.
                                    EXPANDER, d, i));
                    }
                }

                // Each area takes the next NumberInputsInArea inputs. Areas.Count ×
                // NumberInputsInArea must not exceed Inputs.Count, or the indexer throws. With 2
                // modules (64 inputs) and 4 inputs per area, area 0 gets indexes 0–3 and area 1
                // gets 4–7.
                var ind = 0;
                foreach (var area in Areas)
                {
                    var inputNo = 0;
                    while (inputNo < controller.NumberInputsInArea)
                    {
                        InputEntry input =
                            Inputs[ind];

                        // The link is recorded on both sides.
                        area.AddInput(input);
                        input.AddArea(area);
                        inputNo++;
                        ind++;
                    }
                }
            }
        }

        private DoorEntry
            GetNextFreeDoor()
        {
            // Returns null once no door is free, which ends each assignment loop early.
            return Doors.FirstOrDefault(
                door =>
                    !door.IsAttached);
        }

        private AreaEntry
            GetFirstArea()
        {
            return Areas[0];
        }

        private int GetEntryDoorCount()
        {
            // Rounds one fifth of the door count to the nearest whole number, with a minimum of
            // one. For example, 12 doors give (int)(2.4+0.5) = 2, while 2 doors give 0, which is
            // raised to 1.
            int needed = (int)(Doors.Count / 5.0f + 0.5f);
            return needed == 0 ? 1 : needed;
        }

        private int GetExitDoorCount()
        {
            // Uses the same rounding for one tenth. For example, 15 doors give (int)(1.5+0.5) = 2.
            int needed = (int)(Doors.Count / 10.0f + 0.5f);
            return needed == 0 ? 1 : needed;
        }
    }
}
