/*
 * Defines the mobile credential system entity, an integrated system whose default child is a
 * mobile credential pool. Also defines a context object that bundles a user, card, invitation code
 * and link with the pool and system they belong to. Its constructor works out the system from
 * whichever device it is given. A pool yields both the pool and its parent system, while a system
 * yields only the system.
 */
using System;
using IXLAVO.ORM.Mapping;
using System.ComponentModel.DataAnnotations;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
	[EntityDisplayName("Mobile Credential System", "Mobile Credential Systems"), TypeId(IntegratedDeviceType.MobileCredentialSystem), Union]
	public class MobileCredentialSystem : IntegratedSystem
	{
		#region Constructors

		public MobileCredentialSystem()
		{
		}

		#endregion

		#region Public Properties

		protected override IntegratedDeviceType Type
		{
			get { return IntegratedDeviceType.MobileCredentialSystem; }
		}

		public override IntegratedDeviceType DefaultChildType
		{
			get { return IntegratedDeviceType.MobileCredentialPool; }
		}

		/// <summary>
		/// The base defaults run first, so these three settings override them: users without
		/// credentials are kept, and both third-party and first-party invitations are switched on.
		/// </summary>
		protected override void Preconstructor()
		{
			base.Preconstructor();
			DeleteUsersWithNoCredentials = false;
			Send3rdPartyInvitations = true;
			Send1stPartyInvitations = true;
		}

		#endregion
	}

	[IRDisplayName("Send Mobile Credential Context")]
	public class SendMobileCredentialContext
	{
		#region Constructors

		public SendMobileCredentialContext(User associatedUser, Card associatedCard, IntegratedDevice device, string invitationCode, string invitationLink)
		{
			AssociatedUser = associatedUser;
			AssociatedCard = associatedCard;

			InvitationCode = invitationCode;
			InvitationLink = invitationLink;

			// The pool case is checked first and returns early. CredentialSystem is set with "as",
			// so it stays null when the pool's parent is not a MobileCredentialSystem.
			if(device is MobileCredentialPool mc)
			{
				CredentialPool = mc;
				CredentialSystem = mc.Parent as MobileCredentialSystem;
				return;
			}

			// Any other device type, or a null device, leaves both CredentialPool and
			// CredentialSystem null.
			if(device is MobileCredentialSystem system)
			{
				CredentialSystem = system;
			}
		}

		#endregion

		#region Public Properties
        
		[IRDisplayName("Associated User")]
		public User AssociatedUser { get; set; }

		[IRDisplayName("Associated Card")]
		public Card AssociatedCard { get; set; }

        [IRDisplayName("Mobile Credential Pool")]
		public MobileCredentialPool CredentialPool { get; set; }

        [IRDisplayName("Mobile Credential System")]
		public MobileCredentialSystem CredentialSystem { get; set; }

        [IRDisplayName("Invitation Code")]
		public string InvitationCode { get; set; }

        [IRDisplayName("Invitation Link")]
		public string InvitationLink { get; set; }

		#endregion
	}
}
