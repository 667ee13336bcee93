/*
 * Supplies the current local time and UTC time through an interface.
 */
using System;

namespace IXLAVO.Util
{
    public interface IDateTimeGetter
    {
        DateTime GetNow();
        DateTime GetUtcNow();
    }
}
