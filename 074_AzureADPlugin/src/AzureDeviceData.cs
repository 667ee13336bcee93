/*
 * AzureDeviceData holds the connection, sync-time and import settings for an Azure AD integration,
 * and its attributes tell a property editor how to group, label and explain each one. The editor
 * asks IsPropertyVisible which properties to show, and SetEditorOptions fills a combo box's
 * choices at runtime. The partial sync interval is serialized as raw ticks behind a TimeSpan
 * wrapper. The group filter is stored as one comma-separated string and parsed into Guids only
 * when FilterGroupIDs is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using EmbeddedAssemblyLoader;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common.Enums;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util.Translation;

namespace AzureADPlugin
{
    public class AzureDeviceData : ServerConnectionDetailsBase, IDynamicPropertyVisibility
    {
        public AzureDeviceData() : base()
        {
        }

        [Category("Connection")]
        [Display(GroupName = "/Connection")]
        [DisplayName("Login Account Type")]
        [IRDisplayName("Select the type of Account used to give the Integration access to the Azure AD Organisation.\n" +
            "\tA Work, School or Personal Microsoft account (not including accounts native to the Azure AD Tenancy)\n" +
            "\tA Work or School Microsoft account\n" +
            "\tA Personal Microsoft account (accounts used for services like Skype)\n" +
            "\tA User from the specified Azure AD Organisation. Tenant ID must be configured as well.")]
        public AzureAuthorityType AuthorityType { get; set; }
        
        [Display(GroupName = "/Connection")]
        [Category("Connection")]
        [DisplayName("Tenant ID")]
        [IRDisplayName("The ID of the Tenancy this Integration will reference to log in Users. Only used when 'Login Account Type' is set to 'Users From Azure AD Tenant'.")]
        public string TenantID { get; set; }

        [Display(GroupName = "/Connection")]
        [Category("Connection")]
        [DisplayName("Application (Client) ID")]
        [IRDisplayName("The ID of the App Registration that this Integration uses for connecting to Azure.")]
        public string ClientID { get; set; }

        /// <summary>The account the integration signs in as (its token is taken silently).</summary>
        [Display(GroupName = "/Connection")]
        [Category("Connection")]
        [DisplayName("User Name")]
        public string UserName { get; set; }

        /// <summary>The key the test import checks for: the App Registration's client ID.</summary>
        public string GetIntegrationKey() => ClientID;

        /// <summary>The choices the editor offers for a property's combo box (value to display text).</summary>
        public void SetEditorOptions(string propertyName, Dictionary<object, string> items)
        {
            // Finds the named property's ComboBoxAttribute through TypeDescriptor; an unknown
            // property name or a property without that attribute yields null, so the call then
            // does nothing.
            var combo = System.ComponentModel.TypeDescriptor.GetProperties(this)[propertyName]?.Attributes.OfType<ComboBoxAttribute>().FirstOrDefault();
            if (combo != null)
                combo.Items = items;
        }


        public int Port { get; set; }

        public string Prefix { get; set; }

        /// <summary>
        /// Fixed at 30 seconds and has no setter, so the user cannot change it.
        /// </summary>
        public TimeSpan RequestTimeout => TimeSpan.FromSeconds(30);
        #region Sync Frequencies
        #region Full Sync
        #region Frequency
        /// <summary>
        /// Only the time-of-day part is meant to matter here; FullSyncFreqType decides how often
        /// the full sync repeats.
        /// </summary>
        [DisplayName("Full Sync Time")]
        [Display(GroupName = "/Import Sync Times")]
        [Category("Import Sync Times")]
        [IRDisplayName("Select the time of day for full synchronisations to occur. This will add and remove users as well as synchronising changes.")]
        [TimeEditor]
        public DateTime FullSyncFrequency { get; set; }

        /// <summary>
        /// The type of Full sync frequency.
        /// </summary>
        [Display(GroupName = "/Import Sync Times")]
        [IRDisplayName("Choose how often a full sync should happen.")]
        [DisplayName("Full Sync Frequency")]
        [Category("Import Sync Times")]
        public SyncFrequency FullSyncFreqType { get; set; }

        #endregion
        #endregion
        #region Partial Sync
        #region Frequency

        /// <summary>
        /// Backing value that gets serialized for PartialSyncFrequency, which is XmlIgnore; for
        /// example, 5 minutes is stored as 3,000,000,000 ticks (5 × 60 × 10,000,000).
        /// </summary>
        public long PartialSyncFrequencyTicks { get; set; }

        /// <summary>
        /// Time between each Partial Import Sync.
        /// </summary>
        [IRDisplayName("Select a frequency for partial synchronisations to occur. This will only synchronise changes to existing Users, but will not add new Users or re-synchronise the Navigation Group (if enabled).")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535 * 1000, EditMask = "'Every' hh 'hrs' mm 'mins' ss 'secs'")]
        [DisplayName("Partial Sync Frequency")]
        [XmlIgnore]
        [Display(GroupName = "/Import Sync Times")]
        [Category("Import Sync Times")]
        public TimeSpan PartialSyncFrequency { get => TimeSpan.FromTicks(this.PartialSyncFrequencyTicks); set => this.PartialSyncFrequencyTicks = value.Ticks; }

        #endregion
        #endregion
        #endregion
        #region Import

        [Category("Import Settings")]
        [Display(GroupName = "/Import Settings")]
        [IRDisplayName("If set, Review will be generated whenever an Import is performed.")]
        [DisplayName("Generate Review On Import")]
        public bool GenerateReviewOnImport { get; set; }

        /// <summary>
        /// Holds the selected group IDs as comma-separated text; FilterGroupIDs turns it into
        /// Guids.
        /// </summary>
        [Category("Import Settings")]
        [Display(GroupName = "/Import Settings")]
        [IRDisplayName("Select the Groups to which Users must belong to be Imported by the Integration. This list is populated by using 'Refresh Device'.")]
        [DisplayName("Azure AD Groups")]
        [CheckedCombo(AllowSelectAll = true)]
        public string GroupsToFilterBy { get; set; }

        /// <summary>
        /// Null or empty text gives an empty list, and RemoveEmptyEntries drops blank entries such
        /// as the one after a trailing comma. An entry that is not a valid GUID makes new Guid
        /// throw FormatException when the list is read. Trim removes only leading and trailing
        /// spaces from the whole string, not from each entry.
        /// </summary>
        [XmlIgnore]
        public List<Guid> FilterGroupIDs => (this.GroupsToFilterBy ?? string.Empty).Trim(' ').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => new Guid(id)).ToList();

        #endregion

        #region IDynamicPropertyVisibility
        /// <summary>
        /// Returns whether the editor should show the named property; names the method does not
        /// list fall through to true.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            // Tenant ID only matters for a single-tenant login, so it is shown only when
            // AuthorityType is SpecificTenant and hides again if the type is changed.
            if (propertyName == nameof(TenantID))
                return this.AuthorityType == AzureAuthorityType.SpecificTenant;

            // These three are hidden whatever else is set, so the user cannot edit them in the
            // property editor even though they still hold values.
            if (propertyName == nameof(PartialSyncFrequency) || propertyName == nameof(FullSyncFrequency) || propertyName == nameof(ClientID))
                return false;
            return true;
        }
        #endregion
    }
}
