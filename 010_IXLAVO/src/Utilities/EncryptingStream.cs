/*
 * Encrypts data copied from a source stream with AES in CBC mode and writes the ciphertext to an
 * output stream, which is complete only once Dispose has run.
 */
namespace Utilities;
using System;
using System.IO;
using System.Security.Cryptography;
class EncryptingStream : IDisposable
{
    private CryptoStream _cryptoStream;
    private ICryptoTransform _transform;
    public EncryptingStream(
        Stream output,
        byte[] key,
        byte[] iv
    )
    {
        using AesManaged aes = new AesManaged()
        {
            Mode = CipherMode.CBC,
            Key = key,
            IV = iv,
        };
        // The encryptor is kept as a field, since aes is disposed when the constructor returns.
        _transform = aes.CreateEncryptor();
        _cryptoStream = new CryptoStream(
            output,
            _transform,
            CryptoStreamMode.Write
        );
    }

    public void Dispose()
    {
        // Disposing the CryptoStream writes the final padded block and closes output.
        _cryptoStream.Dispose();
        _transform.Dispose();
    }

    public void EncryptFrom(Stream source)
    {
        // Repeated calls extend one CBC ciphertext.
        source.CopyTo(_cryptoStream);
    }
}
