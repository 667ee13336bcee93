/*
 * Configuration reply built on DtoConfigDataRequest, adding credential data and an encryption key
 * number; the exception constructor passes the error to the base.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoConfigData : DtoConfigDataRequest {
        
        public DtoConfigData() {
        }
        
        public DtoConfigData(System.Exception ex) : 
                base(ex) {
        }
        
        public DtoCredentialData CredentialData { get; set; }
        
        public long EncryptionKeyNumber { get; set; }
    }
}
