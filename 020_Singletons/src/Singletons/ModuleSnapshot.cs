/*
 * Copies a LAN module's identity into a snapshot: its name, designator, type as text, id and a
 * value read through CodeReader. Unlike the area and door snapshots, ModuleSnapshot does not
 * implement ISnapshot. Only IMPACT1000 modules get one extra field. It comes from the module read
 * as a Controller when the type check passes, and from a resource string otherwise.
 */
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public class ModuleSnapshot : SnapshotBase
    {
        string _name;

        string _designator;

        string _type;

        long _number;

        int _pid;

        string _serialNo;

        public ModuleSnapshot()
        {
        }

        public ModuleSnapshot(LANModuleBase module)
        {
            SelfHolder129.Invoke(this, InstanceHolder097.Call(module));
            InstanceHolder0804.Invoke(this, InstanceHolder1342.Call(module));

            // Stores the module type as text. The same call is made again below to compare the
            // type against IMPACT1000.
            InstanceHolder0852.Invoke(this,
                                      Holder1313
                                      .Call(
                                          module)
                                          .ToString());
            SingletonHolder04710.Invoke(this, EntityIdProvider.Call(module));
            SingletonHolder10113.Invoke(this, 
                                        CodeReader.Call(
                                            TokenHolder116
                                                .Call(
                                                    module)));

            // For any other module type, SharedHolder009 is never called, so its field stays null.
            if (Holder1313.Call(module) ==
                ModuleType.IMPACT1000)
            {
                // The Controller cast below runs only after TundraMarker returns true for the
                // Controller type handle and this value. The return then skips the fallback
                // assignment.
                if (TundraMarker.Call(
                    InstanceHolder1017.Invoke(typeof(Controller).TypeHandle),
                    TokenHolder116.Call(
                    module)))
                {
                    SharedHolder009.Invoke

                        (this, 
                        SentinelHolder116
                        .Call(
                            (Controller)TokenHolder116.Call(
                            module)));
                    return;
                }

                // Reached when that check fails, in which case a fixed resource string fills the
                // field instead.
                SharedHolder009.Invoke
                    (this, ResourceStrings.FromMilliseconds(153702));
            }
        }

        public string name { get => _name; set => _name = value; }

        public string designator { get => _designator; set => _designator = value; }

        public string type { get => _type; set => _type = value; }

        public long number { get => _number; set => _number = value; }

        public int pid { get => _pid; set => _pid = value; }

        public string SerialNo { get => _serialNo; set => _serialNo = value; }
    }
}
