/*
 * Change notice for one credential, sent as a DtoMessage, with its id, its status and the time its
 * graphical badge was last updated.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoChangedCredentialForCredentialApp : DtoMessage {
        
        public DtoChangedCredentialForCredentialApp() {
        }
        
        public DtoChangedCredentialForCredentialApp(System.Exception ex) : 
                base(ex) {
        }
        
        public System.Guid CredentialId { get; set; }
        
        public CredentialStatus CredentialStatus { get; set; }
        
        /// <summary>
        /// Nullable, so a credential with no recorded badge update carries null.
        /// </summary>
        public System.Nullable<System.DateTime> CredentialGraphicalBadgeLastUpdated { get; set; }
    }
}
