/*
 * Holds the emulated controller's areas, doors, users and inputs and picks which of them to
 * exercise next, favouring entries whose LastUsed is 0 and otherwise the lowest LastUsed.
 * SelectDoor takes a user, so it follows SelectUser, and its choice depends on that user's
 * CurrentArea and LastDoor. SelectInput likewise takes an area, usually one from SelectArea, and
 * prefers inputs that contain it. None of these methods writes LastUsed, CurrentArea or LastDoor,
 * so unless those change between calls, repeated selections return the same entries. The remaining
 * members map door and area numbers, input addresses and ENTITY_T keys back to the stored entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiControllerEmulator;

namespace Emulator
{
    public abstract class EntityRegistry
    {
        public abstract void ProcessMessage(ControllerBase controller);
        /// <summary>
        /// Selection scans these lists in stored order, and only a strictly lower LastUsed replaces
        /// a pick, so ties go to the entry that comes first.
        /// </summary>
        protected List<AreaEntry> Areas = new List<AreaEntry>();
        protected List<DoorEntry> Doors = new List<DoorEntry>();
        protected List<UserEntry> Users = new List<UserEntry>();
        protected List<InputEntry> Inputs = new List<InputEntry>();
        /// <summary>
        /// Only SelectInput, GetAreas(ENTITY_T) and FindInput take this lock; the count properties
        /// and the other lookups read the lists without it.
        /// </summary>
        protected object SyncRoot = new object();

        public int DoorCount
        {
            get
            {
                return Doors.Count;
            }
        }
        public int AreaCount
        {
            get
            {
                return Areas.Count;
            }
        }
        public int UserCount
        {
            get
            {
                return Users.Count;
            }
        }
        public int InputCount
        {
            get
            {
                return Inputs.Count;
            }
        }

        /// <summary>
        /// LastUsed of 0 marks an entity never used; otherwise the lowest nonzero LastUsed is the
        /// least recently used. Returns null only when there are no users.
        /// </summary>
        public UserEntry SelectUser(bool preferUnused)
        {
            UserEntry user = null;
            if (preferUnused)
            {
                // With preferUnused, the first never-used user wins outright, ahead of any used
                // one.
                user = Users.FirstOrDefault(candidate => candidate.LastUsed == 0);
            }

            if (user == null)
            {
                // Never-used users are skipped here, and ties keep the earlier user. Example:
                // LastUsed values 0, 7, 3, 3 pick the first user with 3.
                Users.ForEach(candidate =>
                {
                    if (candidate.LastUsed != 0)
                    {
                        if (user == null ||
                            user.LastUsed > candidate.LastUsed)
                        {
                            user = candidate;
                        }
                    }
                });

                // Every user is still unused and preferUnused was false, so fall back to the
                // first in the list.
                if (user == null && Users.Count != 0)
                {
                    user = Users[0];
                }
            }
            return user;
        }

        /// <summary>
        /// Picks the least recently used door for a user and reports through entering whether the
        /// badge counts as going in. A user with no CurrentArea is sent to a door whose outside is
        /// unset and whose inside is set, always entering.
        /// </summary>
        public DoorEntry SelectDoor(UserEntry user, out bool entering)
        {
            DoorEntry door = null;
            if (user.CurrentArea == null)
            {
                entering = true;
                door = Doors.FirstOrDefault(candidate => candidate.OutsideArea == null && candidate.InsideArea != null && candidate.LastUsed == 0);
                if (door == null)
                {
                    // No such door is unused, so the lowest LastUsed among them is taken; if no
                    // door has only an inside area, door stays null and the all-doors fallback at
                    // the end runs with entering still true.
                    Doors.ForEach(candidate =>
                    {
                        if (candidate.OutsideArea == null && candidate.InsideArea != null)
                        {
                            if (door == null || door.LastUsed > candidate.LastUsed)
                            {
                                door = candidate;
                            }
                        }
                    });
                }
            }
            else
            {
                // First choice is a never-used door whose outside area equals the user's
                // CurrentArea.
                door = Doors.FirstOrDefault(candidate => candidate.OutsideArea != null && candidate.OutsideArea.Equals(user.CurrentArea) && candidate.LastUsed == 0);
                if (door == null)
                {
                    // If the user's LastDoor is the only door with this outside area, nothing is
                    // picked here and the search moves on to doors that have the area inside.
                    Doors.ForEach(candidate =>
                    {
                        if (candidate.OutsideArea != null && candidate.OutsideArea.Equals(user.CurrentArea))
                        {
                            if (door == null || door.LastUsed > candidate.LastUsed)
                            {
                                // When falling back to the least recently used outside door, the
                                // user's last door is passed over so the same user does not
                                // keep cycling through one door.
                                if (!candidate.Equals(user.LastDoor))
                                {
                                    door = candidate;
                                }
                            }
                        }
                    });
                }
                else
                {
                    entering = (door.InsideArea != null && door.OutsideArea.Equals(user.CurrentArea));
                }

                // No door has the CurrentArea outside, so look at doors that have it inside;
                // entering is false for these.
                if (door == null)
                {
                    entering = false;
                    door = Doors.FirstOrDefault(candidate => candidate.InsideArea != null && candidate.InsideArea.Equals(user.CurrentArea) && candidate.LastUsed == 0);
                }
                else
                {
                    // Entering is true only when the door also has an inside area, so a door with
                    // the CurrentArea outside but nothing inside is used with entering false.
                    entering = (door.InsideArea != null && door.OutsideArea.Equals(user.CurrentArea));
                }

                if (door == null)
                {
                    // Unlike the outside-door search, this one does not pass over the user's
                    // LastDoor.
                    Doors.ForEach(candidate =>
                    {
                        if (candidate.InsideArea != null && candidate.InsideArea.Equals(user.CurrentArea))
                        {
                            if (door == null || door.LastUsed > candidate.LastUsed)
                            {
                                door = candidate;
                            }
                        }
                    });
                }

                // Still nothing matched, so reuse the user's last door and derive entering from
                // whether its outside area is the CurrentArea.
                if (door == null)
                {
                    door = user.LastDoor;
                    entering = (door != null && door.OutsideArea != null && door.OutsideArea.Equals(user.CurrentArea));
                }
            }

            // Reached when a user without a CurrentArea finds no door with only an inside area
            // (entering stays true), or when nothing matched and LastDoor is null (entering is
            // false). The least recently used door of all is taken, and null comes back only when
            // Doors is empty.
            if (door == null)
            {
                Doors.ForEach(candidate =>
                {
                    if (door == null || door.LastUsed > candidate.LastUsed)
                    {
                        door = candidate;
                    }
                });
            }

            return door;
        }

        internal AreaEntry SelectArea()
        {
            AreaEntry area = null;
            Areas.ForEach(candidate =>
            {
                if (candidate.Inputs.Count != 0)
                {
                    // A LastUsed of 0 replaces any earlier pick, so the last never-used area with
                    // inputs wins. Example: A(0), B(5), C(0) picks C; B(5), D(2) picks D.
                    if (candidate.LastUsed == 0 || area == null || area.LastUsed > candidate.LastUsed)
                    {
                        area = candidate;
                    }
                }
            });

            // No area has inputs, so the first area is used; the result is null only when Areas is
            // empty.
            if (area == null && Areas.Count != 0)
            {
                area = Areas[0];
            }
            return area;
        }

        internal InputEntry SelectInput(AreaEntry area)
        {
            lock (SyncRoot)
            {
                InputEntry input = null;
                Inputs.ForEach(candidate =>
                {
                    // Never-used inputs have LastUsed 0 and so win naturally; ties keep the
                    // earlier input.
                    if (candidate.ContainsArea(area))
                    {
                        if (input == null || input.LastUsed > candidate.LastUsed)
                        {
                            input = candidate;
                        }
                    }
                });

                if (input == null)
                {
                    // No input belongs to the area, so the least recently used input of all is
                    // taken; null only when Inputs is empty.
                    Inputs.ForEach(candidate =>
                    {
                        if (input == null || input.LastUsed > candidate.LastUsed)
                        {
                            input = candidate;
                        }
                    });
                }
                return input;
            }
        }

        public AreaEntry GetAreaOfEntity(ENTITY_T entity, bool inside)
        {
            // Doors are matched by entity through EntityCompare; the result is null when no door
            // matches or the requested side has no area.
            DoorEntry door = Doors.FirstOrDefault(candidate => new EntityCompare(candidate.Entity).Equals(entity));
            AreaEntry area = null;
            if (door != null)
            {
                if (inside)
                {
                    area = door.InsideArea;
                }
                else
                {
                    area = door.OutsideArea;
                }
            }
            return area;
        }

        /// <summary>
        /// Both GetInputs and GetAreas(InputEntry) return the list held by the entry itself, so a
        /// caller that changes it changes the entry.
        /// </summary>
        internal List<InputEntry> GetInputs(AreaEntry area)
        {
            return area.Inputs;
        }
        internal List<AreaEntry> GetAreas(InputEntry input)
        {
            return input.Areas;
        }
        internal List<AreaEntry> GetAreas(ENTITY_T entity)
        {
            lock (SyncRoot)
            {
                InputEntry input = Inputs.Find(candidate => candidate.Equals(entity));
                if (input != null)
                {
                    return input.Areas;
                }
                // A new empty list each time means callers can iterate without a null check, and
                // adding to it leaves the registry untouched.
                return new List<AreaEntry>();
            }
        }

        public DoorEntry FindDoorByNumber(int number)
        {
            // The entity number is cast to byte before comparing, so a number below 0 or above 255
            // finds nothing, and among doors with the same number the first in list order wins.
            return Doors.FirstOrDefault(candidate => (byte)candidate.Entity.m_door.m_num == number);
        }

        public AreaEntry FindAreaByNumber(int number)
        {
            // Uses the same byte comparison as FindDoorByNumber, so it has the same 0 to 255 range
            // and first-match rule.
            return Areas.FirstOrDefault(candidate => (byte)candidate.Entity.m_area.m_num == number);
        }
        internal InputEntry FindInput(MOD_TYPES_T moduleType, byte moduleNumber, byte inputNumber)
        {
            // Builds an input key from module type, module number and input number and marks it as
            // an input entity so it compares like stored inputs; the search under the lock returns
            // the first match or null.
            INPUT_T input = new INPUT_T() { m_input_num = (INPUT_RECORD_T)inputNumber, m_mod_type = moduleType, m_mod_num = (MOD_RECORD_T)moduleNumber };
            input.m_etf.Type = ENTITY_ENUM_T.ENTITY_INPUT;
            ENTITY_T entity = default(ENTITY_T);
            entity.Set(input);

            lock (SyncRoot)
            {
                return Inputs.Find(candidate => candidate.Equals(entity));
            }
        }
    }
}
