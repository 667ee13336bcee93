/*
 * Models an Intego reader. Unlike the numbered readers, it is identified by a 32-bit device
 * address together with a gateway node byte, and both are stored as columns. These two values
 * together decide whether two records describe the same physical reader. They also form the
 * identifier shown to users.
 */
using System;
using IXLAVO.Util;
using IXLAVO.ORM;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;




namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Union]
    [EntityDisplayName("Intego Reader", "Intego Readers")]
    [TypeId(ReaderHardwareType.Intego)]
    public class IntegoReader : Reader
    {
        public IntegoReader()
        {

        }

        public override ReaderHardwareType ReaderType
        {
            get { return ReaderHardwareType.Intego; }
        }

        private uint readerAddress;
        /// <summary>
        /// The display format and UInt32HexTypeConverter make the editor show and accept this
        /// address in hexadecimal rather than decimal.
        /// </summary>
        [DisplayFormatInOut(EditInputFormat="AlphaNumeric", DataFormatString="Numeric X", ApplyFormatInEditMode = true)]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [IRDisplayName("Device Address")]
        [Column]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Reader Setup")]
        public UInt32 ReaderAddress
        {
            get
            {
                return readerAddress;
            }
            set
            {
                readerAddress = value;
            }
        }

        /// <summary>
        /// The byte type limits the gateway node to 0–255. It is the second half of the reader's
        /// identity, alongside ReaderAddress.
        /// </summary>
        private byte gatewayNode;
        [Column]
        [IRCategory("Reader Setup")]
        [IRDisplayName("Gateway Node")]

        public byte GatewayNode
        {
            get
            {
                return gatewayNode;
            }
            set
            {
                gatewayNode = value;
            }
        }


        /// <summary>
        /// The as cast gives null for a null argument or for a reader of any other class, so those
        /// cases return false. Otherwise both the address and the gateway node must match.
        /// </summary>
        public override bool IsSamePhysicalReader( Reader lhs )
        {
            IntegoReader lhsA = lhs as IntegoReader;
            if( lhsA == null ) return false;
            return lhsA.ReaderAddress == ReaderAddress && lhsA.GatewayNode == GatewayNode;
        }

        public override string UIIdentifier()
        {
            // Address 0x1A2B on gateway 3 shows as "00001A2B (Gateway 3)". The address is written
            // as eight upper-case hex digits padded with zeros.
            return String.Format("{0:X8} (Gateway {1})", ReaderAddress, GatewayNode);
        }

    };
}
