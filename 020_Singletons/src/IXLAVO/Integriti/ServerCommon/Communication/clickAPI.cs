namespace IXLAVO.Integriti.ServerCommon.Communication {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class clickAPI {
        
        private auth authField;
        
        private sendMsg sendMsgField;
        
        private ind_push ind_pushField;
        
        private si_push si_pushField;
        
        private queryMsg queryMsgField;
        
        private delMsg delMsgField;
        
        private ping pingField;
        
        private getBalance getBalanceField;
        
        private startBatch startBatchField;
        
        private sendItem sendItemField;
        
        private quickSend quickSendField;
        
        private endBatch endBatchField;
        
        private sendOTA sendOTAField;
        
        private authResp authRespField;
        
        private sendMsgResp sendMsgRespField;
        
        private queryMsgResp queryMsgRespField;
        
        private delMsgResp delMsgRespField;
        
        private pingResp pingRespField;
        
        private getBalanceResp getBalanceRespField;
        
        private startBatchResp startBatchRespField;
        
        private sendItemResp sendItemRespField;
        
        private quickSendResp quickSendRespField;
        
        private endBatchResp endBatchRespField;
        
        private sendOTAResp sendOTARespField;
        
        public auth auth {
            get {
                return this.authField;
            }
            set {
                this.authField = value;
            }
        }
        
        public sendMsg sendMsg {
            get {
                return this.sendMsgField;
            }
            set {
                this.sendMsgField = value;
            }
        }
        
        public ind_push ind_push {
            get {
                return this.ind_pushField;
            }
            set {
                this.ind_pushField = value;
            }
        }
        
        public si_push si_push {
            get {
                return this.si_pushField;
            }
            set {
                this.si_pushField = value;
            }
        }
        
        public queryMsg queryMsg {
            get {
                return this.queryMsgField;
            }
            set {
                this.queryMsgField = value;
            }
        }
        
        public delMsg delMsg {
            get {
                return this.delMsgField;
            }
            set {
                this.delMsgField = value;
            }
        }
        
        public ping ping {
            get {
                return this.pingField;
            }
            set {
                this.pingField = value;
            }
        }
        
        public getBalance getBalance {
            get {
                return this.getBalanceField;
            }
            set {
                this.getBalanceField = value;
            }
        }
        
        public startBatch startBatch {
            get {
                return this.startBatchField;
            }
            set {
                this.startBatchField = value;
            }
        }
        
        public sendItem sendItem {
            get {
                return this.sendItemField;
            }
            set {
                this.sendItemField = value;
            }
        }
        
        public quickSend quickSend {
            get {
                return this.quickSendField;
            }
            set {
                this.quickSendField = value;
            }
        }
        
        public endBatch endBatch {
            get {
                return this.endBatchField;
            }
            set {
                this.endBatchField = value;
            }
        }
        
        public sendOTA sendOTA {
            get {
                return this.sendOTAField;
            }
            set {
                this.sendOTAField = value;
            }
        }
        
        public authResp authResp {
            get {
                return this.authRespField;
            }
            set {
                this.authRespField = value;
            }
        }
        
        public sendMsgResp sendMsgResp {
            get {
                return this.sendMsgRespField;
            }
            set {
                this.sendMsgRespField = value;
            }
        }
        
        public queryMsgResp queryMsgResp {
            get {
                return this.queryMsgRespField;
            }
            set {
                this.queryMsgRespField = value;
            }
        }
        
        public delMsgResp delMsgResp {
            get {
                return this.delMsgRespField;
            }
            set {
                this.delMsgRespField = value;
            }
        }
        
        public pingResp pingResp {
            get {
                return this.pingRespField;
            }
            set {
                this.pingRespField = value;
            }
        }
        
        public getBalanceResp getBalanceResp {
            get {
                return this.getBalanceRespField;
            }
            set {
                this.getBalanceRespField = value;
            }
        }
        
        public startBatchResp startBatchResp {
            get {
                return this.startBatchRespField;
            }
            set {
                this.startBatchRespField = value;
            }
        }
        
        public sendItemResp sendItemResp {
            get {
                return this.sendItemRespField;
            }
            set {
                this.sendItemRespField = value;
            }
        }
        
        public quickSendResp quickSendResp {
            get {
                return this.quickSendRespField;
            }
            set {
                this.quickSendRespField = value;
            }
        }
        
        public endBatchResp endBatchResp {
            get {
                return this.endBatchRespField;
            }
            set {
                this.endBatchRespField = value;
            }
        }
        
        public sendOTAResp sendOTAResp {
            get {
                return this.sendOTARespField;
            }
            set {
                this.sendOTARespField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class auth {
        
        private string api_idField;
        
        private string userField;
        
        private string passwordField;
        
        private string sequence_noField;
        
        public string api_id {
            get {
                return this.api_idField;
            }
            set {
                this.api_idField = value;
            }
        }
        
        public string user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class sendMsg {
        
        private string[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        private string concatField;
        
        private string callbackField;
        
        private string cliMsgIdField;
        
        private string deliv_ackField;
        
        private string deliv_timeField;
        
        private string escalateField;
        
        private string fromField;
        
        private string max_creditsField;
        
        private string msg_typeField;
        
        private string queueField;
        
        private string req_featField;
        
        private string textField;
        
        private string dataField;
        
        private string toField;
        
        private string udhField;
        
        private string unicodeField;
        
        private string validityField;
        
        private string sequence_noField;
        
        private string smscField;
        
        private string val_periodField;
        
        private string priorityField;
        
        private string flashField;
        
        private string sms_msgtypeField;
        
        private string protocolField;
        
        private string moField;
        
        private string max_credits1Field;
        
        private string req_feat1Field;
        
        private string unicode1Field;
        
        private string pidField;
        
        [System.Xml.Serialization.XmlElementAttribute("session_id", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("password", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("user", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("api_id", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string concat {
            get {
                return this.concatField;
            }
            set {
                this.concatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string callback {
            get {
                return this.callbackField;
            }
            set {
                this.callbackField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string cliMsgId {
            get {
                return this.cliMsgIdField;
            }
            set {
                this.cliMsgIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string deliv_ack {
            get {
                return this.deliv_ackField;
            }
            set {
                this.deliv_ackField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string deliv_time {
            get {
                return this.deliv_timeField;
            }
            set {
                this.deliv_timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string escalate {
            get {
                return this.escalateField;
            }
            set {
                this.escalateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string from {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string max_credits {
            get {
                return this.max_creditsField;
            }
            set {
                this.max_creditsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string msg_type {
            get {
                return this.msg_typeField;
            }
            set {
                this.msg_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string queue {
            get {
                return this.queueField;
            }
            set {
                this.queueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string req_feat {
            get {
                return this.req_featField;
            }
            set {
                this.req_featField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string udh {
            get {
                return this.udhField;
            }
            set {
                this.udhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string unicode {
            get {
                return this.unicodeField;
            }
            set {
                this.unicodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string validity {
            get {
                return this.validityField;
            }
            set {
                this.validityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string smsc {
            get {
                return this.smscField;
            }
            set {
                this.smscField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string val_period {
            get {
                return this.val_periodField;
            }
            set {
                this.val_periodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string flash {
            get {
                return this.flashField;
            }
            set {
                this.flashField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string sms_msgtype {
            get {
                return this.sms_msgtypeField;
            }
            set {
                this.sms_msgtypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string protocol {
            get {
                return this.protocolField;
            }
            set {
                this.protocolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string mo {
            get {
                return this.moField;
            }
            set {
                this.moField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("max_credits", Order=27)]
        public string max_credits1 {
            get {
                return this.max_credits1Field;
            }
            set {
                this.max_credits1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("req_feat", Order=28)]
        public string req_feat1 {
            get {
                return this.req_feat1Field;
            }
            set {
                this.req_feat1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("unicode", Order=29)]
        public string unicode1 {
            get {
                return this.unicode1Field;
            }
            set {
                this.unicode1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string pid {
            get {
                return this.pidField;
            }
            set {
                this.pidField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ind_push {
        
        private string[] itemsField;
        
        private ItemsChoiceType1[] itemsElementNameField;
        
        private string concatField;
        
        private string callbackField;
        
        private string cliMsgIdField;
        
        private string deliv_ackField;
        
        private string deliv_timeField;
        
        private string escalateField;
        
        private string fromField;
        
        private string max_creditsField;
        
        private string msg_typeField;
        
        private string queueField;
        
        private string req_featField;
        
        private string textField;
        
        private string toField;
        
        private string udhField;
        
        private string unicodeField;
        
        private string validityField;
        
        private string sequence_noField;
        
        private string mms_subjectField;
        
        private string mms_classField;
        
        private string mms_expireField;
        
        private string mms_fromField;
        
        private string mms_urlField;
        
        [System.Xml.Serialization.XmlElementAttribute("session_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("user", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("password", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("api_id", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType1[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        public string concat {
            get {
                return this.concatField;
            }
            set {
                this.concatField = value;
            }
        }
        
        public string callback {
            get {
                return this.callbackField;
            }
            set {
                this.callbackField = value;
            }
        }
        
        public string cliMsgId {
            get {
                return this.cliMsgIdField;
            }
            set {
                this.cliMsgIdField = value;
            }
        }
        
        public string deliv_ack {
            get {
                return this.deliv_ackField;
            }
            set {
                this.deliv_ackField = value;
            }
        }
        
        public string deliv_time {
            get {
                return this.deliv_timeField;
            }
            set {
                this.deliv_timeField = value;
            }
        }
        
        public string escalate {
            get {
                return this.escalateField;
            }
            set {
                this.escalateField = value;
            }
        }
        
        public string from {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        public string max_credits {
            get {
                return this.max_creditsField;
            }
            set {
                this.max_creditsField = value;
            }
        }
        
        public string msg_type {
            get {
                return this.msg_typeField;
            }
            set {
                this.msg_typeField = value;
            }
        }
        
        public string queue {
            get {
                return this.queueField;
            }
            set {
                this.queueField = value;
            }
        }
        
        public string req_feat {
            get {
                return this.req_featField;
            }
            set {
                this.req_featField = value;
            }
        }
        
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public string to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
        
        public string udh {
            get {
                return this.udhField;
            }
            set {
                this.udhField = value;
            }
        }
        
        public string unicode {
            get {
                return this.unicodeField;
            }
            set {
                this.unicodeField = value;
            }
        }
        
        public string validity {
            get {
                return this.validityField;
            }
            set {
                this.validityField = value;
            }
        }
        
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
        
        public string mms_subject {
            get {
                return this.mms_subjectField;
            }
            set {
                this.mms_subjectField = value;
            }
        }
        
        public string mms_class {
            get {
                return this.mms_classField;
            }
            set {
                this.mms_classField = value;
            }
        }
        
        public string mms_expire {
            get {
                return this.mms_expireField;
            }
            set {
                this.mms_expireField = value;
            }
        }
        
        public string mms_from {
            get {
                return this.mms_fromField;
            }
            set {
                this.mms_fromField = value;
            }
        }
        
        public string mms_url {
            get {
                return this.mms_urlField;
            }
            set {
                this.mms_urlField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class si_push {
        
        private string[] itemsField;
        
        private ItemsChoiceType2[] itemsElementNameField;
        
        private string concatField;
        
        private string callbackField;
        
        private string cliMsgIdField;
        
        private string deliv_ackField;
        
        private string deliv_timeField;
        
        private string escalateField;
        
        private string fromField;
        
        private string max_creditsField;
        
        private string msg_typeField;
        
        private string queueField;
        
        private string req_featField;
        
        private string textField;
        
        private string toField;
        
        private string udhField;
        
        private string unicodeField;
        
        private string validityField;
        
        private string val_periodField;
        
        private string sequence_noField;
        
        private string si_idField;
        
        private string si_urlField;
        
        private string si_textField;
        
        private string si_createdField;
        
        private string si_expiresField;
        
        private string si_actionField;
        
        private string smscField;
        
        private string priorityField;
        
        [System.Xml.Serialization.XmlElementAttribute("password", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("session_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("api_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("user", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType2[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        public string concat {
            get {
                return this.concatField;
            }
            set {
                this.concatField = value;
            }
        }
        
        public string callback {
            get {
                return this.callbackField;
            }
            set {
                this.callbackField = value;
            }
        }
        
        public string cliMsgId {
            get {
                return this.cliMsgIdField;
            }
            set {
                this.cliMsgIdField = value;
            }
        }
        
        public string deliv_ack {
            get {
                return this.deliv_ackField;
            }
            set {
                this.deliv_ackField = value;
            }
        }
        
        public string deliv_time {
            get {
                return this.deliv_timeField;
            }
            set {
                this.deliv_timeField = value;
            }
        }
        
        public string escalate {
            get {
                return this.escalateField;
            }
            set {
                this.escalateField = value;
            }
        }
        
        public string from {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        public string max_credits {
            get {
                return this.max_creditsField;
            }
            set {
                this.max_creditsField = value;
            }
        }
        
        public string msg_type {
            get {
                return this.msg_typeField;
            }
            set {
                this.msg_typeField = value;
            }
        }
        
        public string queue {
            get {
                return this.queueField;
            }
            set {
                this.queueField = value;
            }
        }
        
        public string req_feat {
            get {
                return this.req_featField;
            }
            set {
                this.req_featField = value;
            }
        }
        
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public string to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
        
        public string udh {
            get {
                return this.udhField;
            }
            set {
                this.udhField = value;
            }
        }
        
        public string unicode {
            get {
                return this.unicodeField;
            }
            set {
                this.unicodeField = value;
            }
        }
        
        public string validity {
            get {
                return this.validityField;
            }
            set {
                this.validityField = value;
            }
        }
        
        public string val_period {
            get {
                return this.val_periodField;
            }
            set {
                this.val_periodField = value;
            }
        }
        
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
        
        public string si_id {
            get {
                return this.si_idField;
            }
            set {
                this.si_idField = value;
            }
        }
        
        public string si_url {
            get {
                return this.si_urlField;
            }
            set {
                this.si_urlField = value;
            }
        }
        
        public string si_text {
            get {
                return this.si_textField;
            }
            set {
                this.si_textField = value;
            }
        }
        
        public string si_created {
            get {
                return this.si_createdField;
            }
            set {
                this.si_createdField = value;
            }
        }
        
        public string si_expires {
            get {
                return this.si_expiresField;
            }
            set {
                this.si_expiresField = value;
            }
        }
        
        public string si_action {
            get {
                return this.si_actionField;
            }
            set {
                this.si_actionField = value;
            }
        }
        
        public string smsc {
            get {
                return this.smscField;
            }
            set {
                this.smscField = value;
            }
        }
        
        public string priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class queryMsg {
        
        private string[] itemsField;
        
        private ItemsChoiceType3[] itemsElementNameField;
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private string sequence_noField;
        
        [System.Xml.Serialization.XmlElementAttribute("password", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("api_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("user", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("session_id", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType3[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cliMsgId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("apiMsgId", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class delMsg {
        
        private string[] itemsField;
        
        private ItemsChoiceType4[] itemsElementNameField;
        
        private string itemField;
        
        private ItemChoiceType1 itemElementNameField;
        
        private string sequence_noField;
        
        [System.Xml.Serialization.XmlElementAttribute("session_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("api_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("password", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("user", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType4[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cliMsgId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("apiMsgId", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ping {
        
        private string session_idField;
        
        private string sequence_noField;
        
        public string session_id {
            get {
                return this.session_idField;
            }
            set {
                this.session_idField = value;
            }
        }
        
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class getBalance {
        
        private string[] itemsField;
        
        private ItemsChoiceType5[] itemsElementNameField;
        
        private string sequence_noField;
        
        [System.Xml.Serialization.XmlElementAttribute("session_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("password", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("user", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("api_id", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType5[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class startBatch {
        
        private string[] itemsField;
        
        private ItemsChoiceType6[] itemsElementNameField;
        
        private string concatField;
        
        private string callbackField;
        
        private string cliMsgIdField;
        
        private string deliv_ackField;
        
        private string deliv_timeField;
        
        private string escalateField;
        
        private string fromField;
        
        private string max_creditsField;
        
        private string msg_typeField;
        
        private string queueField;
        
        private string req_featField;
        
        private string templateField;
        
        private string udhField;
        
        private string unicodeField;
        
        private string validityField;
        
        private string val_periodField;
        
        private string sequence_noField;
        
        private string toField;
        
        private string smscField;
        
        private string priorityField;
        
        private string flashField;
        
        private string protocolField;
        
        private string moField;
        
        [System.Xml.Serialization.XmlElementAttribute("api_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("session_id", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("password", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("user", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType6[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        public string concat {
            get {
                return this.concatField;
            }
            set {
                this.concatField = value;
            }
        }
        
        public string callback {
            get {
                return this.callbackField;
            }
            set {
                this.callbackField = value;
            }
        }
        
        public string cliMsgId {
            get {
                return this.cliMsgIdField;
            }
            set {
                this.cliMsgIdField = value;
            }
        }
        
        public string deliv_ack {
            get {
                return this.deliv_ackField;
            }
            set {
                this.deliv_ackField = value;
            }
        }
        
        public string deliv_time {
            get {
                return this.deliv_timeField;
            }
            set {
                this.deliv_timeField = value;
            }
        }
        
        public string escalate {
            get {
                return this.escalateField;
            }
            set {
                this.escalateField = value;
            }
        }
        
        public string from {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        public string max_credits {
            get {
                return this.max_creditsField;
            }
            set {
                this.max_creditsField = value;
            }
        }
        
        public string msg_type {
            get {
                return this.msg_typeField;
            }
            set {
                this.msg_typeField = value;
            }
        }
        
        public string queue {
            get {
                return this.queueField;
            }
            set {
                this.queueField = value;
            }
        }
        
        public string req_feat {
            get {
                return this.req_featField;
            }
            set {
                this.req_featField = value;
            }
        }
        
        public string template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
        
        public string udh {
            get {
                return this.udhField;
            }
            set {
                this.udhField = value;
            }
        }
        
        public string unicode {
            get {
                return this.unicodeField;
            }
            set {
                this.unicodeField = value;
            }
        }
        
        public string validity {
            get {
                return this.validityField;
            }
            set {
                this.validityField = value;
            }
        }
        
        public string val_period {
            get {
                return this.val_periodField;
            }
            set {
                this.val_periodField = value;
            }
        }
        
        public string sequence_no {
            get {
                return this.sequence_noField;
            }
            set {
                this.sequence_noField = value;
            }
        }
        
        public string to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
        
        public string smsc {
            get {
                return this.smscField;
            }
            set {
                this.smscField = value;
            }
        }
        
        public string priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public string flash {
            get {
                return this.flashField;
            }
            set {
                this.flashField = value;
            }
        }
        
        public string protocol {
            get {
                return this.protocolField;
            }
            set {
                this.protocolField = value;
            }
        }
        
        public string mo {
            get {
                return this.moField;
            }
            set {
                this.moField = value;
            }
        }
    }
}
