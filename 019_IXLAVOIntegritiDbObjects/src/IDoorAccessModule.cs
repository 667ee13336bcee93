using IXLAVO.Integriti.DbObjects.Doors;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an access control object that provides access to a particular <see cref="IXLAVO.Integriti.DbObjects.Door"/> for a <see cref="IXLAVO.Integriti.DbObjects.Doors.DoorHolderConfiguration"/>.
    /// </summary>
    public interface IDoorAccessModule
    {
        /// <summary>
        /// Gets the number of readers attached on this door module
        /// </summary>
        int NumReaders { get; }

        /// <summary>
        /// Gets the number of doors attached on this door module
        /// </summary>
        int NumLocks { get; }

        /// <summary>
        /// Gets the number of locks physically on this module
        /// </summary>
        int NumLockOnModule { get; }

        #region convenience accessors for strongly typed items
        /// <summary>
        /// Gets or sets the door holes.
        /// </summary>
        List<DoorHardwareOptions> DoorHoles { get; }

        /// <summary>
        /// Sets the type of the door hole at the specified index.
        /// </summary>
        /// <param name="index">The index of the door hole to set.</param>
        /// <param name="reader">The type of the door hole.</param>
        void SetDoorHole(int index, DoorHardwareOptions reader);

        /// <summary>
        /// Gets or sets the readers.
        /// </summary>
        List<Reader> Readers { get; }

        /// <summary>
        /// Sets the reader at the specified index.
        /// </summary>
        /// <param name="index">The index of the reader to set.</param>
        /// <param name="reader">The reader.</param>
        void SetReader(int index, Reader reader);

        /// <summary>
        /// Gets or sets the doors.
        /// </summary>
        List<Door> Doors { get; }

        /// <summary>
        /// Sets the door at the specified index.
        /// </summary>
        /// <param name="index">The index of the door to set.</param>
        /// <param name="door">The door.</param>
        void SetDoor(int index, Door door);
        #endregion
    }
}
