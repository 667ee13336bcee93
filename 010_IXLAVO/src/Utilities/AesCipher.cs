/*
 * Wraps the platform AES for raw CBC and ECB transforms without padding, so their inputs must be
 * whole 16-byte blocks. EncryptCiphertextStealing uses the private DecryptBlocks and
 * SwapLastTwoBlocks helpers to decrypt data of any length from 16 bytes up. It rebuilds the
 * missing tail of the last block before one CBC pass.
 */
namespace Utilities;

using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

public static class AesCipher
{
    public static byte[] EncryptCbc(byte[] plaintext, byte[] key, byte[] iv)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        aes.IV = iv;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.None;
        using var transform = aes.CreateEncryptor();
        return transform.TransformFinalBlock(plaintext, 0, plaintext.Length);
    }

    public static byte[] DecryptCbc(byte[] ciphertext, byte[] key, byte[] iv)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        aes.IV = iv;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.None;
        using var transform = aes.CreateDecryptor();
        return transform.TransformFinalBlock(ciphertext, 0, ciphertext.Length);
    }

    public static byte[] EncryptCiphertextStealing(byte[] ciphertext, byte[] key, byte[] iv)
    {
        // Every path in this method decrypts. k counts the bytes missing from the final partial
        // block and is 16 when the length is already block-aligned; input under 16 bytes is
        // returned untouched.
        var k = 16 - ciphertext.Length % 16;

        if (ciphertext.Length < 16)
        {
            return ciphertext;
        }

        if (k == 16)
        {
            var buffer = new byte[ciphertext.Length];
            Buffer.BlockCopy(ciphertext, 0, buffer, 0, ciphertext.Length);
            // Special case where k == 16, then we revert the two last blocks again...
            if (ciphertext.Length >= 32)
            {
                SwapLastTwoBlocks(buffer);
            }
            // A lone 16-byte block is decrypted with a zeroed IV of iv's length instead of iv.
            return DecryptBlocks(buffer, key, buffer.Length == 16 ? new byte[iv.Length] : iv);
        }

        // Example: 20 bytes gives k = 12 and offset 20 - 32 + 12 = 0, so bytes 0-15 are decrypted
        // alone with a zeroed IV, and the trailing k bytes of that output complete the tail.
        var lastBlock = DecryptBlocks(ciphertext.Skip(ciphertext.Length - 32 + k).Take(16).ToArray(), key, new byte[iv.Length]);

        var padded = new byte[ciphertext.Length + k];
        Buffer.BlockCopy(ciphertext, 0, padded, 0, ciphertext.Length);
        Buffer.BlockCopy(lastBlock, lastBlock.Length - k, padded, ciphertext.Length, k);

        // The now 32-byte buffer has its last two blocks swapped before one CBC pass, and the
        // result is cut back to the original 20 bytes.
        SwapLastTwoBlocks(padded);
        return DecryptBlocks(padded, key, iv).Take(ciphertext.Length).ToArray();
    }

    /// <summary>
    /// Disposing the CryptoStream flushes the last block into the memory stream before it is read.
    /// </summary>
    private static byte[] DecryptBlocks(byte[] data, byte[] key, byte[] iv)
    {
        using var aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.None;
        using var transform = aes.CreateDecryptor(key, iv);
        using var memoryStream = new MemoryStream();
        using (var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
        {
            cryptoStream.Write(data, 0, data.Length);
        }

        return memoryStream.ToArray();
    }

    /// <summary>
    /// Needs at least 32 bytes; exchanges the final two 16-byte blocks in place.
    /// </summary>
    private static void SwapLastTwoBlocks(byte[] data)
    {
        for (var i = 0; i < 16; i++)
        {
            ref var to = ref data[i + data.Length - 16];
            ref var xo = ref data[i + data.Length - 32];
            var t = xo;
            var x = to;
            to = t;
            xo = x;
        }
    }

    public static byte[] EncryptEcb(byte[] plaintext, byte[] key)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        aes.Mode = CipherMode.ECB;
        aes.Padding = PaddingMode.None;
        using var transform = aes.CreateEncryptor();
        return transform.TransformFinalBlock(plaintext, 0, plaintext.Length);
    }

    public static byte[] DecryptEcb(byte[] ciphertext, byte[] key)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        aes.Mode = CipherMode.ECB;
        aes.Padding = PaddingMode.None;
        using var transform = aes.CreateDecryptor();
        return transform.TransformFinalBlock(ciphertext, 0, ciphertext.Length);
    }

    public static void XorInPlace(byte[] target, int targetOffset, byte[] source, int sourceOffset, int count)
    {
        for (var i = 0; i < count; i++)
        {
            target[i + targetOffset] ^= source[i + sourceOffset];
        }
    }
}
