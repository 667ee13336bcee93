/*
 * Holds one audit trail entry: who acted, for which business, what kind of action on which target,
 * when, and any extra detail. Every value sits in a private field behind a property that reads and
 * writes it with no checks or conversion, so callers get back exactly what was set, including null
 * strings.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoAuditTrail {
        
        private long auditTrailId;
        
        private System.Guid actionedByUserId;
        
        private string actionedByUserName;
        
        /// <summary>
        /// Nullable, so an entry not tied to any business carries null instead of an empty Guid.
        /// </summary>
        private System.Nullable<System.Guid> businessId;
        
        private string businessName;
        
        private string actionType;
        
        /// <summary>
        /// Kept as a string rather than a DateTime, so its format is whatever the producer wrote
        /// and is not parsed here.
        /// </summary>
        private string actionTime;
        
        private string targetType;
        
        /// <summary>
        /// A string rather than a Guid, so targets with ids of any shape fit; TargetType says how
        /// to read it.
        /// </summary>
        private string targetId;
        
        /// <summary>
        /// Free text; nothing in this class gives it a structure.
        /// </summary>
        private string extraInfo;
        
        /// <summary>
        /// Stored apart from the user id and name, so it can be set or left null on its own.
        /// </summary>
        private string actionedByEmail;
        
        public DtoAuditTrail() {
        }
        
        public long AuditTrailId {
            get {
                return this.auditTrailId;
            }
            set {
                this.auditTrailId = value;
            }
        }
        
        public System.Guid ActionedByUserId {
            get {
                return this.actionedByUserId;
            }
            set {
                this.actionedByUserId = value;
            }
        }
        
        public string ActionedByUserName {
            get {
                return this.actionedByUserName;
            }
            set {
                this.actionedByUserName = value;
            }
        }
        
        public System.Nullable<System.Guid> BusinessId {
            get {
                return this.businessId;
            }
            set {
                this.businessId = value;
            }
        }
        
        public string BusinessName {
            get {
                return this.businessName;
            }
            set {
                this.businessName = value;
            }
        }
        
        public string ActionType {
            get {
                return this.actionType;
            }
            set {
                this.actionType = value;
            }
        }
        
        public string ActionTime {
            get {
                return this.actionTime;
            }
            set {
                this.actionTime = value;
            }
        }
        
        public string TargetType {
            get {
                return this.targetType;
            }
            set {
                this.targetType = value;
            }
        }
        
        public string TargetId {
            get {
                return this.targetId;
            }
            set {
                this.targetId = value;
            }
        }
        
        public string ExtraInfo {
            get {
                return this.extraInfo;
            }
            set {
                this.extraInfo = value;
            }
        }
        
        public string ActionedByEmail {
            get {
                return this.actionedByEmail;
            }
            set {
                this.actionedByEmail = value;
            }
        }
    }
}
