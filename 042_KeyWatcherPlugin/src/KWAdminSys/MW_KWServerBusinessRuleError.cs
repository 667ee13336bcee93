namespace KeyWatcherPlugin.KWAdminSys
{
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KWServerBusinessRuleError")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class MW_KWServerBusinessRuleError : KeyWatcherPlugin.KWAdminSys.MW_Error
    {
        public MW_KWServerBusinessRuleError()
        {
        }
    }
}
