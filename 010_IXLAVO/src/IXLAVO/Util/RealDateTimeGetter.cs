/*
 * Supplies the system clock's current local and UTC time.
 */
using System;

namespace IXLAVO.Util;

public class RealDateTimeGetter : IDateTimeGetter
{
    public DateTime GetNow()
    {
        return DateTime.Now;
    }

    public DateTime GetUtcNow()
    {
        return DateTime.UtcNow;
    }
}
