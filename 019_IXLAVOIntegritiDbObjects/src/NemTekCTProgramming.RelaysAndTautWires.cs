/*
 * Gives the NemTek comms task programming type its set of VirtualModule references: two I/O cards,
 * several single-purpose modules and fourteen numbered taut wire slots. Each is a virtual
 * auto-property with no logic, so it returns whatever was assigned, null included.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [TypeId(CommsTask.CommsTaskType.NemTek)]
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// IoCard8 and IoCard32 are separate properties, so each card keeps its own module and
        /// setting one leaves the other unchanged.
        /// </summary>
        virtual public VirtualModule IoCard8
        {
            get; set;
        }
        virtual public VirtualModule IoCard32
        {
            get; set;
        }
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
        /// <summary>
        /// Taut wire slots are fourteen distinct properties rather than a collection, so code
        /// reaching them by number must name each property.
        /// </summary>
        virtual public VirtualModule TautWire1
        {
            get; set;
        }
        virtual public VirtualModule TautWire2
        {
            get; set;
        }
        virtual public VirtualModule TautWire3
        {
            get; set;
        }
        virtual public VirtualModule TautWire4
        {
            get; set;
        }

        virtual public VirtualModule TautWire5
        {
            get; set;
        }
        virtual public VirtualModule TautWire6
        {
            get; set;
        }

        virtual public VirtualModule TautWire7
        {
            get; set;
        }
        virtual public VirtualModule TautWire8
        {
            get; set;
        }

        virtual public VirtualModule TautWire9
        {
            get; set;
        }
        virtual public VirtualModule TautWire10
        {
            get; set;
        }

        virtual public VirtualModule TautWire11
        {
            get; set;
        }
        virtual public VirtualModule TautWire12
        {
            get; set;
        }

        virtual public VirtualModule TautWire13
        {
            get; set;
        }
        virtual public VirtualModule TautWire14
        {
            get; set;
        }
    }
}
