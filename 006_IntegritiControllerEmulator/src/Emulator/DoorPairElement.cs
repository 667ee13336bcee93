using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Door pair config item: Door1 and Door2 give the primary pair, Door3 and Door4 the secondary.
    /// </summary>
    public sealed class DoorPairElement : DoorPanelBase
    {
        private const string DOOR3 = "Door3";
        private const string DOOR4 = "Door4";

        /// <summary>
        /// Start as empty strings, so a missing door reads as "" and not as null.
        /// </summary>
        private string door1PrimaryStr = "";
        private string door2PrimaryStr = "";
        private string door1SecondaryStr = "";
        private string door2SecondaryStr = "";

        public DoorPairElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            // Door1 fills Door1Primary from the Id of its Ref child. A missing node or Ref keeps
            // "".
            XmlNode power = ExportLoader.FindChild(node, Door1Node);
            if (power != null)
            {
                XmlNode penalty = ExportLoader.FindChild(power, RefTag);
                if (penalty != null)
                {
                    Door1Primary = ExportLoader.GetAttributeValue(penalty, IdTag);
                }
            }

            XmlNode aux = ExportLoader.FindChild(node, Door2Node);
            if (aux != null)
            {
                XmlNode output = ExportLoader.FindChild(aux, RefTag);
                if (output != null)
                {
                    Door2Primary = ExportLoader.GetAttributeValue(output, IdTag);
                }
            }

            // Door3 holds the secondary door for the first slot.
            XmlNode power2 = ExportLoader.FindChild(node, DOOR3);
            if (power2 != null)
            {
                XmlNode penalty = ExportLoader.FindChild(power2, RefTag);
                if (penalty != null)
                {
                    Door1Secondary = ExportLoader.GetAttributeValue(penalty, IdTag);
                }
            }

            // Door4 holds the secondary door for the second slot.
            XmlNode aux2 = ExportLoader.FindChild(node, DOOR4);
            if (aux2 != null)
            {
                XmlNode output = ExportLoader.FindChild(aux2, RefTag);
                if (output != null)
                {
                    Door2Secondary = ExportLoader.GetAttributeValue(output, IdTag);
                }
            }
        }

        public string Door1Primary
        {
            get
            {
                return door1PrimaryStr;
            }
            set
            {
                door1PrimaryStr = value;
            }
        }

        public string Door2Primary
        {
            get
            {
                return door2PrimaryStr;
            } set 
            {
                door2PrimaryStr = value;
            }
        }

        public string Door1Secondary
        {
            get
            {
                return door1SecondaryStr;
            }
            set
            {
                door1SecondaryStr = value;
            }
        }

        public string Door2Secondary
        {
            get
            {
                return door2SecondaryStr;
            }
            set
            {
                door2SecondaryStr = value;
            }
        }
    }
}
