/*
 * Encodes and decodes a byte-stuffing scheme that uses 0xFE as an escape byte. Runs of three or
 * more zeros become 0xFE followed by the run length, and a literal 0xFE becomes 0xFE 0xFE.
 * CountStuffedLength applies the same rules as StuffBytes, so it gives the exact output size to
 * allocate before stuffing. CountDecodedLength and UnstuffBytes are paired the same way for
 * decoding.
 */
using System;

namespace IXLAVO.Integriti.WELLEVIO
{
    public static class ByteStuffing
    {
        /// <summary>
        /// Stuffs input from inStart to the end of the array into output, starting at outStart, and
        /// leaves outStart just past the last byte written. output must already have room for
        /// CountStuffedLength(input, inStart) bytes. Example: 00 00 00 00 41 FE becomes FE 04 41 FE
        /// FE.
        /// </summary>
        public static void StuffBytes(byte[] input, int inStart, byte[] output, ref int outStart)
        {
            if(input == null || output == null) throw new ArgumentException();
            int inPosition = inStart;

            while(inPosition < input.Length)
            {
                if(input[inPosition] == 0)
                {
                    byte numberOfZero = 0;
                    // Runs are capped at 0xFD so a count byte can never equal 0xFE, which the
                    // decoder reads as an escaped literal. A run of 254 zeros therefore becomes FE
                    // FD followed by one literal 00.
                    while(inPosition < input.Length && input[inPosition] == 0 && numberOfZero < 0xFD)
                    {
                        ++numberOfZero;
                        ++inPosition;
                    }

                    // Runs of one or two zeros are copied as they are, because the two-byte escape
                    // would not be shorter.
                    if(3 <= numberOfZero)
                    {
                        output[outStart++] = 0xFE;
                        output[outStart++] = numberOfZero;
                    }
                    else
                    {
                        for(int i = 0; i < numberOfZero; ++i)
                        {
                            output[outStart++] = 0;
                        }
                    }
                }
                else if(input[inPosition] == 0xFE)
                {
                    output[outStart++] = 0xFE;
                    output[outStart++] = 0xFE;
                    ++inPosition;
                }
                else
                {
                    output[outStart++] = input[inPosition++];
                }
            }
        }

        /// <summary>
        /// Decodes up to size bytes from inStart. It stops early at the end of input or, when
        /// checkBound is set, once output is full, even partway through a zero run. inStart is set
        /// to the first unread position. An escape whose second byte would lie at or past inStart +
        /// size makes NextBound throw IndexOutOfRangeException.
        /// </summary>
        public static void UnstuffBytes(byte[] input, ref int inStart, int size, byte[] output, int outStart, bool checkBound)
        {
            if(input == null || output == null) throw new ArgumentException();

            int position = inStart;
            int boundPosition = inStart + size;

            while(position < input.Length && position < boundPosition && (!checkBound || outStart < output.Length))
            {
                if(input[position] == 0xFE)
                {
                    // The byte after the escape decides the result: another 0xFE yields one 0xFE,
                    // and any other value n yields n zeros. So FE 03 gives 00 00 00, and FE 00
                    // gives nothing.
                    if(input[NextBound(position + 1, boundPosition)] == 0xFE)
                    {
                        output[outStart++] = 0xFE;
                    }
                    else
                    {
                        for(int i = 0; i < input[NextBound(position + 1, boundPosition)] && (!checkBound || outStart < output.Length); ++i)
                        {
                            output[outStart++] = 0;
                        }
                    }
                    position += 2;
                }
                else
                {
                    output[outStart++] = input[position++];
                }
            }
            inStart = position;
        }

        /// <summary>
        /// Returns the number of bytes StuffBytes would write from start, using the same 0xFD run
        /// cap. For 00 00 00 00 41 FE this is 2 + 1 + 2 = 5.
        /// </summary>
        public static int CountStuffedLength(byte[] input, int start)
        {
            int size = 0;
            int i = start;
            while(i < input.Length)
            {
                if(input[i] == 0)
                {
                    byte count = 0;
                    while(i < input.Length && input[i] == 0 && count < 0xFd)
                    {
                        ++count;
                        ++i;
                    }
                    size += count > 2 ? 2 : count;
                }
                else if(input[i] == 0xFE)
                {
                    size += 2;
                    ++i;
                }
                else
                {
                    ++size;
                    ++i;
                }
            }
            return size;
        }

        /// <summary>
        /// Returns the number of bytes UnstuffBytes would produce with an unbounded output. It
        /// throws in the same way when an escape is cut off by the bound.
        /// </summary>
        public static int CountDecodedLength(byte[] input, int start, int size)
        {
            int realsize = 0;
            int i = start;
            int boundIndex = start + size;

            while(i < input.Length && i < boundIndex)
            {
                if(input[i] == 0xFE)
                {
                    if(input[NextBound(i + 1, boundIndex)] == 0xFE)
                    {
                        ++realsize;
                    }
                    else
                    {
                        realsize += input[NextBound(i + 1, boundIndex)];
                    }
                    i += 2;
                }
                else
                {
                    ++realsize;
                    ++i;
                }
            }
            return realsize;
        }

        private static int NextBound(int i, int boundIndex)
        {
            if(i >= boundIndex)
                throw new IndexOutOfRangeException();
            return i;
        }

        /// <summary>
        /// Returns true when input[start] is 0x80 or 0 and every later byte up to the end of the
        /// array is 0. For example, 80 00 00 passes and 80 00 01 fails. start must be a valid
        /// index.
        /// </summary>
        public static bool IsPaddingValid(byte[] input, int start)
        {
            int i = start;
            bool rtn = 0x80 == input[i] || input[i] == 0;
            while(++i < input.Length)
            {
                rtn &= input[i] == 0;
            }
            return rtn;
        }
    }
}
