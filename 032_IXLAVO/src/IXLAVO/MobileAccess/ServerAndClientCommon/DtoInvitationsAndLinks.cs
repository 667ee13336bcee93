namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    /// <summary>
    /// Invitation code a credential app accepts.
    /// </summary>
    public class DtoCredentialAppAcceptsInvitationCode : DtoMessage {
        
        public DtoCredentialAppAcceptsInvitationCode() {
        }
        
        public DtoCredentialAppAcceptsInvitationCode(System.Exception ex) : 
                base(ex) {
        }
        
        /// <summary>The phone's id hash the credential data is made for (CredentialHelper's phoneIdHash).</summary>
        public byte[] PhoneIdHash { get; set; }
        
        public string InvitationCode { get; set; }
    }
    
    
    /// <summary>
    /// Proof of identity a credential app sends with its requests.
    /// </summary>
    public class DtoCredentialAppProofOfIdentity : DtoMessage {
        
        public DtoCredentialAppProofOfIdentity() {
        }
        
        public DtoCredentialAppProofOfIdentity(System.Exception ex) : 
                base(ex) {
        }
    }
    
    
    /// <summary>
    /// Reply carrying a credential's graphical badge.
    /// </summary>
    public class DtoCredentialGraphicalBadge : DtoMessage {
        
        public DtoCredentialGraphicalBadge() {
        }
        
        public DtoCredentialGraphicalBadge(System.Exception ex) : 
                base(ex) {
        }
    }
    
    
    /// <summary>
    /// Request to link an ACS to a customer system.
    /// </summary>
    public class DtoLinkAcsToCustomerSystemRequest : DtoMessage {
        
        public DtoLinkAcsToCustomerSystemRequest() {
        }
        
        public DtoLinkAcsToCustomerSystemRequest(System.Exception ex) : 
                base(ex) {
        }
        
        public ACSDeviceType AcsType { get; set; }
        public string SecondaryAcsId { get; set; }
        /// <summary>The connection code the portal gave for the link.</summary>
        public string ConnectionCode { get; set; }
    }
    
    
    /// <summary>
    /// Reply to DtoLinkAcsToCustomerSystemRequest.
    /// </summary>
    public class DtoLinkAcsToCustomerSystemResponse : DtoMessage {
        
        public DtoLinkAcsToCustomerSystemResponse() {
        }
        
        public DtoLinkAcsToCustomerSystemResponse(System.Exception ex) : 
                base(ex) {
        }
        
        public System.Guid AcsId { get; set; }
        public string ApiKey { get; set; }
        public DtoCustomerSystem CustomerSystem { get; set; }
    }
    
    
    /// <summary>
    /// Request to send invitations.
    /// </summary>
    public class DtoSendInvitationsRequest : DtoMessage {
        
        public DtoSendInvitationsRequest() {
        }
        
        public DtoSendInvitationsRequest(System.Exception ex) : 
                base(ex) {
        }
        
        /// <summary>Send again to holders that were invited before.</summary>
        public bool Force { get; set; }
        public System.Collections.Generic.List<DtoSendInvitationRequest> Invitations { get; set; }
    }
    
    
    /// <summary>
    /// Reply to DtoSendInvitationsRequest.
    /// </summary>
    public class DtoSendInvitationsResponse : DtoMessage {
        
        public DtoSendInvitationsResponse() {
        }
        
        public DtoSendInvitationsResponse(System.Exception ex) : 
                base(ex) {
        }
        
        public System.Collections.Generic.List<DtoSendInvitationResponse> Invitations { get; set; }
    }
    
    
    /// <summary>
    /// One invitation of a DtoSendInvitationsRequest.
    /// </summary>
    public class DtoSendInvitationRequest : DtoMessage {
        
        public DtoSendInvitationRequest() {
        }
        
        public DtoSendInvitationRequest(System.Exception ex) : 
                base(ex) {
        }
        
        public System.Guid CredentialHolderId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
    
    
    /// <summary>
    /// One invitation's outcome in a DtoSendInvitationsResponse.
    /// </summary>
    public class DtoSendInvitationResponse : DtoMessage {
        
        public DtoSendInvitationResponse() {
        }
        
        public DtoSendInvitationResponse(System.Exception ex) : 
                base(ex) {
        }
        
        public System.Guid CredentialHolderId { get; set; }
        public string InvitationId { get; set; }
        public string InvitationCode { get; set; }
        public string InvitationLink { get; set; }
        public long CredentialNumber { get; set; }
    }
    
    
    /// <summary>
    /// Request for a reader initial config payload; DtoInitialConfigData is the reply.
    /// </summary>
    public class DtoInitialConfigDataRequest : DtoMessage {
        
        public DtoInitialConfigDataRequest() {
        }
        
        public DtoInitialConfigDataRequest(System.Exception ex) : 
                base(ex) {
        }
        
        public byte[] PhoneIdHash { get; set; }
    }
    
    
    /// <summary>
    /// Notice that an invitation code was sent.
    /// </summary>
    public class DtoInvitationCodeSentNotification : DtoMessage {
        
        public DtoInvitationCodeSentNotification() {
        }
        
        public DtoInvitationCodeSentNotification(System.Exception ex) : 
                base(ex) {
        }
        
        /// <summary>The invitations whose codes the portal has sent.</summary>
        public System.Collections.Generic.List<DtoSendInvitationResponse> Invitations { get; set; }
    }
    
    
    /// <summary>
    /// Reader initial config payload; the reply to DtoInitialConfigDataRequest.
    /// </summary>
    public class DtoInitialConfigData : DtoInitialConfigDataRequest {
        
        public DtoInitialConfigData() {
        }
        
        public DtoInitialConfigData(System.Exception ex) : 
                base(ex) {
        }
        
        public long EncryptionKeyNumber { get; set; }
        public DtoCredentialData CredentialData { get; set; }
    }
}
