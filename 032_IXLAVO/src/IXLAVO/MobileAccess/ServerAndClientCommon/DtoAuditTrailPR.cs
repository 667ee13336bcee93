/*
 * Paged request for audit trail entries that adds a string-to-string filter map to the paging
 * fields it inherits.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    public class DtoAuditTrailPR : DtoPagedRequest {
        
        /// <summary>
        /// Not initialized, so Filters is null until a caller assigns a dictionary.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> filters;
        
        public DtoAuditTrailPR() {
        }
        
        public System.Collections.Generic.Dictionary<string, string> Filters {
            get {
                return this.filters;
            }
            set {
                this.filters = value;
            }
        }
    }
}
