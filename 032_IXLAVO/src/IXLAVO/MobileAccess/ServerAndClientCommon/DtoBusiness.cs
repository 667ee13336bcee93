/*
 * Extends DtoLeanBusiness with the roles the business can grant and the customer systems it can
 * reach; both lists default to null.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    public class DtoBusiness : DtoLeanBusiness {
        
        public DtoBusiness() {
        }
        
        public System.Collections.Generic.List<DtoBusinessAvailableRole> AvailableRoles { get; set; }
        
        public System.Collections.Generic.List<DtoDealerAccessToCustomerSystem> AccessibleCustomerSystems { get; set; }
    }
}
