namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    
    
    /// <summary>
    /// Encrypted credential block and the BLE key that goes with it.
    /// </summary>
    public class DtoCredentialData {
        
        public DtoCredentialData() {
        }
        
        public byte[] BleKey { get; set; }
        
        public byte[] Data { get; set; }
    }
}
