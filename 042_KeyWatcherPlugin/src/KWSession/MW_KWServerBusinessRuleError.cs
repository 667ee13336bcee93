namespace KeyWatcherPlugin.KWSession {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KWServerBusinessRuleError")]
    [System.SerializableAttribute()]
    public class MW_KWServerBusinessRuleError : MW_Error {
    }
}
