/*
 * Maps the Card credential onto the Credential table through ORM attributes, with indexes,
 * criteria interception and auditing. The CardType, CardNumber and IssueNumber setters each call
 * UpdateCardData, which has the card type's format codec rebuild the binary CardData.
 * UpdateCardNumber asks the codec to decode in the other direction. Both update methods do nothing
 * while the base reports loading, or when there is no Card Type or format. CardNumberNumeric and
 * CardDataHex are derived from stored values. PreferredDesign falls back through the last printed
 * design and the card type's design.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Integriti.Aspects;


namespace IXLAVO.Integriti.DbObjects
{
	[EntityDisplayName("Card", "Cards")]
	[Index("IX_CUserID", false, new string[] { "^TUser_ID" })]
	[Index("IX_CardData", false, new string[] { "CardData" })]
	[Index("IX_CardNumber", false, new string[] { "CardNumber", "IssueNumber" })]
	[Index("IX_CardNumberNumeric", false, new string[] { "CardNumberNumeric", "IssueNumber" })]
	[Index("IX_AutomaticCredentialExpiry", false, new string[] { "State", "Site", "LastUsed", "User" })]
	[Table(Name="Credential")]
	[InterceptCriteria(typeof(CardCriteriaInterceptor))]
	[Audit(Enabled=true)]
	[Serializable]
	public partial class Card : CredentialBase
	{
		private CardTemplate m_cardTemplate;


		private String m_nCardNumber;


		private Int16 m_nIssueNumber;


		private String m_cardSerialNumber;


		private PhotoIDDesign m_lastPrintedDesign;


		private PhotoIDDesign m_preferredPrintDesign;


		private Card m_replacementFor;


		private List<ExternalCredentialData> m_externalCredentials;


		private CloudCredentialType m_cloudCredentialType;


		private string m_cloudCredentialId;


		private string m_cloudCredentialPoolId;


		private CommunicationService m_cloudCredentialCommunicationHandler;


		private string m_cloudCredentialInvitationId;


		private string m_cloudCredentialInvitationCode;


		public Card() : base()
		{
		}
		// Starts CardData as an empty array and ExternalCredentials as an empty list, so both are
		// non-null before anything is assigned. Assigning CardData here goes straight to the
		// auto-property, so no codec runs.
		protected override void Preconstructor()
		{
			base.Preconstructor();
			this.CardData = new Byte[0];
			ExternalCredentials = new List<ExternalCredentialData>();
		}
		[ReadOnly(true)]
		[Visibility(VisLevel.Hidden)]
		[IRDisplayName("Name")]
		public override string Name
		{
			// Name mirrors CardNumber and gives an empty string when the number is null.
			get
			{
				return CardNumber ?? "";
			}
			// Assigned names are discarded; the only way to change Name is through CardNumber.
			set
			{
			}
		}
		public override string ToString()
		{
			// With a card type named "Std" and number "1234" this gives "Std.1234"; with no card
			// type it gives just "1234", and "" when the number is also null.
			return (CardType != null ? CardType.Name + "." : "") + CardNumber;
		}
		/// <summary>
		/// Property representing the CardTemplate of this Card object.
		/// </summary>
		[ManyToOne(ColumnName="CardTemplate_ID" )]
		[IRDisplayName("Card Type")]
		[IRCategory("Credential")]
		[IRDescription("The 'Card Type' that encapsulates the type of this card.")]
		[Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.AutoExpand | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
		public CardTemplate CardType
		{
			get
			{
				return m_cardTemplate;
			}
			// The field is stored before UpdateCardData runs, so the codec encodes with the new
			// type's format.
			set
			{
				m_cardTemplate = value;
				UpdateCardData();
			}
		}
		[Column]
		[IRDisplayName("CSN")]
		[IRCategory("Credential")]
		[IRDescription("The Card Serial Number associated with this card.")]
		[Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.AutoExpand | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
		public string CardSerialNumber
		{
			get
			{
				return m_cardSerialNumber;
			}
			set
			{
				m_cardSerialNumber = value;
			}
		}
		[IRDisplayName("Card Number")]
		[IRCategory("Credential")]
		[IRDescription("The Card Number associated with this card.")]
		[Column(FieldLength = 32)]
		[Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.AutoExpand | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
		public String CardNumber
		{
			get
			{
				return m_nCardNumber;
			}
			// Each new number is re-encoded into CardData straight away, unless loading or there
			// is no type or format.
			set
			{
				m_nCardNumber = value;
				UpdateCardData();
			}
		}
		/// <summary>
		/// Represents the 'Card Number' interpreted as a decimal 64 bit decimal number.
		/// 0 or &lt;null&gt; if the Card Number does not represent a numeric value.
		/// Read Only
		/// </summary>
		[Column]
		[LoadOnly]
		[ReadOnly(true)]
		[IRDisplayName("Card Number Numeric")]
		[IRDescription("Represents the 'Card Number' interpreted as a decimal 64 bit decimal number.\n 0 or <null> if the Card Number does not represent a numeric value.\nRead Only")]
		[IRCategory("Advanced")]
		public Int64 CardNumberNumeric
		{
			// Parsed with Int64.TryParse under the current culture, so surrounding whitespace and
			// a leading sign are accepted. For example, "00123" gives 123, while "12A", null, or a
			// number beyond the Int64 range gives 0.
			get
			{
				Int64 num;
				if(!Int64.TryParse(CardNumber, out num))
				{
					num = 0L;
				}
				return num;
			}
			// Values written to this property are ignored; the getter always recomputes from
			// CardNumber.
			set
			{
			}
		}
		[Column]
		[IRDisplayName("Card Issue Number")]
		[IRCategory("Credential")]
		[IRDescription("Card_Issue_Number_Desc")]
		[Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.AutoExpand | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
		public Int16 IssueNumber
		{
			get
			{
				return m_nIssueNumber;
			}
			// The issue number is part of what the codec encodes, so it is re-encoded the same way
			// as CardNumber.
			set
			{
				m_nIssueNumber = value;
				UpdateCardData();
			}
		}
		// Setting this directly runs no codec, so CardNumber is not updated unless
		// UpdateCardNumber is called afterwards.
		[Column(FieldType=DbType.Binary)]
		public byte[] CardData
		{
			get;
			set;
		}
		/// <summary>
		/// The internal representation of the Card Number in the controller.
		/// </summary>
		[ReadOnly(true)]
		[IRDisplayName("Card Data (Hex)")]
		[IRCategory("Credential")]
		[IRDescription("The internal representation of the Card Number in the controller.")]
		[Visibility((VisLevel.InGrid | (VisLevel.InPropertyGrid | (VisLevel.InWebInterface | (VisLevel.Filter)))))]
		public string CardDataHex
		{
			get
			{
				// A null CardData is shown as the hex of an empty array.
				return HexConverter.ToHex(CardData ?? new Byte[0]);
			}
			set
			{
				// A null value becomes an empty string and then an empty array. CardNumber is left
				// unchanged.
				CardData = HexConverter.FromHex(value ?? "");
			}
		}
		[ManyToOne(ColumnName="PhotoIDDesign_ID", CascadeDelete=CascadeType.Cascade, CascadeUpdate=CascadeType.Cascade)]
		public PhotoIDDesign LastPrintedDesign
		{
			get
			{
				return m_lastPrintedDesign;
			}
			set
			{
				m_lastPrintedDesign = value;
			}
		}
		/// <summary>
		/// The design that will be used the next time this credential is printed. 
		/// By default this will be LastPrintedDesign, or else CardType.AssociatedDesign, until setting PreferredDesign.
		/// 
		/// When a design is preferred, it will be used by default even if this card is 
		/// visually designed to be printed by another design.  
		/// </summary>
		public PhotoIDDesign PreferredDesign
		{
			get
			{
				// Fallback order: explicit preference, then last printed design, then the card
				// type's associated design, otherwise null.
				if(m_preferredPrintDesign != null)
					return m_preferredPrintDesign;
				if(LastPrintedDesign != null)
					return LastPrintedDesign;
				if(CardType != null)
					return CardType.AssociatedDesign;
				return null;
			}
			set
			{
				// Assigning null clears the explicit preference, so the getter goes back to the
				// fallback chain.
				m_preferredPrintDesign = value;
			}
		}
		[IRDisplayName("Replacement For")]
		[IRCategory("Association")]
		[IRDescription("The Credential that this Credential is replacing")]
		[ManyToOne(ColumnName="ReplacementFor_ID")]
		public Card ReplacementFor
		{
			get
			{
				return m_replacementFor;
			}
			set
			{
				m_replacementFor = value;
			}
		}
		// Child rows are linked through their Credential_ID column, and cascade deletes and
		// updates follow this card.
		[OneToMany(ColumnName="Credential_ID", CascadeDelete=CascadeType.Cascade, CascadeUpdate=CascadeType.Cascade)]
		[Composition()]
		public List<ExternalCredentialData> ExternalCredentials
		{
			get
			{
				return m_externalCredentials;
			}
			set
			{
				m_externalCredentials = value;
			}
		}
		// When this is zero, IsPropertyVisible hides this property and the five other cloud
		// credential properties.
		[ReadOnly(true)]
		[Column()]
		[IRDisplayName("Cloud Credential Type")]
		[IRCategory("Cloud Credentials")]
		[IRDescription("NOTE: Only relevant for Cloud Credentials.\nThe Type of Cloud Credential service this Credential is tied to.")]
		[Obsolete]
		public CloudCredentialType CloudCredentialType
		{
			get
			{
				return m_cloudCredentialType;
			}
			set
			{
				m_cloudCredentialType = value;
			}
		}
		[Column()]
		[IRDisplayName("Cloud Credential Id")]
		[IRCategory("Cloud Credentials")]
		[IRDescription("NOTE: Only relevant for Cloud Credentials.\nThe Id of this Credential in the Cloud Credential system.")]
		[Obsolete]
		public string CloudCredentialId
		{
			get
			{
				return m_cloudCredentialId;
			}
			set
			{
				m_cloudCredentialId = value;
			}
		}
		[Column()]
		[IRDisplayName("Cloud Credential Pool Id")]
		[IRCategory("Cloud Credentials")]
		[IRDescription("NOTE: Only relevant for Cloud Credentials.\nThe Pool Id of this Credential in the Cloud Credential system.")]
		[Obsolete]
		public string CloudCredentialPoolId
		{
			get
			{
				return m_cloudCredentialPoolId;
			}
			set
			{
				m_cloudCredentialPoolId = value;
			}
		}
		[ManyToOne(ColumnName="CommunicationService_ID", CascadeDelete=CascadeType.Cascade)]
		[ReadOnly(true)]
		[IRDisplayName("Cloud Credential Communication Handler")]
		[IRCategory("Cloud Credentials")]
		[IRDescription("NOTE: Only relevant for Cloud Credentials.\nThe Communication Handler this Cloud Credential's pool is managed by.")]
		[Obsolete]
		public CommunicationService CloudCredentialCommunicationHandler
		{
			get
			{
				return m_cloudCredentialCommunicationHandler;
			}
			set
			{
				m_cloudCredentialCommunicationHandler = value;
			}
		}
		[IRDisplayName("Cloud Credential Invitation Id")]
		[IRCategory("Cloud Credentials")]
		[IRDescription("NOTE: Only relevant for Cloud Credentials.\nThe id of the invitation generated for this Credential")]
		[Column()]
		[Obsolete]
		public string CloudCredentialInvitationId
		{
			get
			{
				return m_cloudCredentialInvitationId;
			}
			set
			{
				m_cloudCredentialInvitationId = value;
			}
		}
		[Column()]
		[IRDisplayName("Cloud Credential Invitation Code")]
		[IRCategory("Cloud Credentials")]
		[IRDescription("NOTE: Only relevant for Cloud Credentials.\nThe invitation code generated for this Credential")]
		[Obsolete]
		public string CloudCredentialInvitationCode
		{
			get
			{
				return m_cloudCredentialInvitationCode;
			}
			set
			{
				m_cloudCredentialInvitationCode = value;
			}
		}
		// Decodes CardData back into this card's fields through the codec's FromCardData, passing
		// the format, card type and this card.
		public void UpdateCardNumber()
		{
			// While the base reports loading, neither direction is converted, so loaded values
			// stay as stored.
			if(base.IsLoading())
				return;
			// Without a Card Type or format there is no codec, and CardData and CardNumber are
			// left as they are.
			if(CardType == null || CardType.Format == null)
				return;
			CardType.Format.Codec.FromCardData(CardType.Format, CardType, this);
		}
		// Called by the CardType, CardNumber and IssueNumber setters. It can also be called
		// directly to re-encode after other fields change.
		public void UpdateCardData()
		{
			if(base.IsLoading())
				return;
			if(CardType == null || CardType.Format == null)
				return;
			// The codec receives this card and writes its encoded form, with the format and card
			// type as context.
			CardType.Format.Codec.ToCardData(CardType.Format, CardType, this);
		}
	}
}
