/*
 * Carries the inputs for one compile-and-call request: a log name, source code, class and method
 * names, an encryption key and a references string. Equality compares the source, class name,
 * method name, references and key, but not the log name, and hashing uses only the source code.
 */
namespace IXLAVO.CompilerServices
{
    public class CallPointRequest
    {
        /// <summary>
        /// Only LogName and References start as empty strings; SrcCode, ClassName, MethodName and
        /// EncryptionKey stay null until set.
        /// </summary>
        public CallPointRequest()
        {   
            LogName = "";
            References = "";
        }

        public CallPointRequest(
                        string logName, 
                        string src, 
                        string references)
        {
            LogName = logName;
            SrcCode = src;
            References = references;
        }

        public string LogName
        {
            get;
            set;
        }

        public string SrcCode
        {
            get;
            set;
        }

        public string ClassName
        {
            get;
            set;
        }

        public string MethodName
        {
            get;
            set;
        }

        public string EncryptionKey
        {
            get;
            set;
        }

        public string References
        {
            get;
            set;
        }

        public override int GetHashCode()
        {
            // A null source hashes to 0, and requests that differ only outside SrcCode share a
            // hash value.
            return SrcCode == null ? 0 : SrcCode.GetHashCode();
        }

        /// <summary>
        /// Fields are checked in order and the first mismatch returns false; any
        /// non-CallPointRequest argument, null included, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherObj = obj as CallPointRequest;

            if (otherObj == null)
                return false;

            if(!IXLAVO.Util.Misc.NullSafeEquals(this.SrcCode, otherObj.SrcCode))
                return false;

            if (!IXLAVO.Util.Misc.NullSafeEquals(this.ClassName, otherObj.ClassName))
                return false;

            if (!IXLAVO.Util.Misc.NullSafeEquals(this.MethodName, otherObj.MethodName))
                return false;

            if (!IXLAVO.Util.Misc.NullSafeEquals(this.References, otherObj.References))
                return false;

            if (!IXLAVO.Util.Misc.NullSafeEquals(this.EncryptionKey, otherObj.EncryptionKey))
                return false;

            return true;
        }
    }
}
