/*
 * Adds the options that only apply to imports to the shared mapping settings: whether to
 * resynchronise the navigation group and how to handle credential clashes. The translation
 * attributes provide the display name, description and category for each property.
 */
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class IntegrationMappingImportSettings : IntegrationMappingSettings
    {
        public IntegrationMappingImportSettings()
        {
            
        }

        #region Configuration
       
        /// <summary>
        /// The description ties this flag to full synchronisation. Enabling it can delete users in
        /// the selected navigation group, so its default of false is the non-destructive choice.
        /// </summary>
        [Translation.IRDescriptionAttribute("Select to delete all users in the selected navigation group that aren't in the Active Directory on each full synchronisation.")]
        [Translation.IRCategoryAttribute("Configuration")]
        [Translation.IRDisplayNameAttribute("Resynchronize Navigation Group")]
        public bool ResynchroniseNavigationGroup { get; set; }

        [Translation.IRDisplayNameAttribute("Credential Clash Behaviour")]
        [Translation.IRDescriptionAttribute("Select the intended behaviour for when a Credential to be saved already exists and results in a Credential Clash.")]
        [Translation.IRCategoryAttribute("Configuration")]
        public Integriti.Common.ImportExport.CredentialClashBehaviour CredentialClashBehaviour { get; set; }
        #endregion Configuration


    }
}
