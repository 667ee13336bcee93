/*
 * Reads and writes how a door is wired onto an access module: the module slot (lock number) that
 * holds it, the readers inside and outside it, their arming modes and the reed and tongue input
 * flags. GetDoorReaderAssociations builds a DoorReaderAssociation from the stored door and the
 * module it sits on, and marks programming invalid when the wiring is ambiguous.
 * SaveDoorReaderAssociations persists the door change, then copies the edited slot, readers and
 * options onto the stored module. It also renames that slot's inputs after the door, clears stale
 * reader locations and saves the module. Lock and reader numbers are 1-based, with 0 meaning none,
 * so list indexes are the number minus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.RPC;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

namespace App.Reporting
{
	/// <summary>
	/// Each public call opens its own database session and disposes it before returning.
	/// </summary>
	public sealed class DoorReaderAssociationService : ISpecializedEditorServices
    {
        /// <summary>
        /// Returns null when no door has the ID, and an association without a module when the door
        /// is on no module. Otherwise the association starts valid, and each ambiguity found later
        /// calls SetInValidProgrammingError while the method still fills in every field it can.
        /// </summary>
        public DoorReaderAssociation GetDoorReaderAssociations(object doorID)
        {
            using(ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Door door = session.GetObject<Door>(doorID);

                if(door == null)
                {
                    return null;
                }
                DoorReaderAssociation association = new DoorReaderAssociation(door);
                association.SetAllProgrammingValid();
                List<LANModuleBase> modules = DoorModuleHelper.GetModulesForDoor(session, door.ID);

                if(modules.Count == 0)
                {
                    return association;
                }
                if(modules.Count > 0)
                {
                    // With several modules the first is still used, but programming is marked
                    // invalid, so a later save persists only the door change.
                    if(modules.Count != 1)
                    {
                        association.SetInValidProgrammingError(TS.TranslateFS("Door is associated with more than one Controller/LAN"));
                    }
                    association.Module = modules[(0)];
                }
                // Assumes the module implements IDoorAccessModule; any other module type throws
                // InvalidCastException here.
                IDoorAccessModule module = (IDoorAccessModule)association.Module;
                DoorReaderAssociation.ReaderLock lockNumber = 0;
                List<Door> doors = module.Doors;

                // The lock number is the 1-based position of this door in module.Doors, for
                // example a door at index 2 gives lock 3. A repeat keeps the first slot and marks
                // programming invalid. If the door is not found, the lock stays 0.
                for(int i = 0; i < doors.Count; i ++)
                {
                    if(doors[i] != null)
                    {
                        long doorId = doors[i].ID;

                        if(doorId.Equals(door.ID))
                        {
                            if(lockNumber != 0)
                            {
                                association.SetInValidProgrammingError(TS.TranslateFS("Door has been added twice"));
                            }
                            else
                            {
                                lockNumber = (DoorReaderAssociation.ReaderLock)(i + 1);
                            }
                        }
                    }
                }
                association.LockNumber = lockNumber;
                List<Reader> readers = module.Readers;
                // Readers are matched by their Location, which encodes both a lock and a side,
                // rather than by any link to the door.
                List<DoorReaderAssociation.ReaderNumber> outsideReaders = FindReaderNumbers(readers, lockNumber, false);
                List<DoorReaderAssociation.ReaderNumber> insideReaders = FindReaderNumbers(readers, lockNumber, true);

                // More than one reader on a side is invalid, but the first one is still shown.
                if(insideReaders.Count > 1 || outsideReaders.Count > 1)
                {
                    association.SetInValidProgrammingError(TS.TranslateFS("This target cannot currently be linked with the selected source."));
                }
                if(outsideReaders.Count > 0)
                {
                    association.OutsideReader = outsideReaders[(0)];
                    DoorReaderAssociation.ArmingMode outsideArmingMode = 0;

                    // Reader numbers are 1-based, so reader 4 reads readers[3]; the true argument
                    // selects the outside conversion.
                    if(!DoorReaderAssociation.ConvertArmingMode(readers[(int)outsideReaders[(0)]-1].RdrArmingMode, true, out outsideArmingMode))
                    {
                        association.SetInValidProgrammingError(TS.TranslateFS("Reader arming mode not considered."));
                    }
                    association.OutsideArmingMode = outsideArmingMode;
                }
                if(insideReaders.Count > 0)
                {
                    association.InsideReader = insideReaders[(0)];
                    DoorReaderAssociation.ArmingMode insideArmingMode = 0;

                    if(!DoorReaderAssociation.ConvertArmingMode(readers[(int)insideReaders[(0)]-1].RdrArmingMode, false, out insideArmingMode))
                    {
                        association.SetInValidProgrammingError(TS.TranslateFS("Reader arming mode not considered."));
                    }
                    association.InsideArmingMode = insideArmingMode;
                }
                // The reed and tongue flags are read from the door hole at the slot, and only when
                // a slot was found.
                if(lockNumber > 0)
                {
                    association.EnableReedInput = module.DoorHoles[(int)lockNumber-1].EnableReed;
                    association.EnableTongueInput = module.DoorHoles[(int)lockNumber-1].EnableTongue;
                }
                return association;
            }
        }

        /// <summary>
        /// Permissions are handled for the change before anything is persisted. When the
        /// association is invalid, only the door change is stored and the module is left untouched.
        /// </summary>
        public void SaveDoorReaderAssociations(ChangeToken doorChange, DoorReaderAssociation value)
        {
            EntityChange entityChange = (EntityChange)doorChange;
            object identity = entityChange.Identity;

            using(ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                OperatorContext2.OperatorContext.Permissions.HandleEntityChange(session, entityChange);

                if(!value.AllProgrammingValid)
                {
                    session.PersistChangeToken(doorChange);
                    return;
                }
                IDoorAccessModule storedModule = null;

                // For an existing door, the previous module is looked up before the change token
                // is persisted, so the lookup runs against the data as it was before this change.
                if(!entityChange.Create)
                {
                    storedModule = DoorModuleHelper.GetPreviousModule(session, identity, value.Module) as IDoorAccessModule;
                }
                session.PersistChangeToken(doorChange);

                // Without a module the door stays unassigned, and only the door change is stored.
                if((object)value.Module == null)
                {
                    return;
                }
                IDoorAccessModule module = (IDoorAccessModule)value.Module;

                // All writes go to storedModule, the session's copy, while value.Module only
                // supplies the new settings.
                if(storedModule == null)
                {
                    storedModule = (IDoorAccessModule)session.GetObject(value.Module.GetType(), value.Module.ID);
                }

                if(value.LockNumber != 0)
                {
                    Door door = session.GetObject<Door>(identity);
                    int doorIndex = (int)value.LockNumber-1;

                    // For example, LockNumber 5 on a module with four door holes gives index 4 and
                    // throws. By then the door change has already been persisted in this session.
                    if(doorIndex < 0 || doorIndex >= module.DoorHoles.Count)
                    {
                        throw new Exception(TS.Translate("Door is not valid on this module. It is enabled on an invalid hardware location"));
                    }
                    storedModule.SetDoor(doorIndex, door);
                    DoorHardwareOptions sourceOptions = module.DoorHoles[doorIndex];
                    // Options are copied from the edited module first, and then the reed and
                    // tongue flags are overridden from the association.
                    storedModule.SetDoorHole(doorIndex, sourceOptions);
                    DoorHardwareOptions targetOptions = storedModule.DoorHoles[doorIndex];
                    targetOptions.EnableReed = value.EnableReedInput;
                    targetOptions.EnableTongue = value.EnableTongueInput;

                    // This runs after the flags are set because UpdateDoorInputNames reads
                    // EnableReed and EnableTongue from storedModule to decide which inputs to
                    // rename.
                    UpdateDoorInputNames(session, (int)value.LockNumber, door, storedModule);

                    // Reader entries that differ by reference are replaced from the edited module,
                    // which must have at least as many readers as the stored one.
                    for(int i = 0; i < storedModule.Readers.Count; i ++)
                    {
                        if(storedModule.Readers[i] != module.Readers[i])
                        {
                            storedModule.SetReader(i, module.Readers[i]);
                        }
                    }

                    if(value.OutsideReader != 0)
                    {
                        // A reader number beyond the stored module's reader count is skipped
                        // without error.
                        if((int)value.OutsideReader <= storedModule.Readers.Count)
                        {
                            Reader outsideReader = storedModule.Readers[(int)value.OutsideReader-1];
                            outsideReader.Location = DoorModuleHelper.GetOutsideReaderLocation(doorIndex);
                            outsideReader.RdrArmingMode = DoorReaderAssociation.ConvertArmingMode(value.OutsideArmingMode, true);
                        }
                    }

                    if(value.InsideReader != 0)
                    {
                        if((int)value.InsideReader <= storedModule.Readers.Count)
                        {
                            Reader insideReader = storedModule.Readers[(int)value.InsideReader-1];
                            insideReader.Location = DoorModuleHelper.GetInsideReaderLocation(doorIndex);
                            insideReader.RdrArmingMode = DoorReaderAssociation.ConvertArmingMode(value.InsideArmingMode, false);
                        }
                    }
                }
                // This also runs when LockNumber is 0, in which case the lock index passed to the
                // location helpers is -1.
                ClearOtherReaderLocations(storedModule, value);
                session.Save(storedModule);
            }
        }

        /// <summary>
        /// Resets Location to 0 on each reader, other than the chosen inside and outside readers,
        /// that still claims this lock's inside or outside location. For example, if inside reader
        /// 2 is chosen and reader 5 also holds the inside location, reader 5 is cleared, leaving
        /// one reader per location.
        /// </summary>
        private void ClearOtherReaderLocations(IDoorAccessModule module, DoorReaderAssociation association)
        {
            int insideIndex = (int)association.InsideReader - 1;
            int outsideIndex = (int)association.OutsideReader - 1;
            int lockIndex = (int)association.LockNumber - 1;
            Reader.ReaderLocations insideLocation = DoorModuleHelper.GetInsideReaderLocation(lockIndex);
            Reader.ReaderLocations outsideLocation = DoorModuleHelper.GetOutsideReaderLocation(lockIndex);

            for(int i = 0; i < module.NumReaders; i ++)
            {
                if(i != insideIndex)
                {
                    if(i != outsideIndex)
                    {
                        Reader reader = module.Readers[i];

                        if(reader.Location == insideLocation || reader.Location == outsideLocation)
                        {
                            reader.Location = 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The three system inputs are renamed for every slot. For lock 1 the fixed tables give
        /// reed input 1, tongue input 3, credential output 5 and LED output 7; for lock 3 they give
        /// 9, 11, 13 and 15.
        /// </summary>
        private void UpdateDoorInputNames(ISession session, int lockNumber, Door door, IDoorAccessModule module)
        {
            // If the module is not a LANModuleBase, lanModule is null.
            LANModuleBase lanModule = module as LANModuleBase;
            RenameSystemInput(session, lockNumber, lanModule, IXLAVO.Integriti.Reports.SystemInputMapping.SystemInputIdentifier.DSM, TS.TranslateFS("{0} - DOOR OPEN(Mag Contact)", door.Name));
            RenameSystemInput(session, lockNumber, lanModule, IXLAVO.Integriti.Reports.SystemInputMapping.SystemInputIdentifier.RTE, TS.TranslateFS("{0} - REQ TO EXIT", door.Name));
            RenameSystemInput(session, lockNumber, lanModule, IXLAVO.Integriti.Reports.SystemInputMapping.SystemInputIdentifier.OPT, TS.TranslateFS("{0} - OPTION BUTTON", door.Name));
            byte[] reedInputs = new byte[] {1,2,9,10,17,18,25,26};
            byte[] tongueInputs = new byte[] {3,4,11,12,19,20,27,28};
            byte[] credentialOutputs = new byte[] {5,6,13,14,21,22,29,30};
            byte[] ledOutputs = new byte[] {7,8,15,16,23,24,31,32};

            if(module.DoorHoles[lockNumber-1].EnableReed == true)
            {
                RenameInput(session, reedInputs[lockNumber-1], lanModule, TS.TranslateFS("{0} READER MAG INPUT", door.Name));
            }

            if(module.DoorHoles[lockNumber-1].EnableTongue == true)
            {
                RenameInput(session, tongueInputs[lockNumber-1], lanModule, TS.TranslateFS("{0} READER TONGUE INPUT", door.Name));
            }

            // Credential and LED outputs are not renamed on an IntelligentReaderModule.
            if(!(module is IntelligentReaderModule))
            {
                RenameInput(session, credentialOutputs[lockNumber-1], lanModule, TS.TranslateFS("{0} CREDENTIAL OUTPUT", door.Name));
                RenameInput(session, ledOutputs[lockNumber-1], lanModule, TS.TranslateFS("{0} LED OUTPUT", door.Name));
            }
        }

        private static void RenameInput(ISession session, byte inputNumber, LANModuleBase lanModule, string name)
        {
            Input input = new Input(lanModule, inputNumber);
            Input existing = session.CreateQuery<Input>().Where(Filter.And(Filter.Equal("Parent_Entity.ID", input.ID), Filter.DoesNotEqual("AutoGeneratedName", name))).FirstResult();

            if(existing == null)
            {
                return;
            }

            if(string.IsNullOrEmpty(existing.AutoGeneratedName) || existing.AutoGeneratedName.Equals(existing.Name))
            {
                existing.Name = name;
            }
            existing.AutoGeneratedName = name;
            session.Save(existing);
        }

        private static void RenameSystemInput(ISession session, int lockNumber, LANModuleBase lanModule, IXLAVO.Integriti.Reports.SystemInputMapping.SystemInputIdentifier identifier, string name)
        {
            // Adding the lock index to the identifier selects the per-lock identifier, so lock 2
            // uses identifier plus 1.
            int inputNumber = IXLAVO.Integriti.Reports.SystemInputMapping.GetInputNumber(lanModule.ModuleType, identifier+(lockNumber-1));

            // A result of 0 means this module type has no such input, so nothing is renamed.
            if(inputNumber == 0)
            {
                return;
            }
            // The mapped number is offset by the module type's zone count before being narrowed to
            // a byte input number.
            RenameInput(session, (byte)(inputNumber+Controller.NumZones(lanModule.ModuleType)), lanModule, name);
        }

        /// <summary>
        /// Returns the 1-based numbers of readers whose set location resolves to the given lock and
        /// side, in list order; a match at readers[0] yields number 1. An empty list means no
        /// reader matches.
        /// </summary>
        private List<DoorReaderAssociation.ReaderNumber> FindReaderNumbers(List<Reader> readers, DoorReaderAssociation.ReaderLock readerLock, bool inside)
        {
            List<DoorReaderAssociation.ReaderNumber> result = new List<DoorReaderAssociation.ReaderNumber>();

            for(int i = 0; i < readers.Count; i ++)
            {
                Reader reader = readers[i];

                if(reader.Location == Reader.ReaderLocations.Not_Selected)
                {
                    continue;
                }

                if(DoorReaderAssociation.GetLockFromReaderLocation(reader.Location) != readerLock)
                {
                    continue;
                }

                if(DoorReaderAssociation.IsLocationInside(reader.Location) != inside)
                {
                    continue;
                }
                result.Add((DoorReaderAssociation.ReaderNumber)(byte)(i+1));
            }
            return result;
        }
    }
}
