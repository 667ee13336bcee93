using System;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Card : IDynamicPropertyVisibility
    {
        /// <summary>
        /// Hides the legacy cloud-credential properties while CloudCredentialType is 0, so they
        /// appear only on cards that still use them.
        /// </summary>
        [System.Obsolete]
        public bool IsPropertyVisible(string propertyName)
        {
            // Matching is by exact, case-sensitive property name, so renaming a property means
            // updating this list too.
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
