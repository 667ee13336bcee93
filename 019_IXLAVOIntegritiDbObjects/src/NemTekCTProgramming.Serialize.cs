/*
 * Exposes relay on/off state, relay pulse on and off times, and input counters as public list
 * properties with no checks. Each list can be null or of any length, and nothing here keeps their
 * lengths in step.
 */
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming
    {
        public List<bool> RelayState
        {
            get;
            set;
        }
        public List<int> RelayPulseOnTime
        {
            get;
            set;
        }
        public List<int> RelayPulseOffTime
        {
            get;
            set;
        }
        public List<int?> InputCounter
        {
            get;
            set;
        }
    }

}
