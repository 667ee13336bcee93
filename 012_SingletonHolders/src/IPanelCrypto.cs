/*
 * Declares a panel encryption contract whose settable properties hold the cipher type, panel
 * serial, session identity and key material, alongside two encrypt operations.
 */
namespace IXLAVO.Integriti.WELLEVIO;

#region Using Directives

using System;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using CryptTypes = IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CRYPT_TYPES_T;

#endregion
public interface IPanelCrypto
{
    CryptTypes CryptType { get; set; }

    PanelSerialNumber PanelSerial { get; set; }

    Guid SessionId { get; set; }

    byte[] SessionKey { get; set; }

    byte[] EncryptionKey { get; set; }

    byte[] DecryptionKey { get; set; }

    bool TryEncrypt
    (byte[] data,
     out byte[] encryptedData);

    /// <summary>
    /// Like TryEncrypt, reports success as a bool with the result in encryptedData, and
    /// additionally takes a paddedSize.
    /// </summary>
    bool TryEncryptSegment
    (byte[] data,
     out byte[] encryptedData,
     int paddedSize);
}
