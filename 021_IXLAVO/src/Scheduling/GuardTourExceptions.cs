using System;

namespace Scheduling
{
    /// <summary>
    /// Thrown by GuardTourStarter.StartTour when no tour definition has the given id.
    /// </summary>
    public sealed class GuardTourNotFoundException : Exception
    {
        public GuardTourNotFoundException(Guid tourId) : base("Guard tour " + tourId + " not found")
        {
        }
    }

    /// <summary>
    /// Thrown by GuardTourStarter.StartTour when a record it needs is not valid.
    /// </summary>
    public sealed class DbRecordMismatchException : Exception
    {
        public DbRecordMismatchException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown by GuardTourStarter.StartTour when the tour cannot be started.
    /// </summary>
    public sealed class InvalidGuardTourException : Exception
    {
        public InvalidGuardTourException(string message) : base(message)
        {
        }
    }
}
