namespace KeyWatcherPlugin.KWSession {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ReportingLiveRequest")]
    [System.SerializableAttribute()]
    public class MW_ReportingLiveRequest : KeyWatcherPlugin.KWSession.MW_ReportingBasicRequest {
    }
}
