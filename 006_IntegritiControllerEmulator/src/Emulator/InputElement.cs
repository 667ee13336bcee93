/*
 * Reads an input's module type, module number and point number from optional children of its
 * export node, and always marks the item in use. A missing child leaves that value at its default.
 * The numbers are parsed straight into backing fields.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Input config item holding its module type, module number and point number from the export.
    /// </summary>
    public sealed class InputElement : ConfigElement
    {
        private byte modNum;
        private byte pointNum;

        public InputElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;

            XmlNode moduleType = ExportLoader.FindChild(node, "ModuleType");
            // A present ModuleType element must have a child node. If it is empty, FirstChild is
            // null and reading Value throws.
            if (moduleType != null)    
            {
                // Each listed export code maps to exactly one enum member. Codes such as 13–15,
                // 26–31 or any other text match no case, so ModuleType keeps its default value.
                switch (moduleType.FirstChild.Value)
                {
                    case "0": ModuleType = MOD_TYPES_T.MOD_TYPES_T_0_UNDEFINED; break;
                    case "1": ModuleType = MOD_TYPES_T.MOD_TYPES_T_1_IIC; break;
                    case "2": ModuleType = MOD_TYPES_T.MOD_TYPES_T_2_RS485; break;
                    case "3": ModuleType = MOD_TYPES_T.MOD_TYPES_T_3_MODBUS; break;
                    case "4": ModuleType = MOD_TYPES_T.MOD_TYPES_T_4_INT_OP; break;
                    case "5": ModuleType = MOD_TYPES_T.MOD_TYPES_T_5_INT_IP; break;
                    case "6": ModuleType = MOD_TYPES_T.MOD_TYPES_T_6_INT_BT; break;
                    case "7": ModuleType = MOD_TYPES_T.MOD_TYPES_T_7_ACR_IO; break;
                    case "8": ModuleType = MOD_TYPES_T.MOD_TYPES_T_8_ACR_OP; break;
                    case "9": ModuleType = MOD_TYPES_T.MOD_TYPES_T_9_ACR_IP; break;
                    case "10": ModuleType = MOD_TYPES_T.MOD_TYPES_T_10_GT_I; break;
                    case "11": ModuleType = MOD_TYPES_T.MOD_TYPES_T_11_ACR_RLY; break;
                    case "12": ModuleType = MOD_TYPES_T.MOD_TYPES_T_12_ACR_INP; break;
                    case "16": ModuleType = MOD_TYPES_T.MOD_TYPES_T_16_SMARTCARD; break;
                    case "17": ModuleType = MOD_TYPES_T.MOD_TYPES_T_17_LOGIC; break;
                    case "18": ModuleType = MOD_TYPES_T.MOD_TYPES_T_18_FOB; break;
                    case "19": ModuleType = MOD_TYPES_T.MOD_TYPES_T_19_DOOR; break;
                    case "20": ModuleType = MOD_TYPES_T.MOD_TYPES_T_20_ACR_SENS; break;
                    case "21": ModuleType = MOD_TYPES_T.MOD_TYPES_T_21_LCD; break;
                    case "22": ModuleType = MOD_TYPES_T.MOD_TYPES_T_22_USR_IN; break;
                    case "23": ModuleType = MOD_TYPES_T.MOD_TYPES_T_23_LIGHT; break;
                    case "24": ModuleType = MOD_TYPES_T.MOD_TYPES_T_24_PWR_SPLY; break;
                    case "25": ModuleType = MOD_TYPES_T.MOD_TYPES_T_25_CLOCK; break;
                    case "32": ModuleType = MOD_TYPES_T.MOD_TYPES_T_32_INT_R_REC; break;
                }
            }

            XmlNode moduleNumber = ExportLoader.FindChild(node, "ModuleNumber");
            if (moduleNumber != null)
            {
                // The TryParse result is not checked. On failure the out argument is set to 0, so
                // "300", "-1" or "abc" all give module number 0, the same as a real 0.
                byte.TryParse(moduleNumber.FirstChild.Value, out modNum);
            }

            XmlNode pointNumber = ExportLoader.FindChild(node, "PointNumber");
            if (pointNumber != null)
            {
                // Same rule as the module number: text that does not parse as a byte gives point
                // number 0.
                byte.TryParse(pointNumber.FirstChild.Value, out pointNum);
            }
        }

        public MOD_TYPES_T ModuleType { get; private set; }

        /// <summary>
        /// The field is passed by out above because C# cannot pass a property as an out argument,
        /// so the private setter is never needed during construction.
        /// </summary>
        public byte ModuleNumber
        {
            get
            {
                return modNum;
            }
            private set
            {
                modNum = value;
            }
        }

        public byte PointNumber
        {
            get
            {
                return pointNum;
            }
            private set
            {
                pointNum = value;
            }
        }
    }
}
