namespace IXLAVO.Integriti.ServerCommon.Communication {
    using System.Xml.Serialization;

    // Elements of the clickAPI gateway schema that clickAPI.cs refers to but does not define,
    // written from ClickApiClient's use of them.

    public enum ItemsChoiceType { api_id, password, session_id, user }
    public enum ItemsChoiceType1 { api_id, password, session_id, user }
    public enum ItemsChoiceType2 { api_id, password, session_id, user }
    public enum ItemsChoiceType3 { api_id, password, session_id, user }
    public enum ItemsChoiceType4 { api_id, password, session_id, user }
    public enum ItemsChoiceType5 { api_id, password, session_id, user }
    public enum ItemsChoiceType6 { api_id, password, session_id, user }
    public enum ItemsChoiceType7 { api_id, password, session_id, user }
    public enum ItemsChoiceType8 { to }

    public enum ItemChoiceType { apiMsgId, cliMsgId }
    public enum ItemChoiceType1 { apiMsgId, cliMsgId }
    public enum ItemChoiceType3 { session_id, fault }
    public enum ItemChoiceType4 { ok, fault }
    public enum ItemChoiceType6 { batch_id, fault }
    public enum ItemChoiceType7 { apiMsgId, fault }
    // XmlHelper.cs: ind_pushResp, si_pushResp, tokenPayResp, routeCoverageResp.
    public enum ItemChoiceType11 { apiMsgId, fault }
    public enum ItemChoiceType12 { apiMsgId, fault }
    public enum ItemChoiceType13 { fault, ok }
    public enum ItemChoiceType14 { fault, ok }

    [XmlType(Namespace="", AnonymousType=true)]
    public class sendItem {
        [XmlElement("api_id", typeof(string))]
        [XmlElement("session_id", typeof(string))]
        [XmlElement("password", typeof(string))]
        [XmlElement("user", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public string[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType7[] ItemsElementName { get; set; }

        public string batch_id { get; set; }

        public string from { get; set; }

        public sendItemTo to { get; set; }
    }

    [XmlType(AnonymousType=true)]
    public class sendItemTo {
        [XmlElement("to", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public string[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType8[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace="", AnonymousType=true)]
    public class quickSend { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class endBatch { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class sendOTA { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class authResp {
        [XmlElement("session_id", typeof(string))]
        [XmlElement("fault", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType3 ItemElementName { get; set; }
    }

    [XmlType(Namespace="", AnonymousType=true)]
    public class pingResp {
        [XmlElement("ok", typeof(string))]
        [XmlElement("fault", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType4 ItemElementName { get; set; }
    }

    [XmlType(Namespace="", AnonymousType=true)]
    public class startBatchResp {
        [XmlElement("batch_id", typeof(string))]
        [XmlElement("fault", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType6 ItemElementName { get; set; }
    }

    [XmlType(Namespace="", AnonymousType=true)]
    public class sendItemResp {
        [XmlElement("apiMsgId", typeof(string))]
        [XmlElement("fault", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType7 ItemElementName { get; set; }
    }

    [XmlType(Namespace="", AnonymousType=true)]
    public class sendMsgResp { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class queryMsgResp { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class delMsgResp { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class getBalanceResp { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class quickSendResp { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class endBatchResp { }

    [XmlType(Namespace="", AnonymousType=true)]
    public class sendOTAResp { }
}
