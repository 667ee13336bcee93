using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// Treats two input-to-area links as the same when they name the same input with the same
    /// process group, whatever area each belongs to.
    /// </summary>
    public class RefInputAreaContentComparer : IEqualityComparer<RefInputArea>
    {
        public bool Equals(RefInputArea x, RefInputArea y)
        {
            if (x == null || y == null)
                return x == y;

            return Equals(x.Input?.ID, y.Input?.ID) && Equals(x.ProcessGroup?.ID, y.ProcessGroup?.ID);
        }

        public int GetHashCode(RefInputArea obj)
        {
            return (obj.Input?.ID.GetHashCode() ?? 0) ^ (obj.ProcessGroup?.ID.GetHashCode() ?? 0);
        }
    }
}
