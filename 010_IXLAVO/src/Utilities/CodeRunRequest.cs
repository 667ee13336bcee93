/*
 * Holds the inputs of a code-run request as plain mutable properties and defines value equality
 * over them. Equality checks five of the properties through CommonHelpers.ObjectsEqual and leaves
 * out LogName, so two requests that differ only in log name count as equal. The hash code comes
 * only from SrcCode.
 */
namespace Utilities
{
    public class CodeRunRequest
    {
        private string logName; // LogName
        private string srcCode;  // SrcCode
        private string className; // ClassName
        private string methodName; // MethodName
        private string encryptionKey; // EncryptionKey
        private string references; // References
        /// <summary>
        /// Only LogName and References start as empty strings; the other four properties stay null
        /// until set.
        /// </summary>
        public CodeRunRequest()
        {
            LogName = "";
            References = "";
        }
        /// <summary>
        /// ClassName, MethodName and EncryptionKey stay null here and must be set through their
        /// properties.
        /// </summary>
        public CodeRunRequest(string logName, string srcCode, string references)
        {
            LogName = logName;
            SrcCode = srcCode;
            References = references;
        }
        #region Properties
        public string LogName
        {
            get => logName;
            set => logName = value;
        }
        public string SrcCode
        {
            get => srcCode;
            set => srcCode = value;
        }
        public string ClassName
        {
            get => className;
            set => className = value;
        }
        public string MethodName
        {
            get => methodName;
            set => methodName = value;
        }
        public string EncryptionKey
        {
            get => encryptionKey;
            set => encryptionKey = value;
        }
        public string References
        {
            get => references;
            set => references = value;
        }
        #endregion
        public override int GetHashCode()
        {
            // A null SrcCode hashes to 0.
            return SrcCode == null ? 0 : SrcCode.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // The pattern match also returns false for null or for any other type.
            if (!(obj is CodeRunRequest other)) return false;
            if (!CommonHelpers.ObjectsEqual(this.SrcCode, other.SrcCode)) return false;
            if (!CommonHelpers.ObjectsEqual(this.ClassName, other.ClassName)) return false;
            if (!CommonHelpers.ObjectsEqual(this.MethodName, other.MethodName)) return false;
            if (!CommonHelpers.ObjectsEqual(this.References, other.References)) return false;
            if (!CommonHelpers.ObjectsEqual(this.EncryptionKey, other.EncryptionKey)) return false;
            return true;
        }
    }
}
