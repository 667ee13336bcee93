/*
 * Defines a persisted lift-type entity that holds one set of settings for entry and a matching set
 * for exit. Each set has dual-user, mask-forced, anti-passback, button mode, area-disarm and
 * credential-mode values, plus six flags for which credential kinds are accepted. The ORM maps the
 * properties marked Column, and the translation attributes supply the text an editor shows for
 * them. Both constructors switch on all twelve accept flags, so a new lift type accepts every
 * credential kind until someone changes it. Equality and hashing use only the inherited ID.
 * IsPropertyVisible hides each direction's accept flags unless that direction's credential mode is
 * Single, Dual or Triple.
 */
using System;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using PostSharp.Extensibility;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// TypeId here and the EntityType override below both use EntityType.LiftType. Changing one
	/// without the other leaves the mapping id and the entity's reported type out of step.
	/// </summary>
	[Serializable]
	[IXLAVO.ORM.Mapping.TypeId(EntityType.LiftType)]
	[IXLAVO.Util.Translation.EntityDisplayName("Lift Type", "Lift Types")]
	[Table]
	public class LiftType : GlobalEntity, IDynamicPropertyVisibility
	{
		/// <summary>
		/// Sets all twelve accept flags to true. The other bool settings stay false and the enum
		/// settings keep their default values, so only the accept flags start switched on.
		/// </summary>
		public LiftType()
		{
			this.EntryAcceptCardCredential          = true;
			this.EntryAcceptPinCredential           = true;
			this.EntryAcceptLicensePlateCredential  = true;
			this.EntryAcceptFaceBiometricCredential = true;
			this.EntryAcceptHandBiometricCredential = true;
			this.EntryAcceptEyeBiometricCredential  = true;

			this.ExitAcceptCardCredential           = true;
			this.ExitAcceptPinCredential            = true;
			this.ExitAcceptLicensePlateCredential   = true;
			this.ExitAcceptFaceBiometricCredential  = true;
			this.ExitAcceptHandBiometricCredential  = true;
			this.ExitAcceptEyeBiometricCredential   = true;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the twelve accept defaults are applied
		/// before Number is assigned.
		/// </summary>
		public LiftType(int number) : this()
		{
			this.Number = number;
		}

		#region Entry Lift Type Properties
		
		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Dual User")]
		[IXLAVO.Util.Translation.IRDescription("Select if two users are required for door entry")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryDualUser { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Mask Forced Mode")]
		[IXLAVO.Util.Translation.IRDescription("When selected, Rex/ren is used to mask door forced, not unlock door.\r\nDoor forced will be suppressed for half the DOTL time.")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryMaskForcedMode { get; set; }

		/// <summary>
		/// An enum value stored through the ORM column. Its meaning is carried by the
		/// AntiPassbackMode type, not by any logic in this class.
		/// </summary>
		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Anti-Passback Mode")]
		[IXLAVO.Util.Translation.IRDescription("Select the Anti-Passback mode for entry.")]
		[IXLAVO.ORM.Mapping.Column]
		public AntiPassbackMode EntryAntiPassbackMode { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Entry Button Mode")]
		[IXLAVO.Util.Translation.IRDescription("Defines Entry button operation.")]
		[IXLAVO.ORM.Mapping.Column]
		public ButtonModes EntryButtonMode { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Disarm Door Entry Area")]
		[IXLAVO.Util.Translation.IRDescription("Disarm door entry area on entry if permissions allow")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryDoorAreaOff { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Disarm User Area")]
		[IXLAVO.Util.Translation.IRDescription("Disarm user area on entry if permissions allow")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryUserAreaOff { get; set; }

		/// <summary>
		/// Besides being stored, this value decides in IsPropertyVisible whether the six
		/// EntryAccept flags are shown. Only SingleCredential, DualCredential and TripleCredential
		/// reveal them.
		/// </summary>
		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Credential Mode")]
		[IXLAVO.Util.Translation.IRDescription("Select the credential mode for entry:\r\n\r\nNone - No credential requirement.\r\nCredential Only - Credential must be used.\r\nPIN Only - PIN Code must be used.\r\nCredential/PIN - Credential or PIN code may be used.\r\nCredential + PIN - User’s Credential must be followed by the User’s PIN Code.\r\nSingle Credential - A single credential of the types specified may be used.\r\nDual Credential - Two types of the chosen credential types must be used.\r\nTriple Credential - Three of the chosen credential types must be used.\r\n\r\nCredentials are specified by selecting Single Dual or Triple Credential Authentication options, then editing the 'Entry Accept' options in this Lift Type\r\n\r\nUsing the Single/Dual/Triple Credential Modes will not allow for offline access. It also prevents the use of PIN Device programming on associated readers (ie. using a keypad as a PIN entry device on the reader).")]
		[IXLAVO.ORM.Mapping.Column]
		public CredentialModes EntryCredentialMode { get; set; }

		/// <summary>
		/// Defaults to true from the constructor, as do the five Entry flags that follow. The value
		/// stays stored even while IsPropertyVisible hides it because the entry credential mode is
		/// not Single, Dual or Triple.
		/// </summary>
		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Accept Card Credential")]
		[IXLAVO.Util.Translation.IRDescription("If checked, Card Credentials will be accepted for entry to this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryAcceptCardCredential { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Accept PIN")]
		[IXLAVO.Util.Translation.IRDescription("If checked, PIN will be accepted for entry to this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryAcceptPinCredential { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Accept License Plate Credential")]
		[IXLAVO.Util.Translation.IRDescription("If checked, License Plate Credentials will be accepted for entry to this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryAcceptLicensePlateCredential { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Accept Face Biometric Credential")]
		[IXLAVO.Util.Translation.IRDescription("If checked, Face Biometric Credentials will be accepted for entry to this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryAcceptFaceBiometricCredential { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Accept Hand Biometric Credential")]
		[IXLAVO.Util.Translation.IRDescription("If checked, Finger, Hand or Palm Biometric Credentials will be accepted for entry to this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryAcceptHandBiometricCredential { get; set; }

		[IXLAVO.Util.Translation.IRCategory("Entry")]
		[IXLAVO.Util.Translation.IRDisplayName("Accept Eye Biometric Credential")]
		[IXLAVO.Util.Translation.IRDescription("If checked, Eye Biometric Credentials will be accepted for entry to this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool EntryAcceptEyeBiometricCredential { get; set; }

		#endregion

		#region Exit Lift Type Properties

		/// <summary>
		/// The exit properties carry only an IRDescription attribute, with no IRCategory or
		/// IRDisplayName as the entry ones have.
		/// </summary>
		[IXLAVO.Util.Translation.IRDescription("Select if two users are required for door exit")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitDualUser { get; set; }

		[IXLAVO.Util.Translation.IRDescription("When selected, Rex/ren is used to mask door forced, not unlock door.\r\nDoor forced will be suppressed for half the DOTL time.")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitMaskForcedMode { get; set; }

		[IXLAVO.Util.Translation.IRDescription("Select the Anti-Passback mode for exit.")]
		[IXLAVO.ORM.Mapping.Column]
		public AntiPassbackMode ExitAntiPassbackMode { get; set; }

		[IXLAVO.Util.Translation.IRDescription("Defines Exit button operation.")]
		[IXLAVO.ORM.Mapping.Column]
		public ButtonModes ExitButtonMode { get; set; }

		[IXLAVO.Util.Translation.IRDescription("Disarm door exit area on exit if permissions allow")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitDoorAreaOff { get; set; }

		[IXLAVO.Util.Translation.IRDescription("Disarm user area on exit if permissions allow")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitUserAreaOff { get; set; }

		/// <summary>
		/// This value controls the visibility of the six ExitAccept flags in IsPropertyVisible,
		/// independently of EntryCredentialMode.
		/// </summary>
		[IXLAVO.Util.Translation.IRDescription("Select the credential mode for entry:\r\n\r\nNone - No credential requirement.\r\nCredential Only - Credential must be used.\r\nPIN Only - PIN Code must be used.\r\nCredential / PIN - Credential or PIN code may be used.\r\nCredential + PIN - User’s Credential must be followed by the User’s PIN Code.\r\nSingle Credential - A single credential of the types specified may be used.\r\nDual Credential - Two types of the chosen credential types must be used.\r\nTriple Credential - Three of the chosen credential types must be used.\r\n\r\nCredentials are specified by selecting Single, Dual or Triple Credential options, then editing the 'Exit Accept' options in this Lift Type\r\n\r\nUsing the Single/Dual/Triple Credential Modes will not allow for offline access. It also prevents the use of PIN Device programming on associated readers (ie. using a keypad as a PIN entry device on the reader).")]
		[IXLAVO.ORM.Mapping.Column]
		public CredentialModes ExitCredentialMode { get; set; }

		/// <summary>
		/// Defaults to true from the constructor, as do the five Exit flags that follow. It is
		/// shown only when ExitCredentialMode is Single, Dual or Triple credential.
		/// </summary>
		[IXLAVO.Util.Translation.IRDescription("If checked, Card Credentials will be accepted for exiting this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitAcceptCardCredential { get; set; }

		[IXLAVO.Util.Translation.IRDescription("If checked, PIN will be accepted for exiting this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitAcceptPinCredential { get; set; }

		[IXLAVO.Util.Translation.IRDescription("If checked, License Plate Credentials will be accepted for exiting this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitAcceptLicensePlateCredential { get; set; }

		[IXLAVO.Util.Translation.IRDescription("If checked, Face Biometric Credentials will be accepted for exiting this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitAcceptFaceBiometricCredential { get; set; }

		[IXLAVO.Util.Translation.IRDescription("If checked, Finger, Hand or Palm Biometric Credentials will be accepted for exiting this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitAcceptHandBiometricCredential { get; set; }

		[IXLAVO.Util.Translation.IRDescription("If checked, Eye Biometric Credentials will be accepted for exiting this Lift Type")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ExitAcceptEyeBiometricCredential { get; set; }
		#endregion
		
		/// <summary>
		/// A fixed value that does not depend on any instance state.
		/// </summary>
		protected override EntityType EntityType
		{
			get { return EntityType.LiftType; }
		}

		/// <summary>
		/// A null or any object that is not a LiftType gives false. Otherwise only the IDs are
		/// compared, so two instances with the same ID but different entry or exit settings count
		/// as equal. A subclass instance with a matching ID also passes the 'as' cast.
		/// </summary>
		public override bool Equals(object obj)
		{
			LiftType c = obj as LiftType;
			if(c == null) return false;

			return this.ID.Equals(c.ID);
		}

		/// <summary>
		/// Built from ID alone to stay consistent with Equals. An instance whose ID changes while
		/// it sits in a hashed collection will no longer be found under its old bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ID.GetHashCode();
		}

		/// <summary>
		/// Matches exact, case-sensitive property names, and each direction is judged only by its
		/// own credential mode. Example: with EntryCredentialMode set to DualCredential and
		/// ExitCredentialMode set to another mode, "EntryAcceptPinCredential" returns true and
		/// "ExitAcceptPinCredential" returns false.
		/// </summary>
		public bool IsPropertyVisible(string propertyName)
		{
			switch(propertyName)
			{
				// These six names share one result, because each Entry accept flag depends on the
				// same entry credential mode.
				case "EntryAcceptCardCredential":
				case "EntryAcceptPinCredential":
				case "EntryAcceptLicensePlateCredential":
				case "EntryAcceptEyeBiometricCredential":
				case "EntryAcceptFaceBiometricCredential":
				case "EntryAcceptHandBiometricCredential":
					// Any other entry credential mode hides the accept flags, since only the
					// Single, Dual and Triple modes draw on the chosen credential types.
					return (this.EntryCredentialMode == CredentialModes.SingleCredential || this.EntryCredentialMode == CredentialModes.DualCredential || this.EntryCredentialMode == CredentialModes.TripleCredential);

				// The order of the names differs from the entry group, but the same six credential
				// kinds are covered.
				case "ExitAcceptCardCredential":
				case "ExitAcceptFaceBiometricCredential":
				case "ExitAcceptHandBiometricCredential":
				case "ExitAcceptPinCredential":
				case "ExitAcceptLicensePlateCredential":
				case "ExitAcceptEyeBiometricCredential":
					// Mirrors the entry rule but reads ExitCredentialMode, so entry and exit
					// visibility can differ for the same instance.
					return (this.ExitCredentialMode == CredentialModes.SingleCredential || this.ExitCredentialMode == CredentialModes.DualCredential || this.ExitCredentialMode == CredentialModes.TripleCredential);

				// Every other property name, including a misspelled one or null, is visible. A new
				// accept flag added to this class stays visible regardless of credential mode
				// unless it is listed above.
				default:
					return true;
			}
		}
	}
}
