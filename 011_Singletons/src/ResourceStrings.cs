namespace Singletons
{
    internal class ResourceStrings
    {
        internal static readonly byte[] Payload;

        internal readonly int Seed;

        static ResourceStrings()
        {
            if (Payload == null)
            {
                string e = "SVIuSW50ZWdyaXRpLkNsaWVudCQ=";
                byte[] y = System.Convert.FromBase64String(e);

                e = System.Text.Encoding.UTF8.GetString(y, 0, y.Length);
                System.IO.Stream z = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(e);
                Payload = ResourceDecryptor.DecryptResourceSafe(97L, z);
            }

        }

        public ResourceStrings()
        {
        }
        internal static string ReadString(int offset)
        {
            int e = 0;
            // Length prefix: high bit clear gives one byte (0–127). 10 gives two bytes with 14
            // bits. 11 gives four bytes with 30 bits. Example: 0x81 0x04 gives 0x104 = 260.
            if ((Payload[offset] & 128) == 0)
            {
                e = Payload[offset];
                offset++;
            }
            else if ((Payload[offset] & 64) == 0)
            {
                e = (Payload[offset] & ~128) << 8;
                e |= Payload[offset + 1];
                offset += 2;
            }
            else
            {
                e = (Payload[offset] & ~192) << 24;
                e |= Payload[offset + 1] << 16;
                e |= Payload[offset + 2] << 8;
                e |= Payload[offset + 3];
                offset += 4;
            }

            // A zero length yields an empty string without reading further.
            if (e < 1)
            {
                return string.Empty;
            }

            // The length counts bytes of UTF-16 text, so 260 bytes is 130 characters.
            string y = System.Text.Encoding.Unicode.GetString(Payload, offset, e);
            // Interning makes repeated reads of one offset return a shared instance.
            return string.Intern(y);
        }
    }
}
