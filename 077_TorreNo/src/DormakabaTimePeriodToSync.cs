/*
 * Wraps a list of DormakabaTimeProfile DTOs as one entity to sync.
 */
using System.Collections.Generic;

namespace TorreNo
{
    public class DormakabaTimePeriodToSync : DormakabaEntityToSync
    {
        public DormakabaTimePeriodToSync()
        {
        }
        public List<DormakabaTimeProfile> DTOs { get; set; }
    }
}
