using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that performs control functions used to control elevators.
    /// </summary>
    public interface IElevatorControl
    {

        /// <summary>
        /// Gets a value indicating whether the <see cref="ElevatorControlEntity.LiftFloor"/> <see cref="Enumerations.Action"/>s require <see cref="ElevatorControlEntity.LiftCars"/> parameter arguments.
        /// </summary>
        /// <value>
        /// <c>true</c> if [lift floor command requires lift cars information]; otherwise, <c>false</c>.
        /// </value>
        bool LiftFloorCommandRequiresLiftCarsInfo { get; }


        /// <summary>
        /// Gets a value indicating whether the <see cref="ElevatorControlEntity.LiftCar"/> <see cref="Enumerations.Action"/>s require <see cref="ElevatorControlEntity.LiftFloors"/> parameter arguments.
        /// </summary>
        /// <value>
        /// <c>true</c> if [lift car command requires lift floors information]; otherwise, <c>false</c>.
        /// </value>
        bool LiftCarCommandRequiresLiftFloorsInfo { get; }
    }
}
