/*
 * Extends the credential-app change message with the credential's graphical badge as raw bytes.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoChangedCredential : DtoChangedCredentialForCredentialApp {
        
        public DtoChangedCredential() {
        }
        
        /// <summary>
        /// Hands the exception on through the base chain to DtoMessage.
        /// </summary>
        public DtoChangedCredential(System.Exception ex) : 
                base(ex) {
        }
        
        public byte[] CredentialGraphicalBadge { get; set; }
    }
}
