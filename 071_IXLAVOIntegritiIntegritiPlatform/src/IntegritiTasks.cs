namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Locations of the Integriti (management software) task's two modems, as 031's task translator
    /// looks up their dialler encryption. No caller pins the numbers.
    /// </summary>
    public static class IntegritiGlobals
    {
        public const int LOC_IMODEM = 0;
        public const int LOC_EMODEM = 1;
    }

    /// <summary>
    /// The server slots of the Integriti task (the insight server and three alternates), as 031's task
    /// translator names the slot each address belongs to. No caller pins the numbers beyond that order.
    /// </summary>
    public static class IntegritiTasks
    {
        public const int GT_INSIGHT_SERVER_ADDRESS = 0;
        public const int GT_ALT_SERVER_1_ADDRESS = 1;
        public const int GT_ALT_SERVER_2_ADDRESS = 2;
        public const int GT_ALT_SERVER_3_ADDRESS = 3;
    }
}
