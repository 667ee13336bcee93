#pragma warning disable CS1591
#pragma warning disable 1591
using System.Xml.Serialization;

namespace IXLAVO.Integriti.ServerCommon.Communication
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="", AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]

public class ind_pushResp
{
    
    private string itemField;
    
    private ItemChoiceType11 itemElementNameField;
    
    private string sequence_noField;

        [System.Xml.Serialization.XmlElementAttribute("apiMsgId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("fault", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
    {
        get
        {
            return this.itemField;
        }
        set
        {
            this.itemField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType11 ItemElementName
    {
        get
        {
            return this.itemElementNameField;
        }
        set
        {
            this.itemElementNameField = value;
        }
    }
    
    public string sequence_no
    {
        get
        {
            return this.sequence_noField;
        }
        set
        {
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
public class si_pushResp
{
    
    private string itemField;
    
    private ItemChoiceType12 itemElementNameField;
    
    private string sequence_noField;

        [System.Xml.Serialization.XmlElementAttribute("apiMsgId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("fault", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
    {
        get
        {
            return this.itemField;
        }
        set
        {
            this.itemField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType12 ItemElementName
    {
        get
        {
            return this.itemElementNameField;
        }
        set
        {
            this.itemElementNameField = value;
        }
    }
    
    public string sequence_no
    {
        get
        {
            return this.sequence_noField;
        }
        set
        {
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
public class tokenPay
{
    
    private string session_idField;
    
    private string tokenField;
    
    private string sequence_noField;
    
    public string session_id
    {
        get
        {
            return this.session_idField;
        }
        set
        {
            this.session_idField = value;
        }
    }
    
    public string token
    {
        get
        {
            return this.tokenField;
        }
        set
        {
            this.tokenField = value;
        }
    }
    
    public string sequence_no
    {
        get
        {
            return this.sequence_noField;
        }
        set
        {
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
public class tokenPayResp
{
    
    private string itemField;
    
    private ItemChoiceType13 itemElementNameField;
    
    private string sequence_noField;

        [System.Xml.Serialization.XmlElementAttribute("fault", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ok", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
    {
        get
        {
            return this.itemField;
        }
        set
        {
            this.itemField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType13 ItemElementName
    {
        get
        {
            return this.itemElementNameField;
        }
        set
        {
            this.itemElementNameField = value;
        }
    }
    
    public string sequence_no
    {
        get
        {
            return this.sequence_noField;
        }
        set
        {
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
public class routeCoverage
{
    
    private string msisdnField;
    
    private string sequence_noField;
    
    public string msisdn
    {
        get
        {
            return this.msisdnField;
        }
        set
        {
            this.msisdnField = value;
        }
    }
    
    public string sequence_no
    {
        get
        {
            return this.sequence_noField;
        }
        set
        {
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
public class routeCoverageResp
{
    
    private string itemField;
    
    private ItemChoiceType14 itemElementNameField;
    
    private string sequence_noField;

        [System.Xml.Serialization.XmlElementAttribute("fault", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ok", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
    {
        get
        {
            return this.itemField;
        }
        set
        {
            this.itemField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType14 ItemElementName
    {
        get
        {
            return this.itemElementNameField;
        }
        set
        {
            this.itemElementNameField = value;
        }
    }
    
    public string sequence_no
    {
        get
        {
            return this.sequence_noField;
        }
        set
        {
            this.sequence_noField = value;
        }
    }
}
}
