/*
 * Decodes an incoming review reply frame into review entries, either as a plain review list or as
 * a run-length-encoded one. The frame constructor picks the mode from the frame's command, and
 * Command reports the matching command back. Parse rebuilds the whole packet with the header
 * followed by the payload. It maps those bytes onto a review command structure, either directly or
 * after unstuffing. It then primes every item with a nonzero sequence into Records and returns the
 * result of Validate.
 */
namespace IXLAVO.Integriti.WELLEVIO
{
    using System;
    using System.Text;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    public sealed class ReviewItemsResponse : ReviewBatch
    {
        /// <summary>
        /// Holds the items decoded by Parse, which the final loop reads to build review entries.
        /// </summary>
        private WELLEVIO_REVIEW2_ITEM_T_wellevio__COMPLEXARRAY_4 ReviewList2;

        private bool isRLE;

        public ReviewItemsResponse()
        {
        }

        internal ReviewItemsResponse(Frame frame)
        {
            // IsRLE has to be set before Parse runs, because Parse branches on it to choose the
            // decoding path.
            if (frame.Header.Command == WELLEVIO_COMMAND_T.CMD_WELLEVIO_REVIEW2_RLE)
            {
                this.IsRLE = true;
            }
            this.Parse(frame);
        }

        public bool IsRLE
        {
            get
            {
                return isRLE;
            }
            set
            {
                isRLE = value;
            }
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get
            {
                if (this.IsRLE)
                {
                    return WELLEVIO_COMMAND_T.CMD_WELLEVIO_REVIEW2_RLE;
                }
                return WELLEVIO_COMMAND_T.CMD_WELLEVIO_REVIEW2;
            }
        }

        private bool Parse(Frame frame)
        {
            bool flag;
            // The header is re-serialized in front of the payload so the structure's layout lines
            // up from offset 0. For example, header size H with a 100-byte payload gives H+100
            // bytes.
            int totalSize = SubPacket.HeaderSize + frame.payload.Length;
            byte[] data_ = new byte[totalSize];
            int st = 0;
            frame.Header.WriteTo(data_, ref st);
            Array.Copy(frame.payload, 0, data_, st, frame.payload.Length);
            byte[] data__;
            ushort uncompressed_size;
            short rle_data_size;
            int rSize;
            if (this.IsRLE)
            {
                // Resetting st means that after the header is written it again points just past
                // the header, which is where the encoded size is read.
                st = 0;
                data__ = new byte[SubPacket.HeaderSize];
                frame.Header.WriteTo(data__, ref st);

                // Only the review info's uncompressed size is taken from this first mapping.
                WELLEVIO_REVIEW_RLE_CMD_T rdat = CommonCodebase.FromBytes<WELLEVIO_REVIEW_RLE_CMD_T>(data_, 0);

                uncompressed_size = rdat.m_review_info.m_uncompressed_size;
                // This is a two-byte big-endian value right after the header, used here only to
                // bound the hex dump in error messages.
                rle_data_size = PacketCodec.ReadInt16BigEndian(data_, st);
                rSize = uncompressed_size;
                // A zero uncompressed size is rejected, and the payload is dumped as hex into
                // LastParseError.
                if (rSize == 0)
                {
                    LastParseError = string.Format(StringTable.GetString(12614), PacketCodec.ToSpacedHex(frame.payload, 0, rle_data_size));
                    this.wasParsedCorrectly = false;
                    return false;
                }
                else if (rSize == totalSize)
                {
                    // When the uncompressed size equals the rebuilt packet size, the bytes are
                    // already complete and are mapped without unstuffing.
                    WELLEVIO_REVIEW_RLE_CMD_T cmd_temp = CommonCodebase.FromBytes<WELLEVIO_REVIEW_RLE_CMD_T>(data_, 0);
                    this.ReviewList2 = cmd_temp.m_items;
                }
                else
                {
                    // The first 8 payload bytes are copied as they are, and only the bytes after
                    // them are unstuffed.
                    int rleHead = 8;
                    // Parsing fails if the target can't hold the header plus the 8 copied bytes,
                    // or if the payload is shorter than 8 bytes. The hex dump length is clamped to
                    // the payload length.
                    if (rSize < st + rleHead || frame.payload.Length < rleHead)
                    {
                        LastParseError = string.Format(StringTable.GetString(12614), PacketCodec.ToSpacedHex(frame.payload, 0, Math.Min(rle_data_size, frame.payload.Length)));
                        this.wasParsedCorrectly = false;
                        return false;
                    }
                    // The buffer is sized to the uncompressed length and laid out as header, then
                    // the 8 copied bytes, then unstuffed data starting at st + 8.
                    byte[] decomber = new byte[rSize];
                    Array.Copy(data__, 0, decomber, 0, data__.Length);
                    Array.Copy(frame.payload, 0, decomber, st, rleHead);
                    byte[] tempArray;
                    // Stuffed bytes are read from payload offset 8, since rleHead is passed by
                    // ref, and are written after the copied prefix.
                    ByteStuffing.UnstuffBytes(frame.payload, ref rleHead, frame.Payload.Length - 8, decomber, st + 8, true);
                    if (rSize > uncompressed_size)
                    {
                        if (!ByteStuffing.IsPaddingValid(decomber, uncompressed_size))
                        {
                            LastParseError = string.Format(StringTable.GetString(12723), this.GetConnectionTitle());
                            this.wasParsedCorrectly = false;
                            return false;
                        }
                        tempArray = new byte[uncompressed_size];
                        Array.Copy(decomber, tempArray, uncompressed_size);
                        decomber = tempArray;
                    }
                    // The rebuilt buffer is mapped the same way as in the direct case.
                    WELLEVIO_REVIEW_RLE_CMD_T cmd2 = CommonCodebase.FromBytes<WELLEVIO_REVIEW_RLE_CMD_T>(decomber, 0);
                    this.ReviewList2 = cmd2.m_items;
                }
            }
            else
            {
                // Non-encoded replies map straight onto the review2 structure.
                WELLEVIO_REVIEW2_CMD_T it;
                it = CommonCodebase.FromBytes<WELLEVIO_REVIEW2_CMD_T>(data_, 0);
                this.ReviewList2 = it.m_items;
            }
            int i = 0;
            while (i < this.ReviewList2.Length)
            {
                WELLEVIO_REVIEW2_ITEM_T item = this.ReviewList2[i];
                // Items whose sequence is zero are skipped, so only the others become entries in
                // Records.
                if (item.m_review.m_content.m_sequence != 0)
                {
                    ReviewEntry ce = new ReviewEntry(this.ReviewList2[i]);
                    CallingLog.PrimeEvent(Records, ce);
                }
                i++;
            }
            // The error paths above return false and set wasParsedCorrectly to false; otherwise
            // Parse returns whatever Validate returns, and the frame constructor ignores it.
            flag = this.Validate();
            return flag;
        }
    }
}
