/*
 * Result of a bulk action: the count updated plus an optional error and an informational message.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    public class DtoBulkActionResult {
        
        public DtoBulkActionResult() {
        }
        
        public int TotalNumberUpdated { get; set; }
        
        public string ErrorMessage { get; set; }
        
        public string Message { get; set; }
    }
}
