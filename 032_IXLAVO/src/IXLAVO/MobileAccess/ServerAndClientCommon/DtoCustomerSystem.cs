namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    
    
    /// <summary>
    /// The customer system, the business, their access and role records and the password policy:
    /// record types the other DTOs carry.
    /// </summary>
    public class DtoCustomerSystem {
        public string Name { get; set; }
        public long EncryptionKeyNumber { get; set; }
    }
    
    public class DtoLeanBusiness {
    }
    
    public class DtoDealerAccessToCustomerSystem {
    }
    
    public class DtoCustomerSystemRoleType {
    }
    
    public class DtoPasswordPolicy {
    }
    
    public class DtoPagedRequest {
    }
    
    public class DtoCredential {
    }
}
