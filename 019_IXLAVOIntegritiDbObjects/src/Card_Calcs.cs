/*
 * Adds computed Card members: a check that the card's Site partition equals a given ID, a facility
 * code taken from the Card Type's site code number, and a property visibility filter. The filter
 * hides the cloud credential properties while the cloud credential type is zero.
 */
using System;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Card : IDynamicPropertyVisibility
    {
        /// <summary>
        /// The facility (site) code of this card: its Card Type's Site Code, or null without a Card Type.
        /// </summary>
        [ReadOnly(true)]
        public bool MatchesSite(ushort partitionID) => (Site?.PartitionID ?? 0) == partitionID;

        [IRDisplayName("Facility Code")]
        [IRCategory("Credential")]
        [IRDescription("The Site Code of this card's Card Type.")]
        public string FacilityCode
        {
            // Returns null when there is no Card Type; otherwise the site code number as a string.
            get { return CardType?.SiteCodeNumber.ToString(); }
        }

        [System.Obsolete]
        public bool IsPropertyVisible(string propertyName)
        {
            // Hidden only when CloudCredentialType is zero and the name is one of these six
            // properties; any other name, or any non-zero type, is visible.
            if((CloudCredentialType == 0) && (propertyName == "CloudCredentialType" || 
                propertyName == "CloudCredentialId" || 
                propertyName == "CloudCredentialPoolId" || 
                propertyName == "CloudCredentialCommunicationHandler" ||
                propertyName == "CloudCredentialInvitationId" ||
                propertyName == "CloudCredentialInvitationCode"))
                return false;
            return true;
        }
    }
}
