/*
 * Enumerates lift states, with Unknown as the zero default value.
 */
namespace Singletons;

public enum LiftState
{
    Unknown = 0,
    Idle = 1,
    Pending = 2,
    Active = 3,
    Locked = 4,
    Faulted = 5,
}
