/*
 * Response sent once an invitation code is accepted, carrying the issued credential's identity,
 * holder name, key number, site code and credential data on top of DtoMessage.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoAcsRespToInvitationCodeAccepted : DtoMessage {
        
        public DtoAcsRespToInvitationCodeAccepted() {
        }
        
        /// <summary>
        /// Passes the exception to the DtoMessage base constructor, leaving the credential fields
        /// at their defaults.
        /// </summary>
        public DtoAcsRespToInvitationCodeAccepted(System.Exception ex) : 
                base(ex) {
        }
        
        public System.Guid CredentialId { get; set; }
        
        public long CredentialNumber { get; set; }
        
        public string CredentialHolderFullName { get; set; }
        
        public long EncryptionKeyNumber { get; set; }
        
        public string CustomerSystemName { get; set; }
        
        public int SiteCode { get; set; }
        
        public DtoCredentialData CredentialData { get; set; }
    }
}
