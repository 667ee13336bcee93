/*
 * Hand credential that adds the associated hand; another credential duplicates it only if the
 * biometric check passes and it is a hand credential for the same hand.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeId(ExternalCredentialType.Hand)]
	[Union]
	public class HandCredentialData : BiometricCredentialData
	{
		public HandCredentialData()
		{
		}

		protected override ExternalCredentialType Type => ExternalCredentialType.Hand;

		[Column] public HandType AssociatedHand { get; set; }

		public override bool WouldBeDuplicate(ExternalCredentialData other)
		{
			if (base.WouldBeDuplicate(other))
				if (other is HandCredentialData otherBio)
					return otherBio.AssociatedHand == AssociatedHand;

			return false;
		}
	}
}
