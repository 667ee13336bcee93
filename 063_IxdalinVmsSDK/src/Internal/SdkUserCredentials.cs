/*
 * Holds a login name and password that are encrypted with AesEncryption in the constructor. They
 * are serialized through ISerializable under two fixed entry names. Serialization writes and reads
 * the already-encrypted strings as they are; nothing here decrypts them.
 */
using System;
using System.Runtime.Serialization;

namespace Ixdalin.Vms.SDK.Internal
{
    [Serializable]
    internal sealed class SdkUserCredentials : ISerializable
    {
        public string LoginName;
        public string Password;

        private const string Dummy1 = "Value1";
        private const string Dummy2 = "Value2";

        public SdkUserCredentials(string user, string password)
        {
            // Null inputs become empty strings before encryption.
            this.Password = this.Encrypt(password ?? string.Empty);
            this.LoginName = this.Encrypt(user ?? string.Empty);
        }

        public SdkUserCredentials(SerializationInfo info, StreamingContext context)
        {
            // If either entry is missing or unreadable, both fields are reset to null before the
            // exception is rethrown.
            try
            {
                this.LoginName = info.GetValue(Dummy1, typeof(string)).ToString();
                this.Password = info.GetValue(Dummy2, typeof(string)).ToString();
            }
            catch (Exception)
            {
                this.LoginName = null;
                this.Password = null;
                throw;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(Dummy1, this.LoginName);
            info.AddValue(Dummy2, this.Password);
        }

        public static string GetKey() => "<CREDENTIAL_ENCRYPTION_KEY>";

        private string Encrypt(string stringToEncrypt)
        {
            return AesEncryption.Instance.Encrypt(stringToEncrypt, GetKey());
        }
    }
}
