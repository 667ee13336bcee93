/*
 * Abstraction over the current time, giving both local and UTC readings.
 */
using System;

namespace Utilities {
    public interface ITimeSource
    {
        DateTime Now();
        DateTime UtcNow();
    }
}
