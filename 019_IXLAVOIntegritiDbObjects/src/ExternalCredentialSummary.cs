/*
 * Builds a flat summary of an external credential record and compares summaries by credential
 * kind. Create copies the card and link fields and, for biometric variants, scan quality, reader
 * type and a numeric sub-type. Equals and GetHashCode look only at type, sub-type and reader type.
 * As a result, summaries for different cards of the same kind compare equal.
 */
using System;
using System.Data.SqlClient;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.DbObjects
{
    public class ExternalCredentialSummary
    {
        public ExternalCredentialType CredentialType { get; set; }
        public int CredentialSubType { get; set; }
        public int AssociatedReaderType { get; set; }
        public Guid ExternalCredentialDataId { get; set; }
        public double ScanQuality { get; set; }
        public string CardNumber { get; set; }
        public Guid CardID { get; set; }
        public string CredentialLinkCode { get; set; }
        public ExternalCredentialData PendingSave { get; set; }
        public CredentialState? CardState { get; set; }

        public static ExternalCredentialSummary Create(ExternalCredentialData d)
        {
            // A null record yields a null summary, not an empty one.
            if (d == null)
                return null;

            // With no Card on the record, CardNumber and CardState stay null and CardID becomes
            // Guid.Empty.
            var item = new ExternalCredentialSummary
            {
                CardNumber = d.Card?.CardNumber,
                CardID = d.Card?.ID ?? Guid.Empty,
                CredentialLinkCode = d.CredentialLinkCode,
                ExternalCredentialDataId = d.ID,
                CredentialType = d.ExternalCredentialType,
                CardState = d.Card?.State,
            };

            // Records that are not biometric keep ScanQuality at 0.0 and AssociatedReaderType at
            // 0.
            if (d is BiometricCredentialData bd)
            {
                item.ScanQuality = bd.ScanQuality;
                item.AssociatedReaderType = bd.AssociatedReaderType;
            }

            // The sub-type is the finger, face model or hand enum cast to int. A record matching
            // none of these checks keeps sub-type 0.
            if (d is FingerprintCredentialData fpd)
                item.CredentialSubType = (int)fpd.AssociatedFinger;

            if (d is FaceCredentialData fad)
                item.CredentialSubType = (int)fad.FaceModel;

            if (d is HandCredentialData hcd)
                item.CredentialSubType = (int)hcd.AssociatedHand;

            return item;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a summary, including null, is unequal.
            if (!(obj is ExternalCredentialSummary creden))
                return false;

            return
                this.CredentialType == creden.CredentialType &&
                this.CredentialSubType == creden.CredentialSubType &&
                this.AssociatedReaderType == creden.AssociatedReaderType;

        }

        /// <summary>
        /// XORs exactly the three fields Equals compares, so equal summaries always produce equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return 
                this.CredentialType.GetHashCode() ^ 
                this.CredentialSubType.GetHashCode() ^ 
                this.AssociatedReaderType.GetHashCode();
        }
    }
}
