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
    }
}
