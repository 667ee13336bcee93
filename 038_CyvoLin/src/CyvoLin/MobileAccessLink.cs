/*
 * A mutable holder for an ACS Guid, API key, encryption key number and bytes, and customer system
 * name. CredentialConnectionDetails keeps AcsId as an encrypted string, but here every value is
 * held plainly, and EncryptionKey keeps the caller's array reference.
 */
using System;

namespace CyvoLin
{
    public class MobileAccessLink
    {
        private Guid acsGuid;
        private string apiKey;
        private long encryptionKeyNumber;
        private byte[] encryptionKey;
        private string customerSystemName;

        public Guid AcsId { get => acsGuid; set => acsGuid = value; }
        public string ApiKey { get => apiKey; set => apiKey = value; }
        public long EncryptionKeyNumber { get => encryptionKeyNumber; set => encryptionKeyNumber = value; }
        public byte[] EncryptionKey { get => encryptionKey; set => encryptionKey = value; }
        public string CustomerSystemName { get => customerSystemName; set => customerSystemName = value; }
    }
}
