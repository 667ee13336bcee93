/*
 * Builds a communications configuration item that records which communications type the exported
 * XML selects. The constructor marks the item in use, reads the CommsType node's text and maps it
 * onto a CTYPE_T value. Unlike the other values read from XML, CommsKind has a public setter, so
 * other code can change it after construction.
 */
using System;
using System.Xml;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Emulator
{
    /// <summary>
    /// Used to set the communications type for an ES.
    /// </summary>
    public sealed class CommsConfig : ConfigElement
    {
        #region Constructors

        /// <summary>
        /// Used to set the communications type for an ES.
        /// </summary>
        /// <param name="obRef">Objects reference</param>
        /// <param name="iName">Integer name</param>
        /// <param name="sName">Short name</param>
        public CommsConfig(String obRef, String iName, String sName, XmlNode dataXml) : base (obRef, iName, sName)
        {
            // Marks the item in use so that ConfigRegistry.CountOf includes it for its reference
            // type.
            IsInUse = true;

            // When there is no CommsType node, CommsKind keeps the default value of CTYPE_T.
            XmlNode commsNode = ExportLoader.FindChild(dataXml, "CommsType");
            if (commsNode != null)
            {
                // The null-conditional means a CommsType node with no child gives null. Null
                // matches no case, so it leaves the default instead of throwing.
                switch (commsNode.FirstChild?.Value)
                {
                    // Codes 0 to 18 are contiguous, and each one maps to exactly one CTYPE_T
                    // member. Matching is exact text, so "00" or " 1" is not recognised.
                    case "0":
                        CommsKind = CTYPE_T.CTYPE_NONE;
                        break;

                    case "1":
                        CommsKind = CTYPE_T.CTYPE_CECP_SIO;
                        break;

                    case "2":
                        CommsKind = CTYPE_T.CTYPE_IDP;
                        break;

                    case "3":
                        CommsKind = CTYPE_T.CTYPE_SFONE_ANSWER;
                        break;

                    case "4":
                        CommsKind = CTYPE_T.CTYPE_SFONE_DIAL;
                        break;

                    case "5":
                        CommsKind = CTYPE_T.CTYPE_EIP_PASS;
                        break;

                    case "6":
                        CommsKind = CTYPE_T.CTYPE_EIP_CLIENT;
                        break;

                    case "7":
                        CommsKind = CTYPE_T.CTYPE_CECP_SIO_2;
                        break;

                    case "8":
                        CommsKind = CTYPE_T.CTYPE_CECP_SIO_3;
                        break;

                    case "9":
                        CommsKind = CTYPE_T.CTYPE_CECP_SIO_4;
                        break;

                    case "10":
                        CommsKind = CTYPE_T.CTYPE_CECP_SIO_5;
                        break;

                    case "11":
                        CommsKind = CTYPE_T.CTYPE_CECP_SIO_6;
                        break;

                    case "12":
                        CommsKind = CTYPE_T.CTYPE_EIP_SERVER;
                        break;

                    case "13":
                        CommsKind = CTYPE_T.CTYPE_EIP_ACTIVE;
                        break;

                    case "14":
                        CommsKind = CTYPE_T.CTYPE_BACNET;
                        break;

                    case "15":
                        CommsKind = CTYPE_T.CTYPE_PAC;
                        break;

                    case "16":
                        CommsKind = CTYPE_T.CTYPE_SIP_CLIENT;
                        break;

                    case "17":
                        CommsKind = CTYPE_T.CTYPE_BACNET_E;
                        break;

                    // 18 is the last code handled. Higher or non-numeric text falls through every
                    // case and leaves CommsKind at its default.
                    case "18":
                        CommsKind = CTYPE_T.CTYPE_MODBUS_IP;
                        break;
                }
            }
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Communications type
        /// </summary>
        public CTYPE_T CommsKind { get; set; }

        #endregion Public properties
    }
}
