/*
 * Converts between byte arrays and Base32 text using A–Z then 2–7, five bits per character.
 * ToBase32 tracks a byte index and a bit offset, taking five bits at a time and borrowing from the
 * next byte when fewer remain, and adds no '=' padding. FromBase32 packs each character's value,
 * taken from CharToValue, into output bytes.
 */
namespace Utilities
{
    public static class Base32Extensions
    {
        public static string ToBase32(this byte[] data)
        {
            int inputIndex = 0; // input
            int bitOffset = 0; // bit position within input byte
            var builder = new System.Text.StringBuilder(
                (data.Length + 7) * 8 / 5);
            while (inputIndex < data.Length)
            {
                int current = data[inputIndex];
                int digit;
                // Offsets 4–7 leave fewer than five bits, so the digit spans two bytes, and zero
                // stands in past the end of the input. Example: {0xFF} gives 31 ('7') at offset 0,
                // then its last three bits shifted left by 2 give 28 ('4'), so the result is "74".
                if (bitOffset > 3)
                {
                    int next;
                    if (inputIndex + 1 < data.Length)
                    {
                        next = data[inputIndex + 1];
                    }
                    else
                    {
                        next = 0x00;
                    }

                    digit = (current & (0xFF >> bitOffset)); // Mask out leftmost bits
                    bitOffset = (bitOffset + 5) % 8;       // Advance to next 0-8
                    digit <<= bitOffset;              // Move bits to end of word
                    digit |= (next >> (8 - bitOffset));  // Right shift rightmost bits from next word
                    inputIndex++;
                }
                else
                {
                    // The byte index advances only when the offset wraps to exactly 0.
                    digit = (current >> (8 - (bitOffset + 5))) & 0x1f;  // Shift lsb to right and mask off
                    bitOffset = (bitOffset + 5) % 8;       // Advance to next 0-8
                    if (bitOffset == 0)
                    {
                        inputIndex++;
                    }
                }

                builder.Append("ABCDEFGHIJKLMNOPQRSTUVWXYZ234567"[digit]);
            }

            return builder.ToString();
        }

        public static byte[] FromBase32(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                throw new System.ArgumentNullException("input");
            }

            // Remove trailing =
            input = input.TrimEnd(new char[] { '=' });

            // How many bytes will be returned?
            int byteCount = input.Length * 5 / 8;

            // The byte count is five bits per character, rounded down: two characters (10 bits)
            // yield one byte, and the extra bits are dropped.
            var output = new byte[byteCount]; // output
            byte currentByte = 0; // output value byte
            byte bitsRemaining = 8; // bit value
            int mask = 0; // bit offset
            int outputIndex = 0; // output byte index
            foreach (char ch in input)
            {
                int value = CharToValue(ch);

                if (bitsRemaining > 5)
                {
                    mask = value << (bitsRemaining - 5);
                    currentByte |= (byte)mask;
                    bitsRemaining -= 5;
                }
                else
                {
                    mask = value >> (5 - bitsRemaining);
                    currentByte |= (byte)mask;
                    output[outputIndex++] = currentByte;
                    // The byte cast keeps only the bits that did not fit, placed at the top of the
                    // next byte. For example, with 3 free bits the top three go out, the low two
                    // start the next byte, and 6 bits are left free.
                    currentByte = (byte)(value << (3 + bitsRemaining));
                    bitsRemaining += 3;
                }
            }

            // if we didn't end with a full byte
            if (outputIndex != byteCount)
            {
                output[outputIndex] = currentByte;
            }

            return output;
        }

        private static int CharToValue(char ch)
        {
            int code = (int)ch;

            // 65-90 == uppercase letters
            if (code < 0x5B && code > 0x40)
            {
                return code - 65;
            }

            // 50-55 == numbers 2-7
            if (code < 0x38 && code > 0x31)
            {
                // '2' (code 50) maps to 26 and '7' maps to 31; lowercase letters map the same way
                // as uppercase.
                return code - 24;
            }

            // 97-122 == lowercase letters
            if (code < 0x7B && code > 0x60)
            {
                return code - 97;
            }

            throw new System.ArgumentException(
                "Character is not a Base32 character.", ErrorMessages.Resolve(15761));
        }
    }
}
