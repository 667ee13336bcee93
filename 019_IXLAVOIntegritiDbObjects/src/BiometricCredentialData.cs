/*
 * Base for biometric credentials, each bound to a user with a reader type and scan quality; a
 * duplicate needs the base match plus equal type and reader type.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	public abstract class BiometricCredentialData : ExternalCredentialData
	{
		/// <summary>
		/// Returns a fresh set on each read, so changes by a caller stay local.
		/// </summary>
		public static HashSet<ExternalCredentialType> BiometricCredentialTypes => new HashSet<ExternalCredentialType>
		{
			ExternalCredentialType.Fingerprint,
			ExternalCredentialType.Face,
			ExternalCredentialType.Hand
		};

		protected BiometricCredentialData()
		{
		}

		public override bool BoundToUser
		{
			get => true;
			// Assignments are discarded, keeping BoundToUser true.
			set { }
		}

		[IRDisplayName("Associated Reader Type")]
		[Column]
		public int AssociatedReaderType { get; set; }

		[Column]
		public double ScanQuality { get; set; }

		public override bool WouldBeDuplicate(ExternalCredentialData other)
		{
			if (base.WouldBeDuplicate(other))
				if (other is BiometricCredentialData otherBio)
				{
					if (otherBio.Type == Type)
						return otherBio.AssociatedReaderType == AssociatedReaderType;
				}

			return false;
		}
	}
}
