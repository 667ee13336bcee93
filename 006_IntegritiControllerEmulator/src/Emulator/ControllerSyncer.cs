/*
 * Fills the inherited Users, Inputs, Areas and Doors collections from a controller's configuration
 * registry. ProcessMessage walks the registry sections in a fixed order. Users come first, then
 * inputs, then areas, whose members are matched against the input entries already added. Doors
 * come last, from terminals and reader modules, and their inside and outside areas are looked up
 * through FindAreaByLabel among the area entries already added. Numbers come from element labels
 * by dropping the first character and parsing the rest. Nothing here clears or deduplicates the
 * collections, so each call appends to whatever they already hold.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.Client;
using IXLAVO.Skytunnel.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Emulator
{
    /// <summary>
    /// Holds no state of its own; everything it builds goes into collections declared by
    /// EntityRegistry.
    /// </summary>
    public sealed class ControllerSyncer : EntityRegistry
    {
        public ControllerSyncer()
        {
        }
        /// <summary>
        /// The argument must be a ControllerConfig, or the cast below throws InvalidCastException.
        /// The sections depend on each other's results. If the Area block ran before the Input
        /// block, no area would get any inputs. If the door blocks ran before the Area block, every
        /// door's areas would be null.
        /// </summary>
        public override void ProcessMessage(ControllerBase controller)
        {
            ControllerConfig c = (ControllerConfig)controller;
            if (c.Registry.HasKey("User"))
            {
                // Each item under "User" must be a UserElement, or the cast inside the loop
                // throws.
                using (List<ConfigElement>.Enumerator enumerator = c.Registry.GetItems("User").GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        UserElement userElement = (UserElement)enumerator.Current;
                        uint uid;
                        // The label's first character is dropped and the rest parsed as uint, so a
                        // tail of "12" gives user 12. A non-numeric tail, or one above 4294967295,
                        // skips the element silently. Labels must have at least one character,
                        // since Substring(1) throws on an empty string.
                        if (uint.TryParse(userElement.Label.Substring(1), out uid))
                        {
                            Users.Add(new UserEntry(uid));
                        }
                    }
                }
            }

            if (c.Registry.HasKey("Input"))
            {
                foreach (InputElement inputElement in c.Registry.GetItems("Input"))
                {
                    // Every input element is added, with no check for duplicates or in-use state;
                    // the area loop below needs this list to be complete first.
                    Inputs.Add(new InputEntry(inputElement.ModuleType, inputElement.ModuleNumber, inputElement.PointNumber));
                }
            }
            if (c.Registry.HasKey("Area"))
            {
                foreach (AreaElement areaConfig in c.Registry.GetItems("Area"))
                {
                    // Areas whose channel number is 0, or that are not in use, get no entry.
                    if (areaConfig.ChannelNumber != 0 && areaConfig.IsInUse)
                    {
                        AreaEntry areaEntry = new AreaEntry(areaConfig.ChannelNumber);
                        foreach (AreaElement.InputEntry member in areaConfig.Entries)
                        {
                            // Each member is first matched by name to an input element's label,
                            // then to the InputEntry with the same module type, module number and
                            // point number. The first match wins at each step, and a member with
                            // no match at either step is dropped silently.
                            InputElement moduleElement = c.Registry.GetItems("Input").FirstOrDefault((ConfigElement element) => element.Label.Equals(member.Name)) as InputElement;
                            if (moduleElement != null)
                            {
                                InputEntry inputEntry = Inputs.FirstOrDefault((InputEntry entry) => entry.Entity.m_input.m_mod_type == moduleElement.ModuleType && (byte)entry.Entity.m_input.m_mod_num == moduleElement.ModuleNumber && (byte)entry.Entity.m_input.m_input_num == moduleElement.PointNumber);
                                if (inputEntry != null)
                                {
                                    areaEntry.AddInput(inputEntry);
                                }
                            }
                        }
                        // The area stores the original controller argument rather than the cast
                        // ControllerConfig, though both refer to the same object.
                        areaEntry.AreaController = controller;
                        Areas.Add(areaEntry);
                    }
                }
            }
            if (c.Registry.HasKey("LCDTerminal"))
            {
                foreach (LCDTerminalElement terminalElement in c.Registry.GetItems("LCDTerminal"))
                {
                    LCDTerminalElement lcdTerminalConfig = (LCDTerminalElement)terminalElement;
                    byte uid;
                    // The emptiness check keeps Substring(1) from throwing. A one-character DoorId
                    // leaves an empty tail, TryParse fails and the terminal is skipped. Door
                    // numbers parse as byte, so a tail above 255 is skipped too.
                    if (!string.IsNullOrEmpty(lcdTerminalConfig.DoorId))  
                    {
                        if (byte.TryParse(lcdTerminalConfig.DoorId.Substring(1), out uid))
                        {
                            DoorEntry doorEntry = new DoorEntry(uid);

                            // The door entry is built before the lookup but is only added when a
                            // Door element with exactly the same label exists and is in use;
                            // otherwise it is discarded.
                            DoorElement door = c.Registry.GetItems("Door").FirstOrDefault((ConfigElement element) => element.Label.Equals(lcdTerminalConfig.DoorId)) as DoorElement;
                            if(door != null && door.IsInUse)
                            {
                                // Inside and outside areas are optional. When a label is set but
                                // FindAreaByLabel finds no matching area entry, the property is
                                // set to null.
                                if (!string.IsNullOrEmpty(door.InsideArea)) 
                                    doorEntry.InsideArea = FindAreaByLabel(door.InsideArea);


                                if (!string.IsNullOrEmpty(door.OutsideArea))
                                    doorEntry.OutsideArea = FindAreaByLabel(door.OutsideArea);
                                
                                // Nothing deduplicates doors: one referenced by two terminals, or
                                // by a terminal and a reader module, is added once per reference.
                                Doors.Add(doorEntry);
                            }
                        }
                    }
                }
            }

            // A reader module can name two doors, primary and secondary. Each is handled on its
            // own under the same rules as terminal doors, and uid is reused between the two
            // parses.
            if (c.Registry.HasKey("ReaderModule"))
            {
                foreach (ReaderModuleElement moduleElement in c.Registry.GetItems("ReaderModule"))
                {
                    ReaderModuleElement readerModuleConfig = (ReaderModuleElement)moduleElement;
                    byte uid;
                    if (!string.IsNullOrEmpty(readerModuleConfig.PrimaryId) && byte.TryParse(readerModuleConfig.PrimaryId.Substring(1), out uid))
                    {
                        DoorEntry doorEntry = new DoorEntry(uid);

                        DoorElement door = c.Registry.GetItems("Door").FirstOrDefault((ConfigElement element) => element.Label.Equals(readerModuleConfig.PrimaryId)) as DoorElement;
                        if (door != null && door.IsInUse)
                        {
                            if (!string.IsNullOrEmpty(door.InsideArea))
                                doorEntry.InsideArea = FindAreaByLabel(door.InsideArea);


                            if (!string.IsNullOrEmpty(door.OutsideArea))
                                doorEntry.OutsideArea = FindAreaByLabel(door.OutsideArea);

                            Doors.Add(doorEntry);
                        }
                    }

                    if (!string.IsNullOrEmpty(readerModuleConfig.SecondaryId) && byte.TryParse(readerModuleConfig.SecondaryId.Substring(1), out uid))
                    {
                        DoorEntry doorEntry = new DoorEntry(uid);

                        DoorElement door = c.Registry.GetItems("Door").FirstOrDefault((ConfigElement element) => element.Label.Equals(readerModuleConfig.SecondaryId)) as DoorElement;
                        if (door != null && door.IsInUse)
                        {
                            if (!string.IsNullOrEmpty(door.InsideArea))
                                doorEntry.InsideArea = FindAreaByLabel(door.InsideArea);


                            if (!string.IsNullOrEmpty(door.OutsideArea))
                                doorEntry.OutsideArea = FindAreaByLabel(door.OutsideArea);

                            Doors.Add(doorEntry);
                        }
                    }
                }
            }

            // An intelligent reader module names up to four doors. They are handled in the order
            // door 1 primary, door 2 primary, door 1 secondary, door 2 secondary, which is also
            // the order they are appended to Doors.
            if (c.Registry.HasKey("IntelligentReaderModule"))
            {
                foreach (IntelligentReaderModuleElement moduleElement in c.Registry.GetItems("IntelligentReaderModule"))
                {
                    IntelligentReaderModuleElement ireaderModuleConfig = (IntelligentReaderModuleElement)moduleElement;
                    byte uid;
                    if (!string.IsNullOrEmpty(ireaderModuleConfig.Door1Primary) && byte.TryParse(ireaderModuleConfig.Door1Primary.Substring(1), out uid))
                    {
                        DoorEntry doorEntry = new DoorEntry(uid);

                        DoorElement door = c.Registry.GetItems("Door").FirstOrDefault((ConfigElement element) => element.Label.Equals(ireaderModuleConfig.Door1Primary)) as DoorElement;
                        if (door != null && door.IsInUse)
                        {
                            if (!string.IsNullOrEmpty(door.InsideArea))
                                doorEntry.InsideArea = FindAreaByLabel(door.InsideArea);


                            if (!string.IsNullOrEmpty(door.OutsideArea))
                                doorEntry.OutsideArea = FindAreaByLabel(door.OutsideArea);

                            Doors.Add(doorEntry);
                        }
                    }

                    if (!string.IsNullOrEmpty(ireaderModuleConfig.Door2Primary) && byte.TryParse(ireaderModuleConfig.Door2Primary.Substring(1), out uid))
                    {
                        DoorEntry doorEntry = new DoorEntry(uid);

                        DoorElement door = c.Registry.GetItems("Door").FirstOrDefault((ConfigElement element) => element.Label.Equals(ireaderModuleConfig.Door2Primary)) as DoorElement;
                        if (door != null && door.IsInUse)
                        {
                            if (!string.IsNullOrEmpty(door.InsideArea))
                                doorEntry.InsideArea = FindAreaByLabel(door.InsideArea);


                            if (!string.IsNullOrEmpty(door.OutsideArea))
                                doorEntry.OutsideArea = FindAreaByLabel(door.OutsideArea);

                            Doors.Add(doorEntry);
                        }
                    }

                    if (!string.IsNullOrEmpty(ireaderModuleConfig.Door1Secondary) && byte.TryParse(ireaderModuleConfig.Door1Secondary.Substring(1), out uid))
                    {
                        DoorEntry doorEntry = new DoorEntry(uid);

                        DoorElement door = c.Registry.GetItems("Door").FirstOrDefault((ConfigElement element) => element.Label.Equals(ireaderModuleConfig.Door1Secondary)) as DoorElement;
                        if (door != null && door.IsInUse)
                        {
                            if (!string.IsNullOrEmpty(door.InsideArea))
                                doorEntry.InsideArea = FindAreaByLabel(door.InsideArea);


                            if (!string.IsNullOrEmpty(door.OutsideArea))
                                doorEntry.OutsideArea = FindAreaByLabel(door.OutsideArea);

                            Doors.Add(doorEntry);
                        }
                    }

                    if (!string.IsNullOrEmpty(ireaderModuleConfig.Door2Secondary) && byte.TryParse(ireaderModuleConfig.Door2Secondary.Substring(1), out uid))
                    {
                        DoorEntry doorEntry = new DoorEntry(uid);

                        DoorElement door = c.Registry.GetItems("Door").FirstOrDefault((ConfigElement element) => element.Label.Equals(ireaderModuleConfig.Door2Secondary)) as DoorElement;
                        if (door != null && door.IsInUse)
                        {
                            if (!string.IsNullOrEmpty(door.InsideArea))
                                doorEntry.InsideArea = FindAreaByLabel(door.InsideArea);


                            if (!string.IsNullOrEmpty(door.OutsideArea))
                                doorEntry.OutsideArea = FindAreaByLabel(door.OutsideArea);

                            Doors.Add(doorEntry);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up an already-built AreaEntry by dropping the label's first character and parsing
        /// the rest as a byte. A tail of "3" returns the first entry whose AreaNumber is 3. Returns
        /// null when the tail is not a number from 0 to 255 or when no entry has that number.
        /// Callers pass only non-empty labels, so Substring(1) does not throw here.
        /// </summary>
        private AreaEntry FindAreaByLabel(string areaLabel)
        {
            byte areaNumber;
            if (byte.TryParse(areaLabel.Substring(1), out areaNumber))
            {
                return Areas.FirstOrDefault((AreaEntry area) => area.AreaNumber == areaNumber);
            }
            return null;
        }
    }
}
