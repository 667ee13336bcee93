namespace A {
    using System;
    
    
    [global::System.AttributeUsageAttribute(global::System.AttributeTargets.Module, AllowMultiple=false, Inherited=false)]
    [ObfuscationMarker()]
    internal sealed class ModuleVersionAttribute : global::System.Attribute {
        
        public readonly int Version;
        
        public ModuleVersionAttribute(int version) {
            this.Version = version;
        }
    }
}
