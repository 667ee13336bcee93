/*
 * Holds a read-only address, status kind and label, set only by the constructor and exposed
 * unchanged through the three properties.
 */
namespace Singletons
{
    public class AddressEntry
    {
        private ushort address;
        private StatusKind moduleType;
        private string label;

        public AddressEntry(ushort address, StatusKind moduleType, string label)
        {
            this.address = address;
            this.label = label;
            this.moduleType = moduleType;
        }

        public ushort Address => address;

        public StatusKind ModuleType => moduleType;

        public string Label => label;
    }
}
