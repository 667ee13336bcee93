/*
 * Pairs a business id with two password policies, a baseline and the business's own; both are null
 * until set.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoBusinessPasswordPolicies {
        
        public DtoBusinessPasswordPolicies() {
        }
        
        public System.Guid BusinessId { get; set; }
        
        public DtoPasswordPolicy BaselinePolicy { get; set; }
        
        public DtoPasswordPolicy BusinessPolicy { get; set; }
    }
}
