namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    
    
    /// <summary>
    /// One permission that a role can hold; DtoUserPermissionTypes lists them.
    /// </summary>
    public class DtoUserPermissionType {
        
        public DtoUserPermissionType() {
        }
        
        public string PermissionId { get; set; }
        
        public string PermissionName { get; set; }
        
        public int DisplaySequence { get; set; }
        
        public bool ForBusinessOrCustomerSystem { get; set; }
        
        public bool ForTechsupport { get; set; }
        
        public string DescriptivePermissionId { get; set; }
    }
}
