using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        virtual public VirtualModule Fault_Relay
        {
            get; set;
        }
        virtual public VirtualModule MCP_Override
        {
            get; set;
        }
        virtual public VirtualModule Omni_Stat
        {
            get; set;
        }
    }
}
