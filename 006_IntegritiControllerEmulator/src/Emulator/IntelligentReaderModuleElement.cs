/*
 * Reads up to four door references from the module's export node. Each reference is the attribute
 * named by IdTag on the RefTag child of the door element. Because the backing strings start empty,
 * a missing door element or ref child leaves "" rather than null. The door number and in-use flag
 * come from DoorPanelBase.
 */
using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Intelligent reader module config item: Door1 and Door2 give the primary pair, Door3 and Door4
    /// the secondary.
    /// </summary>
    public sealed class IntelligentReaderModuleElement : DoorPanelBase
    {
        private const string DOOR3 = "Door3";
        private const string DOOR4 = "Door4";

        /// <summary>
        /// The empty-string defaults mean callers can test for no door without a null check, as
        /// long as nothing assigns null through the public setters.
        /// </summary>
        private string door1PrimaryStr = "";
        private string door2PrimaryStr = "";
        private string door1SecondaryStr = "";
        private string door2SecondaryStr = "";

        public IntelligentReaderModuleElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            XmlNode door1 = ExportLoader.FindChild(node, Door1Node);
            if (door1 != null)
            {
                XmlNode ref1 = ExportLoader.FindChild(door1, RefTag);
                if (ref1 != null)
                {
                    Door1Primary = ExportLoader.GetAttributeValue(ref1, IdTag);
                }
            }

            XmlNode door2 = ExportLoader.FindChild(node, Door2Node);
            if (door2 != null)
            {
                XmlNode ref2 = ExportLoader.FindChild(door2, RefTag);
                if (ref2 != null)
                {
                    Door2Primary = ExportLoader.GetAttributeValue(ref2, IdTag);
                }
            }

            XmlNode door3 = ExportLoader.FindChild(node, DOOR3);
            if (door3 != null)
            {
                XmlNode ref3 = ExportLoader.FindChild(door3, RefTag);
                if (ref3 != null)
                {
                    // Door3 fills the first secondary slot and Door4 the second, so numbering
                    // restarts for the secondary pair.
                    Door1Secondary = ExportLoader.GetAttributeValue(ref3, IdTag);
                }
            }

            XmlNode door4 = ExportLoader.FindChild(node, DOOR4);
            if (door4 != null)
            {
                XmlNode ref4 = ExportLoader.FindChild(door4, RefTag);
                if (ref4 != null)
                {
                    Door2Secondary = ExportLoader.GetAttributeValue(ref4, IdTag);
                }
            }
        }

        /// <summary>
        /// Unlike the other elements, these setters are public, so the references can be replaced
        /// after construction.
        /// </summary>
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
