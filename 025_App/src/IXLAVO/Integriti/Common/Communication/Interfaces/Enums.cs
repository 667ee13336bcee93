/*
 * Enumerations for a communication interface's settings: which incoming hosts are accepted, the
 * connection kind and whether SSL is used, each member with a description attribute.
 */
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication.Interfaces
{
    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EAllowedIncomingType
    {
        /// <summary>
        /// Members are numbered explicitly from 0 in all three enums, so an unset field reads as
        /// Any, TcpServer or None.
        /// </summary>
        [IRDescription("Any")]
        Any = 0,
        [IRDescription("Named Host")]
        NamedHost = 1,
        [IRDescription("Range IP Address")]
        IPRange = 2
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EConnectionType
    {
        [IRDescription("TCP Server")]
        TcpServer = 0,
        [IRDescription("TCP Client")]
        TcpClient = 1,
        [IRDescription("Serial")]
        Serial = 2
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum ESecurityType
    {
        [IRDescription("None")]
        None = 0,
        [IRDescription("SSL Connection")]
        Ssl = 1
    }
}
