/*
 * Holds the settings for one Sine connection: the listening URL, API key, external ID and the
 * rules for provisioning and deprovisioning visitors. The Category, Display, DisplayName and
 * Description attributes group and label each property for an editing grid. IsPropertyVisible
 * hides fields whose value only matters for certain choices of the source and area/location
 * options. Defaults set in the initializers and the constructor give a new instance usable values
 * without further setup.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace SinePlugin
{
  public class SineDeviceData : ServerConnectionDetailsBase, IDynamicPropertyVisibility
  {
    /// <summary>
    /// Called with a property name; it returns false only for the three dependent properties when
    /// their controlling option does not call for them, and true for everything else.
    /// </summary>
    public bool IsPropertyVisible(string propertyName)
    {
      switch (propertyName)
      {
        // nameof keeps these cases matched to the property names if a property is renamed.
        case nameof(VisitorPrimaryPermissionGroup):
          return VisitorPrimaryPermissionGroupSource == SineVisitorPrimaryPermissionGroupSource.SpecifiedValue;
        // For example, with VisitorAreaLocationOption set to OnDeprovision this field is hidden,
        // while VisitorAreaLocationOnDeprovision below is shown.
        case nameof(VisitorAreaLocationOnProvision):
          return VisitorAreaLocationOption == SineVisitorAreaLocationOptions.OnProvision ||
                 VisitorAreaLocationOption == SineVisitorAreaLocationOptions.OnProvisionAndDeprovision;
        // Both area/location fields are visible only under OnProvisionAndDeprovision.
        case nameof(VisitorAreaLocationOnDeprovision):
          return VisitorAreaLocationOption == SineVisitorAreaLocationOptions.OnDeprovision ||
                 VisitorAreaLocationOption== SineVisitorAreaLocationOptions.OnProvisionAndDeprovision;
        // Any unlisted name, including a name that matches no property, counts as visible.
        default:
          return true;
      }
    }

    /// <summary>
    /// Starts as a SineURL with its own defaults, so ToString and GenerateConnection can call
    /// SineURL.ToString() without a null check unless it is set to null later.
    /// </summary>
    [Category("Connection")]
    [Display(GroupName = "Connection/")]
    [Description("The URL that the Integration will listen on")]
    [DisplayName("Sine URL")]
    public SineURL SineURL { get; set; } = new SineURL();
    
    /// <summary>
    /// PasswordPropertyText(true) asks the editor to mask the value when it is displayed.
    /// </summary>
    [Category("Connection")]
    [Display(GroupName = "Connection/")]
    [DisplayName("Sine API Key")]
    [Description("Set the API Key to match with the connected Sine System")]
    [PasswordPropertyText(true)]
    public string SineAPIKey {get; set;}
    
    [Category("Connection")]
    [Display(GroupName = "Connection/")]
    [DisplayName("Sine External ID")]
    [Description("Sine External ID")]
    public string SineExternalID {get; set;}
    
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [Description("The Card Template used to create Credentials for Visits")]
    [DisplayName("Sine Card Template")]
    public SerializedEntityRef<CardTemplate> SineCardTemplate {get; set;}
    
    /// <summary>
    /// Defaults to 1.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Minimum Card Number")]
    [Description("Set the minimum Card Number that can be assigned")]
    public long MinimumCardNumber { get; set; } = 1;
    
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Primary Permission Group Source")]
    [Description("Choose from where a Visitor's Primary Permission Group is taken on a Provision request")]
    public SineVisitorPrimaryPermissionGroupSource VisitorPrimaryPermissionGroupSource { get; set; }
    
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Primary Permission Group")]
    [Description("The Permission Group that will be assigned to Visitors as their Primary Permission Group")]
    public SerializedEntityRef<PermissionGroup> VisitorPrimaryPermissionGroup { get; set; }
    
    /// <summary>
    /// Defaults to FromHost rather than to the enum's default value.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Supplementary Permissions")]
    [Description("Choose the set of extra Permissions given to Visitors on a Provision request")]
    public SineVisitorPermissionsSource VisitorSupplementaryPermissions { get; set; } = SineVisitorPermissionsSource.FromHost;
    
    /// <summary>
    /// ListExpandableObjectConverter lets the grid expand the list and edit its items; the
    /// constructor assigns an empty list.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Visitor Properties on Provision")]
    [Description("A List of properties to be populated when a Visitor is provisioned.")]
    [TypeConverter(typeof(ListExpandableObjectConverter))]
    public List<SineVisitorProperty> DefaultVisitorProperties { get; set; }
    
    /// <summary>
    /// Also starts as an empty list, assigned in the constructor.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Visitor Properties on Deprovision")]
    [Description("A List of properties to be populated when a Visitor is deprovisioned.")]
    [TypeConverter(typeof(ListExpandableObjectConverter))]
    public List<SineVisitorProperty> DeprovisionVisitorProperties { get; set; }
    
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Visitor Area and Location Options")]
    [Description("Choose when an Area or Location is assigned to a Visitor")]
    public SineVisitorAreaLocationOptions VisitorAreaLocationOption { get; set; }
    
    /// <summary>
    /// TypeFilter restricts the selectable entity to an Area or a Location, although the stored
    /// reference is typed as the base Entity.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Visitor Area/Location Set on Provision")]
    [Description("The Area or Location that will be set on a Visitor on Provision. Leaving this blank will clear the Area/Location of the Visitor." + 
    "\n\nIs only set when 'Visitor Area and Location Options' is set to 'Set On Provision' or 'Set On Provision and Deprovision'")]
    [TypeFilter(typeof(Area), typeof(Location))]
    public SerializedEntityRef<Entity> VisitorAreaLocationOnProvision { get; set;}
    
    /// <summary>
    /// Shown only when IsPropertyVisible allows it, under the same filter as the provision field.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Visitor Area/Location Set on Deprovision")]
    [Description("The Area or Location that will be set on a Visitor on Deprovision. Leaving this blank will clear the Area/Location of the Visitor." + 
    "\n\nIs only set when 'Visitor Area and Location Options' is set to 'Set On Deprovision' or 'Set On Provision and Deprovision'")]
    [TypeFilter(typeof(Area), typeof(Location))]
    public SerializedEntityRef<Entity> VisitorAreaLocationOnDeprovision { get; set;}
    
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Delete Card On Deprovision")]
    [Description("If set, a Card associated with a Visit will be deleted when a Visit is Deprovisioned")]
    public bool DeleteCardOnDeprovision { get; set; }
    
    /// <summary>
    /// Defaults to true, while the other two deprovision flags default to false.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Cancel User On Deprovision")]
    [Description("If set, a User will be cancelled, preventing all access requests from the User, when a Visit is Deprovisioned")]
    public bool CancelUserOnDeprovision { get; set; } = true;
    
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Clear Permissions On Deprovision")]
    [Description("If set, a Visitor's User will have their permissions cleared on Deprovision")]
    public bool ClearPermissionsOnDeprovision { get; set; }
    
    /// <summary>
    /// CustomFieldIdentifier describes a string email field on User, with the default name,
    /// category and description used for that field.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("User Email Custom Field Keyname")]
    [Description("The Keyname of the Email Custom Field for uniquely identifying Users with Sine")]
    [CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.STRING_Email, EntityType = typeof(User), DefaultName = "Sine Email Address",
      DefaultCategory = "Sine Integration", DefaultDescription = "Email address uniquely identifying this User for integration with Sine")]
    public string EmailCustomFieldKeyname { get; set; }
    
    /// <summary>
    /// The same mechanism as the email field, but for a mobile-number field on User.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("User Mobile Custom Filed Keyname")]
    [Description("The Keyname of the Mobile Custom Field that is updated/maintained by Sine on visit provisioning.")]
    [CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.STRING_Mobile, EntityType = typeof(User), DefaultName = "Sine Mobile No.",
      DefaultCategory = "Sine Integration", DefaultDescription = "Mobile No. received from Sine when visits are provisioned")]
    public string MobileCustomFieldKeyname { get; set; }
    
    
    
    /// <summary>
    /// Defaults to true.
    /// </summary>
    [Category("Visitor Settings")]
    [Display(GroupName = "Visitor Settings/")]
    [DisplayName("Randomly Generate Card Numbers")]
    [Description("If set, Card Numbers assigned to Visitors will be chosen randomly.")]
    public bool RandomlyGenerateCardNumber {
      get;
      set;
    } = true;

    /// <summary>
    /// Both lists start empty, so code that adds items does not need a null check first.
    /// </summary>
    public SineDeviceData()
    {
      DefaultVisitorProperties = new List<SineVisitorProperty>();
      DeprovisionVisitorProperties = new List<SineVisitorProperty>();
    }
    
    public override string ToString()
    {
      return this.SineExternalID + " - " + this.SineURL.ToString();
    }
  }
}
