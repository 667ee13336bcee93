/*
 * Stores an external encoder credential, tagged with the ExternalEncoder type ID, that reports no
 * user binding and carries a credential serial number.
 */
using System;
using System.Data.SqlClient;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeId(ExternalCredentialType.ExternalEncoder)]
	[Union]
	public class ExternalEncoderCardData : ExternalCredentialData
	{
        string cardSerialNumber;

        public ExternalEncoderCardData() { }

		protected override ExternalCredentialType Type { get { return ExternalCredentialType.ExternalEncoder; } }

        /// <summary>
        /// Always reads false, and any assigned value is discarded.
        /// </summary>
        public override bool BoundToUser
        {
            get { return getBoundToUser(); }
            set { setBoundToUser(value); }
        }

        bool getBoundToUser() { return false; }
        void setBoundToUser(bool val) { }
       

        /// <summary>
        /// Plain accessor over cardSerialNumber with no validation, so null is accepted.
        /// </summary>
        public string CredentialSerialNumber { get { return cardSerialNumber; } set { cardSerialNumber = value; } }
	}
}
