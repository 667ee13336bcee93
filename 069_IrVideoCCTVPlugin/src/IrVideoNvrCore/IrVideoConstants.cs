namespace IrVideoCCTVPlugin.IrVideoNvrCore
{
    /// <summary>
    /// The recorder's text format as IRVideoDataParser reads it: one "key=value" pair per line (the
    /// form of the recorder's "ERROR_CODE=-202" reply), and the parser's error texts.
    /// </summary>
    public static class IrVideoConstants
    {
        public const string CameraDataSplitter = "\r\n";

        public const string CameraDataKeyValueSplitter = "=";

        public const string ResourceFileParserUnableToInstance = "Unable to create an instance of ";

        public const string ResourceFileParserDataParsingKeysValueNotList = "A parser list attribute is set on a property that is not a generic list.";
    }
}
