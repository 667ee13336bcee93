namespace KeyWatcherPlugin.KWAdminSys
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KWServerDB")]
    public class MW_KWServerDB : KeyWatcherPlugin.KWAdminSys.MW_Error
    {        
        public MW_KWServerDB()
        {
        }
    }
}
