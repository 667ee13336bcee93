/*
 * Base for door-panel config items that are always in use. The door number is parsed from the
 * label after skipping NumberOffset characters.
 */
namespace Emulator
{
    public class DoorPanelBase : ConfigElement
    {
        protected const string Door1Node = "Door1";
        protected const string Door2Node = "Door2";

        public DoorPanelBase(string reference, string alias, string label)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }

        public byte DoorNumber
        {
            get
            {
                // Example: "P7" gives 7, while overflow past 255 or non-digits give 0.
                if (byte.TryParse(Label.Substring(NumberOffset), out byte index))
                {
                    return index;
                }
                return 0;
            }
        }

        protected virtual byte NumberOffset => 1;
    }
}
