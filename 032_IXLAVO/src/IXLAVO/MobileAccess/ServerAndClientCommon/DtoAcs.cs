/*
 * Carries the identifying data of one access control system, linked to a customer system, with a
 * device type, a secondary id and a product key.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoAcs {
        
        public DtoAcs() {
        }
        
        public System.Guid AcsId { get; set; }
        
        public System.Guid CustomerSystemId { get; set; }
        
        public ACSDeviceType AcsType { get; set; }
        
        public string SecondaryAcsId { get; set; }
        
        public string ProductKey { get; set; }
    }
}
