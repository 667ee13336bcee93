using System;

namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// Table-free bitwise CRC-16: each byte is XORed into the high byte of the running sum, then
    /// shifted out one bit at a time.
    /// </summary>
    public class IPFastCRC
    {
        //! \brief CRC-16 function using the IXLAVO/CMS-Gateway's CRC defined poly 0x1021, initial value 0
        //! \note see http://en.wikipedia.org/wiki/Computation_of_cyclic_redundancy_checks#CRC-16-CCITT
        public static ushort CRC16(byte[] buf) 
        {
            return CRC16(buf, 0, buf.Length);
        }

        //! \brief CRC-16 function using the IXLAVO/CMS-Gateway's CRC defined poly 0x1021, initial value 0
        //! \note see http://en.wikipedia.org/wiki/Computation_of_cyclic_redundancy_checks#CRC-16-CCITT
        public static ushort CRC16(byte[] buf, int offset, int len)
        {
            ushort sum = 0;
            ushort temp = 0;
            // Covers buf[offset] to buf[offset+len-1]; a len of 0 returns 0, and a range past the
            // array end throws.
            for (int i = offset; i < offset + len; ++i)
            {
                // Shifting the byte into bits 8-15 lines it up with the top bit tested below, e.g.
                // 0x01 becomes 0x0100.
                temp = Convert.ToUInt16(buf[i] << 8);
                sum ^= temp;
                for (int j = 0; j < 8; ++j)
                {
                    if ((sum & 0x8000) != 0)
                        sum = Convert.ToUInt16(((sum << 1) ^ 0x1021) & 0xffff);
                    else
                        sum = Convert.ToUInt16((sum << 1) & 0xffff);
                }
            }
            return sum;
        }
    }
}
