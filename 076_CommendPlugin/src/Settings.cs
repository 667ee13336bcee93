namespace CommendPlugin
{
    public static class Settings
    {
        /// <summary>
        /// The reply codes in the data of a command response (signal 0x17). The source gives no
        /// values; these are taken in order.
        /// </summary>
        public static class General
        {
            public const string OkCode = "0000";
            public const string NotOkCode = "0001";
            public const string BadOkCode = "0002";
        }
    }
}
