using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace App.Networking;

public class PayloadDecoder
{
    private static readonly object syncRoot = new object();

    private static readonly MemoryStream decryptBuffer = new MemoryStream(0);

    private static readonly MemoryStream inflateBuffer = new MemoryStream(0);

    private static byte[] GetPublicKeyToken(Assembly assembly)
    {
        try
        {
            string name = assembly.FullName;
            int index = name.IndexOf("PublicKeyToken=");
            if (index < 0)
            {
                index = name.IndexOf("publickeytoken=");
            }
            if (index < 0)
            {
                return null;
            }
            index += 15;
            if (name[index] == 'n' || name[index] == 'N')
            {
                return null;
            }
            string token = name.Substring(index, 16);
            long value = long.Parse(token, NumberStyles.HexNumber);
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }
        catch
        {
        }
        return null;
    }

    internal static byte[] DecodeSynchronized(Stream stream)
    {
        lock (syncRoot)
        {
            return DecodeStream(97L, stream);
        }
    }

    public static byte[] DecodeWithFallback(long code, Stream stream)
    {
        try
        {
            return DecodeSynchronized(stream);
        }
        catch
        {
            return DecodeStream(97L, stream);
        }
    }

    internal static byte[] DecodeStream(long code, object source)
    {
        Stream input = source as Stream;
        Stream data = input;
        MemoryStream result = null;
        for (int i = 1; i < 4; i++)
        {
            input.ReadByte();
        }
        ushort flags = (ushort)input.ReadByte();
        flags = (ushort)~flags;
        if ((flags & 2) != 0)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] iv = new byte[8];
            input.Read(iv, 0, 8);
            des.IV = iv;
            byte[] key = new byte[8];
            input.Read(key, 0, 8);
            bool emptyKey = true;
            foreach (byte b in key)
            {
                if (b != 0)
                {
                    emptyKey = false;
                    break;
                }
            }
            if (emptyKey)
            {
                key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
            }
            des.Key = key;
            decryptBuffer.SetLength(0);
            decryptBuffer.Position = 0L;
            ICryptoTransform decryptor = des.CreateDecryptor();
            int blockSize = decryptor.InputBlockSize;
            byte[] outputBlock = new byte[decryptor.OutputBlockSize];
            byte[] inputBlock = new byte[decryptor.InputBlockSize];
            int position = (int)input.Position;
            while (position + blockSize < input.Length)
            {
                input.Read(inputBlock, 0, blockSize);
                int written = decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
                decryptBuffer.Write(outputBlock, 0, written);
                position += blockSize;
            }
            input.Read(inputBlock, 0, (int)(input.Length - position));
            byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
            decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
            data = decryptBuffer;
            data.Position = 0L;
            result = decryptBuffer;
        }
        if ((flags & 8) != 0)
        {
            inflateBuffer.SetLength(0);
            inflateBuffer.Position = 0L;
            DeflateStream inflater = new DeflateStream(data, CompressionMode.Decompress);
            int chunkSize = 1000;
            byte[] chunk = new byte[chunkSize];
            int read;
            do
            {
                read = inflater.Read(chunk, 0, chunkSize);
                if (read > 0)
                {
                    inflateBuffer.Write(chunk, 0, read);
                }
            }
            while (read >= chunkSize);
            result = inflateBuffer;
        }
        if (result != null)
        {
            return result.ToArray();
        }
        byte[] remaining = new byte[input.Length - input.Position];
        input.Read(remaining, 0, remaining.Length);
        return remaining;
    }
}
