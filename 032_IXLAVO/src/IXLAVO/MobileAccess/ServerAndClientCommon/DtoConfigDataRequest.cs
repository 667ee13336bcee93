namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    /// <summary>
    /// Request for a reader config payload; DtoConfigData is the reply.
    /// </summary>
    public class DtoConfigDataRequest : DtoMessage {
        
        public DtoConfigDataRequest() {
        }
        
        public DtoConfigDataRequest(System.Exception ex) : 
                base(ex) {
        }
        
        public byte[] PhoneIdHash { get; set; }
        public IXLAVO.CommonCloudUtilities.ConfigCredentialPermissions Permissions { get; set; }
    }
}
