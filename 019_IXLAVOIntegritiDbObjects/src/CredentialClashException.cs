namespace IXLAVO.Integriti.DbObjects
{
    using System;

    /// <summary>
    /// Raised when saving a user or credential would give a code, card number or RF serial number
    /// that another record already holds; names what clashed, the clashing credential and its user.
    /// </summary>
    [Serializable]
    public class CredentialClashException : Exception
    {
        public enum ClashTypes
        {
            CredentialCode,
            CardNumber,
            RfSerialNumber,
        }

        public CredentialClashException(ClashTypes clashType, CredentialBase clashObject, User clashUser, string message)
            : base(message)
        {
            ClashType = clashType;
            ClashObject = clashObject;
            ClashUser = clashUser;
        }

        public ClashTypes ClashType { get; }

        public CredentialBase ClashObject { get; }

        public User ClashUser { get; }
    }
}
