/*
 * Groups a batch of credential changes: the changed credentials in full and, separately, only the
 * ids of deleted ones.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoAcsSendsChangedCredentials {
        
        public DtoAcsSendsChangedCredentials() {
        }
        
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them right after
        /// construction.
        /// </summary>
        public System.Collections.Generic.List<DtoChangedCredential> ChangedCredentials { get; set; } = new System.Collections.Generic.List<DtoChangedCredential>();
        
        public System.Collections.Generic.List<System.Guid> DeletedCredentialIds { get; set; } = new System.Collections.Generic.List<System.Guid>();
    }
}
