/*
 * Fingerprint credential that adds the associated finger; another credential counts as its
 * duplicate only when the biometric check passes and it is a fingerprint on the same finger.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeId(ExternalCredentialType.Fingerprint)]
	[Union]
	public class FingerprintCredentialData : BiometricCredentialData
	{
		public FingerprintCredentialData()
		{
		}

		protected override ExternalCredentialType Type => ExternalCredentialType.Fingerprint;

		[Column] public FingerType AssociatedFinger { get; set; }

		public override bool WouldBeDuplicate(ExternalCredentialData other)
		{
			if (base.WouldBeDuplicate(other))
				if (other is FingerprintCredentialData otherBio)
					return otherBio.AssociatedFinger == AssociatedFinger;

			return false;
		}
	}
}
