/*
 * Holds the stored, editable settings for the Veldadex1K elevator integration service: MQTT
 * listener values, the AK API base URL, review-logger and user-sync switches, controller
 * relationship lists, and string properties naming custom fields on Users, Card Templates,
 * Permission Groups and Lift Cars. IR attributes give each property its label, category and often
 * a description, and CustomFieldIdentifier gives each custom field its editor type, entity type
 * and defaults. The card codec is an object at runtime but is XML-serialised through a separate
 * TypedIdentifier property. IsPropertyVisible reports every property as visible.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using Veldadex1KObjectControllerAssociations = IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations;

namespace IXLAVO.Integriti.Common.Communication
{
	public partial class Veldadex1KElevatorIntegrationServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
	{
		#region Universal Configuration

		/// <summary>
		/// Port for listening for MQTT Events.
		/// </summary>
		[IRDisplayName("MQTT Event Port")]
		[IRCategory("Basic Configuration")]
		public int MQTTEventPort { get; set; } = 8893;

		/// <summary>
		/// ID for the MQTTClient
		/// </summary>
		[IRCategory("Basic Configuration")]
		[IRDisplayName("MQTT Client ID")]
		public string MQTTClientID { get; set; } = "Integriti-VELDADEX-Integration";

		/// <summary>
		/// VELDADEX AK API Base URL.
		/// </summary>
		[IRDisplayName("VELDADEX AK API URL")]
		[IRCategory("Basic Configuration")]
		[IRDescription("Enter the URL of the VELDADEX Access Control Integration API")]
		public string AKapi_BaseURL { get; set; }

        /// <summary>
        /// Defaults to 500 milliseconds. It sits in the Universal Configuration region but is filed
        /// under the User Sync Configuration category, and the Visibility attribute marks it
        /// invisible.
        /// </summary>
        [Visibility(VisLevel.invisible)]
		[IRCategory("User Sync Configuration")]
		[IRDisplayName("Ping Timeout (milliseconds)")]
		[IRDescription("Enter Ping Timeout in milliseconds. This will define the timeout length on the ping request being sent.")]
		public int PingTimeoutMs { get; set; } = 500;

		#endregion

		#region Review Logger Configuration

		/// <summary>
		/// Defaults to true, so the review logger is on for a new settings object, whereas every
		/// other bool property in this class defaults to false.
		/// </summary>
		[IRCategory("Review Logger Configuration")]
		[IRDisplayName("Enable Review Logger")]
		public bool ReviewLogger_Enabled { get; set; } = true;

		#endregion

		#region User Sync Configuration

		/// <summary>
		/// Has no initializer, so user sync starts disabled and must be switched on explicitly.
		/// </summary>
		[IRCategory("User Sync Configuration")]
		[IRDisplayName("Enable User Sync")]
		public bool UserSync_Enabled { get; set; }

		/// <summary>
		/// Defaults to false; per its description, turning it on means each synced User needs a
		/// Security PIN.
		/// </summary>
		[IRDescription("Set to true to enable synchronising User PIN to the VELDADEX system. If enabled, the Security PIN of a User is required")]
		[IRDisplayName("Sync User PIN")]
		[IRCategory("User Sync Configuration")]
		public bool UserSync_SyncPIN { get; set; }

		/// <summary>
		/// XmlIgnore makes XmlSerializer skip this object-valued property. The setter mirrors each
		/// assignment into CardCodecSerialized, and that property is what gets written out.
		/// </summary>
		[IRDisplayName("Card Codec")]
		[IRDescription("Customize the card data sent to VELDADEX with Users.")]
		[IRCategory("User Sync Configuration")]
		[XmlIgnore]
		public CustomEnhancement UserSync_CardCodec
		{
			get { return _cardCoded; }
			set
			{
				_cardCoded = value;
				// Assigning null also clears CardCodecSerialized. Otherwise the identifier pairs
				// the codec's runtime type with its GetIdentity() value; a subclass instance is
				// recorded under the subclass type, not CustomEnhancement.
				CardCodecSerialized = _cardCoded == null ? null : new ORM.TypedIdentifier(_cardCoded.GetType(), _cardCoded.GetIdentity());
			}
		}

		/// <summary>
		/// XmlSerializer writes this property because it is public with a getter and setter.
		/// Setting it directly does not touch _cardCoded, so UserSync_CardCodec only returns values
		/// assigned through its own setter.
		/// </summary>
		public ORM.TypedIdentifier CardCodecSerialized { get; set; }

		/// <summary>
		/// Starts as an empty list rather than null, so entries can be added without a null check.
		/// ListExpandableObjectConverter is named as its TypeConverter.
		/// </summary>
		[IRDescription("A list of relationships between Controllers and VELDADEX Groups. Specify any wanted relationships between a Controller and a VELDADEX Group of choice in this List.")]
		[TypeConverter(typeof(ListExpandableObjectConverter))]
		[IRCategory("VELDADEX Associated Objects Configuration")]
		[IRDisplayName("Controllers on VELDADEX Groups")]
		public List<Veldadex1KObjectControllerAssociations.VeldadexGroupControllerRelationship> ControllerVELDADEXGroupRelationships { get; set; } = new List<Veldadex1KObjectControllerAssociations.VeldadexGroupControllerRelationship>();

		/// <summary>
		/// Follows the same pattern as the group relationships: a non-null empty list by default
		/// and the same converter, but holding access-block relationships.
		/// </summary>
		[IRDisplayName("Controllers on VELDADEX Access Blocks")]
		[IRDescription("A list of relationships between Controllers and VELDADEX Access Blocks. Specify any wanted relationships between a Controller and a VELDADEX Access Block of choice in this List.")]
		[TypeConverter(typeof(ListExpandableObjectConverter))]
		[IRCategory("VELDADEX Associated Objects Configuration")]
		public List<Veldadex1KObjectControllerAssociations.VeldadexAccessBlockControllerRelationship> ControllerVELDADEXAccessBlockRelationships { get; set; } = new List<Veldadex1KObjectControllerAssociations.VeldadexAccessBlockControllerRelationship>();

		#endregion 

		#region Custom Field Configuration

		/// <summary>
		/// Each custom-field property from here on is a string naming a custom field, with no
		/// initializer, so it is null until one is chosen. CustomFieldIdentifier describes the
		/// field itself: here, a Text field on User with default name VELDADEX Phone Number in
		/// category VELDADEX 1000.
		/// </summary>
		[IRDisplayName("VELDADEX Person Phone Number"),
		IRDescription("Select a VELDADEX person phone number custom field or create a new one."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.Text,
			EntityType = typeof(User),
			DefaultName = "VELDADEX Phone Number",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "Phone Number of the VELDADEX Person. This is required if VELDADEX Mobile Experience is enabled.")]
		public string VeldadexCF_PhoneNumber { get; set; }

		/// <summary>
		/// Has the same shape as the phone number field, a Text field on User. The attribute
		/// arguments appear in a different order, which has no effect because they are named.
		/// </summary>
		[IRDisplayName("VELDADEX Person Email Address"),
		IRDescription("Select a VELDADEX Person email address custom field or create a new one."),
		CustomFieldIdentifier(CustomFieldEditorType.Text,
			EntityType = typeof(User),
			DefaultName = "VELDADEX Email",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "Email Address of the VELDADEX Person. This is required if VELDADEX Mobile Experience is enabled."),
		IRCategory("VELDADEX Custom Fields")]
		public string VeldadexCF_Email { get; set; }

		/// <summary>
		/// Unlike the Text fields above, this is an EntityLink field on User; its default
		/// description asks for a Lift Floor.
		/// </summary>
		[IRDisplayName("VELDADEX Person Home Floor"),
		IRDescription("Custom field name for the VELDADEX Person Home Floor. Select a User Entity Link custom field or create a new one."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.EntityLink,
			EntityType = typeof(User),
			DefaultName = "VELDADEX Person Home Floor",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "Home Floor for VELDADEX Person. Select a Lift Floor.")]
		public string VeldadexCF_VeldadexUserHomeFloor { get; set; }

		/// <summary>
		/// Backing field for UserSync_CardCodec, written only by that property's setter. Being
		/// private, it is not serialised by XmlSerializer.
		/// </summary>
		private CustomEnhancement _cardCoded;

		/// <summary>
		/// This is a ComboTextList field attached to CardTemplate rather than User, so the chosen
		/// media type is set per template.
		/// </summary>
		[IRDisplayName("VELDADEX Media Type"),
		IRDescription("Custom field name for the VELDADEX Media Type. Select a Media Type for the Card Template to ensure all credentials using this Card Template will be of selected Media Type in VELDADEX."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.ComboTextList,
			EntityType = typeof(CardTemplate),
			DefaultName = "VELDADEX Media Type",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "Media Type for VELDADEX User's Media. Select a value from dropdown.")]
		public string VeldadexCF_VeldadexMediaType { get; set; }

		/// <summary>
		/// Defaults to false; its description marks it as for testing only.
		/// </summary>
		[IRCategory("Connection Settings"),
		IRDescription("\nFOR TESTING ONLY"),
		IRDisplayName("Use Locally Installed Certificates")]
		public bool UseLocallyInstalledCertificates { get; set; }

		/// <summary>
		/// The property is a string even though the field it names is Boolean. That field is on
		/// User and declares a default value of false.
		/// </summary>
		[IRDisplayName("VELDADEX Mobile Experience Enabled"),
		IRDescription("Custom field name for identifying if a user will have the VELDADEX Mobile Experience enabled for them."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.Boolean,
			EntityType = typeof(User),
			DefaultName = "VELDADEX Mobile Experience",
			DefaultCategory = "VELDADEX 1000",
			DefaultValue = false,
			DefaultDescription = "When this field is checked, the VELDADEX Mobile Experience will be enabled for the user.")]
		public string VeldadexCF_VeldadexMobiEx { get; set; }


		/// <summary>
		/// Like the media type, this is a ComboTextList field on CardTemplate; per its description,
		/// it holds the company code used with requests.
		/// </summary>
		[IRDisplayName("VELDADEX Company Code"),
		IRDescription("Custom Field containing VELDADEX Company Code for the Integration to use with any requests."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.ComboTextList,
			EntityType = typeof(CardTemplate),
			DefaultName = "VELDADEX Company Code",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "Company Code used for any VELDADEX Requests being made.")]
		public string VeldadexCF_CompanyCode { get; set; }

		/// <summary>
		/// This is an EntityLink field on PermissionGroup. Per its default description, the linked
		/// Time Period applies when a User has direct access to the group.
		/// </summary>
		[IRDisplayName("VELDADEX Profile Validity Time"),
		IRDescription("Custom Field used to assign a 'Validity Time' to a VELDADEX 1000 'Profile' created from Permission Groups."),
		IRCategory("VELDADEX Custom Fields"), CustomFieldIdentifier(CustomFieldEditorType.EntityLink,
			EntityType = typeof(PermissionGroup),
			DefaultName = "VELDADEX Profile Validity Time",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "When set, this Time Period will be applied to permissions given by this Permission Group when a User has direct access to it.")]
		public string VeldadexCF_ProfileValidityTime { get; set; }

		/// <summary>
		/// Name of the custom field in Integriti that will represent what kind of Veldadex 'Permission Container' 
		/// is being built.
		/// </summary>
		[IRDisplayName("VELDADEX 1000 Permission Type"),
		IRDescription("Custom Field used to indicate what kind of VELDADEX Permission container the Permission Group will be: 'Profile', 'Access Right' or 'Public Access Right'"),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.ComboTextList,
			EntityType = typeof(PermissionGroup),
			DefaultName = "VELDADEX Access Right: Permission Type",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "Select the type of VELDADEX 1000 Permission object this Permission Group represents: 'Profile', 'Access Right' or 'Public Access Right'.")
		]
		public string VeldadexCF_PermissionGroup_PermissionType { get; set; }

		/// <summary>
		/// Custom Field name for the Direct Call flag.
		/// </summary>
		[IRDisplayName("VELDADEX 1000 Access Right 'Direct Call' Flag"),
		IRDescription("Custom Field used to indicate if a Permission Group sync'd to VELDADEX 1000 should have the 'Direct Call' flag set."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.Boolean,
			EntityType = typeof(PermissionGroup),
			DefaultName = "VELDADEX Access Right: Can Make 'Direct Call'",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "If set, this Access Right belonging to a Person will give them the ability to make 'Direct' calls using permitted objects.")
		]
		public string KONECF_AccessRight_DirectCallEnabled { get; set; }
		/// <summary>
		/// Custom Field name for the Group Call flag.
		/// </summary>
		[IRDisplayName("VELDADEX 1000 Access Right 'Group Call' Flag"),
		IRDescription("Custom Field used to indicate if a Permission Group sync'd to VELDADEX 1000 should have the 'Group Call' flag set."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.Boolean,
			EntityType = typeof(PermissionGroup),
			DefaultName = "VELDADEX Access Right: Can Make 'Group Call'",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "If set, this Access Right belonging to a Person will give them the ability to make a 'Group Call' using permitted objects.")
		]
		public string KONECF_AccessRight_GroupCallEnabled { get; set; }

		/// <summary>
		/// Custom Field used to identify the 'actions' enabled for a Permission ('Access Right').
		/// </summary>
		[IRDisplayName("VELDADEX 1000 Access Right 'Actions'"),
		IRDescription("Custom Field used to set the Actions that can be called on permitted objects in the Access Right."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.ComboTextList,
			EntityType = typeof(PermissionGroup),
			DefaultName = "VELDADEX Access Right Actions",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "Configure the Actions that can be applied to the objects assigned by this Access Right.")
		]
		public string KONECF_AccessRight_Actions { get; set; }

		/// <summary>
		/// Custom Field name for the User's Lanuage.
		/// </summary>
		[IRDisplayName("VELDADEX Language"),
		IRCategory("VELDADEX Custom Fields"),
		IRDescription("Custom Field used to assign a preferred language to the User in VELDADEX's System."),
		CustomFieldIdentifier(CustomFieldEditorType.ComboTextList,
			EntityType = typeof(User),
			DefaultName = "VELDADEX Preferred Language",
			DefaultCategory = "VELDADEX 1000",
			DefaultDescription = "The preferred language for the VELDADEX User.")
		]
		public string KONECF_Language { get; set; }

		/// <summary>
		/// From here on, the Lift Car fields are Text fields with DefaultValue "None". This one's
		/// description expects either 'upper' or 'lower'.
		/// </summary>
		[IRDisplayName("VELDADEX Lift Deck Level"),
		IRDescription("Custom Field used to identify if mapped VELDADEX Lift Deck is either an 'upper' or 'lower' level deck."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.Text,
			EntityType = typeof(LiftCar),
			DefaultName = "VELDADEX Lift Deck Level",
			DefaultCategory = "VELDADEX 1000",
			DefaultValue = "None",
			DefaultDescription = "The level of the VELDADEX Lift Deck being either 'upper' or 'lower'."
			)]
		public string VeldadexCF_LiftDeckLevel { get; set; }


		/// <summary>
		/// VELDADEX Terminal ID Custom Field for Lift Cars
		/// </summary>
		[IRDisplayName("VELDADEX Terminal ID"),
		IRDescription("Custom Field used to identify the Terminal ID associated with this Lift Car."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.Text,
			EntityType = typeof(LiftCar),
			DefaultName = "VELDADEX Terminal ID",
			DefaultCategory = "VELDADEX 1000",
			DefaultValue = "None",
			DefaultDescription = "The ID of the VELDADEX Terminal associated with this Lift Car."
			)]
		public string VeldadexCF_TerminalId { get; set; }

		/// <summary>
		/// VELDADEX Group ID Custom Field for Lift Cars
		/// </summary>
		[IRDisplayName("VELDADEX Group ID"),
		IRDescription("Custom Field used to identify the Group ID associated with this Lift Car."),
		IRCategory("VELDADEX Custom Fields"),
		CustomFieldIdentifier(CustomFieldEditorType.Text,
			EntityType = typeof(LiftCar),
			DefaultName = "VELDADEX Group ID",
			DefaultCategory = "VELDADEX 1000",
			DefaultValue = "None",
			DefaultDescription = "The ID of the VELDADEX Group associated with this Lift Car.")]

		public string VeldadexCF_GroupId { get; set; }

		#endregion 

		/// <summary>
		/// Returns true for any name, including null or a name that is not a property, so this
		/// method never hides a property. It does not consult the Visibility attribute on
		/// PingTimeoutMs.
		/// </summary>
		public bool IsPropertyVisible(string propertyName)
		{
			return true;
		}
	}
}
