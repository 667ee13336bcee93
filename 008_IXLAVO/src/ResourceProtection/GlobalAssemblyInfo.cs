#pragma warning disable 1591

namespace ResourceProtection
{
    [ObfuscateFile]
    internal sealed class ObfuscateFileAttribute : System.Attribute
    {
        public ObfuscateFileAttribute()
            : base()
        {

        }
    }

    // Fix for MONO file name
    internal class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str)
            : base()
        {

        }
    }

    // Specifies the target version of the Integriti Application for this component.
    [System.AttributeUsage(System.AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    [ObfuscateFile]
    internal sealed class TargetVersionAttribute : System.Attribute
    {
        public readonly int Version;
        public TargetVersionAttribute(int version)
        {
            Version = version;
        }
    }

    // Embed dependent assemblies.
    internal class EmbeddedAssemblyLoader
    {
        private static readonly System.Reflection.Assembly s_embeddedAssembly;

        static EmbeddedAssemblyLoader()
        {
            System.AppDomain.CurrentDomain.ResourceResolve += new System.ResolveEventHandler(OnResourceResolve);
            System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(OnAssemblyResolve);

            var executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string name = GetResourceName(executingAssembly);
            s_embeddedAssembly = System.Reflection.Assembly.Load(name);
        }

        internal static void Initialize() { }

        private static System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs args)
        {
            var executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string name = GetResourceName(executingAssembly);

            if ( args.Name.StartsWith(name) )
            {
                System.IO.Stream resourceStream =
                    executingAssembly.GetManifestResourceStream(name);

                byte[] rawAssembly = ResourceDecoder.Decode(97, resourceStream);

                var loadedAssembly = System.Reflection.Assembly.Load(rawAssembly);

                return loadedAssembly;
            }

            return null;
        }

        private static string GetResourceName(System.Reflection.Assembly assembly)
        {
            string fullName = assembly.FullName;

            int index = fullName.IndexOf(',');
            if ( index >= 0 )
            {
                fullName = fullName.Substring(0, index);
            }

            return fullName + "&&";
        }

        private static System.Reflection.Assembly OnResourceResolve(object sender, System.ResolveEventArgs args)
        {
            if ( s_embeddedAssembly != null )
            {
                foreach ( var resourceName in s_embeddedAssembly.GetManifestResourceNames() )
                {
                    if ( resourceName == args.Name )
                    {
                        return s_embeddedAssembly;
                    }
                }
                return null;
            }

            return s_embeddedAssembly;
        }

    }

    internal class StringTable
    {
        internal static readonly byte[] Data;
        internal readonly int Key;

        static StringTable()
        {
            if (Data == null)
            {
                string x = "SVIuSW50ZWdyaXRpLlNreWNvbW1hbmRJbnRlZ3JhdGlvbi5XZWJBcGkuQ29tbW9uJA==";

                var bytes = System.Convert.FromBase64String(x);
                x = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);


                var resourceStream = System.Reflection.Assembly.GetExecutingAssembly()
                                                                            .GetManifestResourceStream(x);

                Data = ResourceDecoder.Decode(97, resourceStream);
            }
        }

        internal static string GetString(int offset)
        {
            int length = 0;

            if ((Data[offset] & 0x80) == 0)
            {
                length = (int)Data[offset];
                offset++;
            }
            else if ((Data[offset] & 0x40) == 0)
            {
                length = (Data[offset] & ~0x80) << 8 |
                          (int)Data[offset + 1];
                offset += 2;
            }
            else
            {
                length = (Data[offset] & ~0xC0) << 24 |
                          (int)Data[offset + 1] << 16 |
                          (int)Data[offset + 2] << 8 |
                          (int)Data[offset + 3];
                offset += 4;
            }

            if (length < 1)
            {
                return string.Empty;
            }

            string result = System.Text.Encoding.Unicode.GetString(
                Data,
                offset,
                length);

            return string.Intern(result);
        }
    }

    internal class ResourceDecoder
    {
        private const int EncryptedFlag = 2;
        private const int CompressedFlag = 8;

        private static readonly object s_syncRoot;
        private static readonly int s_decryptCapacity;
        private static readonly int s_inflateCapacity;
        private static readonly System.IO.MemoryStream s_decryptBuffer;
        private static readonly System.IO.MemoryStream s_inflateBuffer;
        private static readonly byte s_key;


        static ResourceDecoder()
        {
            s_decryptBuffer = null;
            s_inflateBuffer = null;
            s_decryptCapacity = int.MaxValue;
            s_inflateCapacity = int.MinValue;
            s_decryptBuffer = new System.IO.MemoryStream(0);
            s_inflateBuffer = new System.IO.MemoryStream(0);
            s_syncRoot = new object();
        }

        private static string GetAssemblyName(System.Reflection.Assembly assembly)
        {
            var assemblyName = assembly.FullName;

            int commaIndex = assemblyName.IndexOf(',');
            if (commaIndex >= 0)
            {
                assemblyName = assemblyName.Substring(0, commaIndex);
            }

            return assemblyName;
        }

        private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;

                int length = fullName.IndexOf("PublicKeyToken=");
                if (length < 0)
                {
                    length = fullName.IndexOf("publickeytoken=");
                }

                if (length < 0)
                {
                    return null;
                }

                length += 15;

                if (fullName[length] == 'n' ||
                    fullName[length] == 'N')
                {
                    return null;
                }

                string value = fullName.Substring(length, 16);

                long l = System.Int64.Parse(value, System.Globalization.NumberStyles.HexNumber);

                byte[] result = System.BitConverter.GetBytes(l);

                System.Array.Reverse(result);

                return result;
            }
            catch { }

            return null;
        }

        internal static byte[] DecodeLocked(System.IO.Stream source)
        {
            byte[] decoded;

            lock (s_syncRoot)
            {
                decoded = DecodeCore(97, source);
            }

            return decoded;
        }

        internal static byte[] Decode(long key, System.IO.Stream source)
        {
            byte[] result;
            try
            {
                result = DecodeLocked(source);
            }
            catch
            {
                result = DecodeCore(97, source);
            }

            return result;
        }

        internal static byte[] DecodeCore(long key, object source)
        {
            var stream = source as System.IO.Stream;

            System.IO.Stream c = stream;

            System.IO.Stream original = c;
            System.IO.MemoryStream output = null;

            for (var ary = 1; ary < 4; ary++)
            {
                int skipped = stream.ReadByte();
            }

            ushort flags = (ushort)stream.ReadByte();
            flags = (ushort)~flags;

            if ((flags & EncryptedFlag) != 0)
            {
                var des = new System.Security.Cryptography.DESCryptoServiceProvider();

                //// IV = 8 bytes
                byte[] iv = new byte[8];
                int count = stream.Read(iv, 0, 8);
                des.IV = iv;

                //// Key = 8 bytes

                byte[] desKey = new byte[8];
                int res = stream.Read(desKey, 0, 8);

                bool a = true;

                foreach (byte b in desKey)
                {
                    if (b != 0x00)
                    {
                        a = false;
                        break;
                    }
                }

                if (a)
                {
                    desKey = GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
                }

                des.Key = desKey;

                if (s_decryptBuffer == null)
                {
                    if (s_decryptCapacity == int.MaxValue)
                    {
                        s_decryptBuffer.Capacity = (int)stream.Length;
                    }
                    else
                    {
                        s_decryptBuffer.Capacity = s_decryptCapacity;
                    }
                }

                s_decryptBuffer.SetLength(0);

                System.Security.Cryptography.ICryptoTransform decryptor = des.CreateDecryptor();

                int inputBlockSize = decryptor.InputBlockSize;
                int outputBlockSize = decryptor.OutputBlockSize;

                byte[] outputBlock = new byte[decryptor.OutputBlockSize];
                byte[] inputBlock = new byte[decryptor.InputBlockSize];

                int position = (int)stream.Position;

                while (position + inputBlockSize < stream.Length)
                {
                    int blockRead = stream.Read(inputBlock, 0, inputBlockSize);
                    int written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                    s_decryptBuffer.Write(outputBlock, 0, written);

                    position += inputBlockSize;
                };

                int lastRead = stream.Read(inputBlock, 0, (int)(stream.Length - position));


                var finalBlock = decryptor.TransformFinalBlock(
                        inputBlock,
                        0,
                        (int)(stream.Length - position));

                s_decryptBuffer.Write(finalBlock, 0, finalBlock.Length);


                c = s_decryptBuffer;
                c.Position = 0;

                output = s_decryptBuffer;
            }

            if ((flags & CompressedFlag) != 0)
            {
                var inflater =
                    new System.IO.Compression.DeflateStream(
                        c,
                        System.IO.Compression.CompressionMode.Decompress);

                if (s_inflateBuffer == null)
                {
                    if (s_inflateCapacity == int.MinValue)
                    {
                        s_inflateBuffer.Capacity = (int)c.Length * 2;
                    }
                    else
                    {
                        s_inflateBuffer.Capacity = s_inflateCapacity;
                    }
                }

                s_inflateBuffer.SetLength(0);

                int bufferSize = 1000;
                byte[] buffer = new byte[bufferSize];

                int read;
                do
                {
                    read = inflater.Read(buffer, 0, bufferSize);

                    if (read > 0)
                    {
                        var target = s_inflateBuffer;
                        target.Write(buffer, 0, read);
                    }
                }
                while (read > 0);

                output = s_inflateBuffer;
            }

            if (output != null)
            {
                return output.ToArray();
            }

            {
                byte[] buffer = new byte[stream.Length - stream.Position];
                var read = stream.Read(buffer, 0, buffer.Length);
                return buffer;
            }
        }
    }
}
