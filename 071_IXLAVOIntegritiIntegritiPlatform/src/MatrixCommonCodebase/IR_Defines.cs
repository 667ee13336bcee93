namespace MatrixCommonCodebase
{
    /// <summary>
    /// Records the source location and revision of the shared codebase.
    /// </summary>
    public class IR_Defines
    {
        public const string CodeBaseSource = "https://repo.example/shared/platform-shared.git";
        public const string CodeBaseRevision = "f4019fc";
        public const int    CodeBaseRevisionNum = 46021;

        /// <summary>
        /// Skytunnel transport key and IV in use until a session's CRYPT_START replaces them. The sources carry no
        /// value for them, so both are zero-filled (16 bytes, one AES block).
        /// </summary>
        public static readonly byte[] SKY_DEFAULT_KEY = new byte[16];
        public static readonly byte[] SKY_DEFAULT_IV = new byte[16];
    }
}
