/*
 * Declares an internal attribute whose constructor takes a string and does not store it.
 */
namespace A {
    using System;
    
    
    internal class AssemblyInfoAttribute : global::System.Attribute {
        
        public AssemblyInfoAttribute(string str) : 
                base() {
        }
    }
}
