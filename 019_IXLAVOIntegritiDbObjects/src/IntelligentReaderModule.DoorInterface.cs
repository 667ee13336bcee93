/*
 * Exposes a module's fixed slots through the IDoorAccessModule interface (eight door hardware
 * options, sixteen readers and eight doors) and fills them with default hardware when the object
 * is built. Each list getter builds a new list in slot order, so position i in a returned list is
 * the slot that the matching Set method writes for index i. Preconstructor seeds every slot, so
 * all sixteen readers and eight hardware options start non-null. IsPropertyVisible hides two OSDP
 * property names from callers that query visibility.
 */
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The Column attribute binds this property to the Door4Tongue column, so the property name
        /// and the stored column name differ; the Door5 to Door8 properties below follow the same
        /// pattern.
        /// </summary>
        [Column(ColumnName = "Door4Tongue")]
        public bool depricated_Door4Tongue { get; set; }

        [Column(ColumnName = "Door5Tongue")]
        public bool depricated_Door5Tongue { get; set; }

        [Column(ColumnName = "Door6Tongue")]
        public bool depricated_Door6Tongue { get; set; }

        [Column(ColumnName = "Door7Tongue")]
        public bool depricated_Door7Tongue { get; set; }

        [Column(ColumnName = "Door8Tongue")]
        public bool depricated_Door8Tongue { get; set; }

        #region IDoorModule Interface

        /// <summary>
        /// A new list is built on every call, so adding, removing or replacing elements in it does
        /// not change the module's properties; writes must go through SetDoorHole.
        /// </summary>
        List<DoorHardwareOptions> IDoorAccessModule.DoorHoles
        {
            get
            {
                return new List<DoorHardwareOptions>
                    {
                        Door1HardwareOptions,
                        Door2HardwareOptions,
                        Door3HardwareOptions,
                        Door4HardwareOptions,
                        Door5HardwareOptions,
                        Door6HardwareOptions,
                        Door7HardwareOptions,
                        Door8HardwareOptions
                    };
            }
        }

        void IDoorAccessModule.SetDoorHole(int index, DoorHardwareOptions dho)
        {
            // The index is zero-based, so index 3 writes Door4HardwareOptions. An index outside 0
            // to 7 matches no case, and the call does nothing without throwing.
            switch (index)
            {
                case 0:
                    Door1HardwareOptions = dho;
                    break;
                case 1:
                    Door2HardwareOptions = dho;
                    break;
                case 2:
                    Door3HardwareOptions = dho;
                    break;
                case 3:
                    Door4HardwareOptions = dho;
                    break;
                case 4:
                    Door5HardwareOptions = dho;
                    break;
                case 5:
                    Door6HardwareOptions = dho;
                    break;
                case 6:
                    Door7HardwareOptions = dho;
                    break;
                case 7:
                    Door8HardwareOptions = dho;
                    break;
            }
        }

        /// <summary>
        /// This count equals the entries in Readers and the cases in SetReader, so changing one of
        /// them means changing all three.
        /// </summary>
        int IDoorAccessModule.NumReaders
        {
            get { return 16; }
        }

        /// <summary>
        /// Eight locks, matching the eight door hardware slots and the eight entries in Doors.
        /// </summary>
        int IDoorAccessModule.NumLocks
        {
            get { return 8; }
        }

        /// <summary>
        /// Consistent with Preconstructor, where only Door1 and Door2 use OnboardWiegand hardware,
        /// with lock numbers 1 and 2.
        /// </summary>
        int IDoorAccessModule.NumLockOnModule
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Readers[0] is Reader1 and Readers[15] is Reader16, matching the indexes SetReader
        /// accepts. The list is rebuilt on each call, so changes to the list itself are not kept.
        /// </summary>
        List<Reader> IDoorAccessModule.Readers
        {
            get
            {
                return new List<Reader>
                    {
                        Reader1,
                        Reader2,
                        Reader3,
                        Reader4,
                        Reader5,
                        Reader6,
                        Reader7,
                        Reader8,
                        Reader9,
                        Reader10,
                        Reader11,
                        Reader12,
                        Reader13,
                        Reader14,
                        Reader15,
                        Reader16
                    };
            }
        }

        void IDoorAccessModule.SetReader(int index, Reader dho)
        {
            // The parameter is named dho but holds a Reader. Index 15 writes Reader16, and an
            // index outside 0 to 15 is ignored silently.
            switch (index)
            {
                case 0:
                    Reader1 = dho;
                    break;
                case 1:
                    Reader2 = dho;
                    break;
                case 2:
                    Reader3 = dho;
                    break;
                case 3:
                    Reader4 = dho;
                    break;
                case 4:
                    Reader5 = dho;
                    break;
                case 5:
                    Reader6 = dho;
                    break;
                case 6:
                    Reader7 = dho;
                    break;
                case 7:
                    Reader8 = dho;
                    break;
                case 8:
                    Reader9 = dho;
                    break;
                case 9:
                    Reader10 = dho;
                    break;
                case 10:
                    Reader11 = dho;
                    break;
                case 11:
                    Reader12 = dho;
                    break;
                case 12:
                    Reader13 = dho;
                    break;
                case 13:
                    Reader14 = dho;
                    break;
                case 14:
                    Reader15 = dho;
                    break;
                case 15:
                    Reader16 = dho;
                    break;
            }
        }

        List<Door> IDoorAccessModule.Doors
        {
            // Built fresh on each call, in the same slot order that SetDoor uses: Doors[0] is
            // Door1.
            get { return new List<Door> { Door1, Door2, Door3, Door4, Door5, Door6, Door7, Door8 }; }
        }

        void IDoorAccessModule.SetDoor(int index, Door door)
        {
            // Zero-based, like SetDoorHole. Index 7 writes Door8, and an out-of-range index
            // changes nothing.
            switch (index)
            {
                case 0:
                    Door1 = door;
                    break;
                case 1:
                    Door2 = door;
                    break;
                case 2:
                    Door3 = door;
                    break;
                case 3:
                    Door4 = door;
                    break;
                case 4:
                    Door5 = door;
                    break;
                case 5:
                    Door6 = door;
                    break;
                case 6:
                    Door7 = door;
                    break;
                case 7:
                    Door8 = door;
                    break;
            }
        }
        #endregion

        public bool IsPropertyVisible(string propertyName)
        {
            // The comparison is exact and case-sensitive string equality, so only these two
            // spellings return false. Any other name, including null, returns true.
            if ("OSDP_LocalFeedback" == propertyName || "OSDP_ProximityFeedback" == propertyName)
                return false;
            return true;
        }
        protected override void Preconstructor()
        {
            // The base call runs first, so the values assigned below replace any defaults the base
            // sets for the same properties.
            base.Preconstructor();
            this.OverrideEOL = true;
            // Only readers 1 and 2 are real onboard Wiegand readers. The other fourteen get
            // EmptyReader objects, so every reader slot holds an object rather than null.
            this.Reader1 = new OnboardWiegandReader { ReaderNumber = 1 };
            this.Reader2 = new OnboardWiegandReader { ReaderNumber = 2 };
            this.Reader3 = new EmptyReader();
            this.Reader4 = new EmptyReader();
            this.Reader5 = new EmptyReader();
            this.Reader6 = new EmptyReader();
            this.Reader7 = new EmptyReader();
            this.Reader8 = new EmptyReader();
            this.Reader9 = new EmptyReader();
            this.Reader10 = new EmptyReader();
            this.Reader11 = new EmptyReader();
            this.Reader12 = new EmptyReader();
            this.Reader13 = new EmptyReader();
            this.Reader14 = new EmptyReader();
            this.Reader15 = new EmptyReader();
            this.Reader16 = new EmptyReader();

            // Doors 1 and 2 use the onboard hardware, with lock numbers 1 and 2.
            this.Door1HardwareOptions = new DoorHardwareOptions { DoorHardwareType = DoorHardwareType.OnboardWiegand, LockNumber = 1 };
            this.Door2HardwareOptions = new DoorHardwareOptions { DoorHardwareType = DoorHardwareType.OnboardWiegand, LockNumber = 2 };
            // Doors 3 to 8 are paired onto Unibus door modules with DIP numbers 2, 3 and 4, and
            // each DIP number carries lock 1 then lock 2. For example, Door5 is DIP 3 lock 1 and
            // Door6 is DIP 3 lock 2.
            this.Door3HardwareOptions = new DoorHardwareOptions { DoorHardwareType = DoorHardwareType.UnibusDoorModule, DipNumber = 2, LockNumber = 1 };
            this.Door4HardwareOptions = new DoorHardwareOptions { DoorHardwareType = DoorHardwareType.UnibusDoorModule, DipNumber = 2, LockNumber = 2 };
            this.Door5HardwareOptions = new DoorHardwareOptions { DoorHardwareType = DoorHardwareType.UnibusDoorModule, DipNumber = 3, LockNumber = 1 };
            this.Door6HardwareOptions = new DoorHardwareOptions { DoorHardwareType = DoorHardwareType.UnibusDoorModule, DipNumber = 3, LockNumber = 2 };
            this.Door7HardwareOptions = new DoorHardwareOptions { DoorHardwareType = DoorHardwareType.UnibusDoorModule, DipNumber = 4, LockNumber = 1 };
            this.Door8HardwareOptions = new DoorHardwareOptions { DoorHardwareType = DoorHardwareType.UnibusDoorModule, DipNumber = 4, LockNumber = 2 };
            // RfDevice and SerialReader each get their own Rs232 instance, so setting one does not
            // affect the other.
            this.RfDevice = new Rs232();
            this.SerialReader = new Rs232();
        }
    }
}
