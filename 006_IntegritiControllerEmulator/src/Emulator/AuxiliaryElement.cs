/*
 * Builds an auxiliary configuration item from its exported XML by reading three optional child
 * nodes: ModuleType, ModuleNumber and PointNumber. The numeric ModuleType text is mapped onto a
 * MOD_TYPES_T value through a fixed table. The two numbers are parsed as bytes. The three reads
 * are independent, so a missing node leaves only that value at its default. Every value is set in
 * the constructor, and its private setter allows no later change.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Emulator
{
    /// <summary>
    /// Auxiliary config item: the type, module number and point number of its module.
    /// </summary>
    public sealed class AuxiliaryElement : ConfigElement
    {
        #region Private fields

        /// <summary>
        /// Module type
        /// </summary>
        private MOD_TYPES_T module_type;

        /// <summary>
        /// Module number
        /// </summary>
        private byte module_number;

        /// <summary>
        /// Point number
        /// </summary>
        private byte point_number;

        #endregion Private fields

        #region Constructors
        /// <summary>
        /// Reads the module type, module number and point number from the data.
        /// </summary>
        /// <param name="obRef">Objects reference</param>
        /// <param name="iName">Integer name</param>
        /// <param name="sName">Short name</param>
        public AuxiliaryElement(String obRef, String iName, String sName, XmlNode dataXml) : base(obRef, iName, sName)
        {
            // Marks the item as in use so that ConfigRegistry.CountOf includes it when counting
            // items of its reference type.
            IsInUse = true;

            XmlNode moduleNode = ExportLoader.FindChild(dataXml, "ModuleType");
            if (moduleNode != null)
            {
                // The ModuleType node must have a child node, or FirstChild.Value throws. The
                // match is exact string comparison, so text such as "01" or " 1" matches no case.
                switch (moduleNode.FirstChild.Value)
                {
                    // Codes 0 to 12 map in order onto the connection, auxiliary and raw module
                    // types.
                    case "0":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_CON;
                        break;

                    case "1":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_AUX;
                        break;

                    case "2":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_PI;
                        break;

                    case "3":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_CR;
                        break;

                    case "4":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_DR;
                        break;

                    case "5":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_REX;
                        break;

                    case "6":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_OC;
                        break;

                    case "7":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_DOL;
                        break;

                    case "8":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_LCD;
                        break;

                    case "9":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_XAUX;
                        break;

                    case "10":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_XREX;
                        break;

                    case "11":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_XDOL;
                        break;

                    case "12":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_XOC;
                        break;

                    // The table skips 13 to 15. Those codes, like any other unlisted text, match
                    // no case and leave ModuleKind at the enum's default value.
                    case "16":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_CRM;
                        break;

                    case "17":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_DRM;
                        break;

                    case "18":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_REXM;
                        break;

                    case "19":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_OCM;
                        break;

                    case "20":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_DOLM;
                        break;

                    case "21":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_LCDM;
                        break;

                    case "22":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_XAUXM;
                        break;

                    case "23":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_XREXM;
                        break;

                    case "24":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_XDOLM;
                        break;

                    case "25":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_RAW_XOCM;
                        break;

                    // 32 is the highest code handled. Codes 26 to 31 and anything above 32 are
                    // left unmapped.
                    case "32":
                        ModuleKind = MOD_TYPES_T.MOD_TYPE_ACU;
                        break;
                }
            }

            XmlNode moduleNumberNode = ExportLoader.FindChild(dataXml, "ModuleNumber");
            if (moduleNumberNode != null)
            {
                // The TryParse result is ignored, so text that is not a number, or that is out of
                // range, sets ModuleNumber to 0. For example, "7" gives 7, while "256" and "x"
                // both give 0. As with ModuleType, the node must have a child or FirstChild.Value
                // throws.
                byte.TryParse(moduleNumberNode.FirstChild.Value, out var number);
                ModuleNumber = number;
            }

            XmlNode pointNumberNode = ExportLoader.FindChild(dataXml, "PointNumber");
            if (pointNumberNode != null)
            {
                // Parsed the same way as ModuleNumber: a missing child throws, and unparsable or
                // out-of-range text gives a point number of 0.
                byte.TryParse(pointNumberNode.FirstChild.Value, out var number);
                PointNumber = number;
            }
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Module type
        /// </summary>
        public MOD_TYPES_T ModuleKind
        {
            get { return module_type; }
            // The private setter means the module type can be set only inside this class, in
            // practice by the constructor's switch.
            private set
            {
                module_type = value;
            }
        }

        /// <summary>
        /// Module number
        /// </summary>
        public byte ModuleNumber
        {
            get { return module_number; }
            // Like ModuleKind, the module number is fixed once construction finishes.
            private set
            {
                module_number = value;
            }
        }

        /// <summary>
        /// Point number
        /// </summary>
        public byte PointNumber
        {
            get { return point_number; }
            // The point number is likewise set only by the constructor.
            private set
            {
                point_number = value;
            }
        }
        #endregion Public properties
    }
}
