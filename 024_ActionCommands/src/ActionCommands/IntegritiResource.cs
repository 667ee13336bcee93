namespace ActionCommands
{
    /// <summary>Keys of the images the web client shows beside each command (the client's image set maps them).</summary>
    public static class IntegritiResource
    {
        public const string DOOR = nameof(DOOR);
        public const string DOORS = nameof(DOORS);
        public const string AREA = nameof(AREA);
        public const string AREAS = nameof(AREAS);
        public const string INPUT = nameof(INPUT);
        public const string OUTPUT = nameof(OUTPUT);
        public const string OUTPUTS = nameof(OUTPUTS);
        public const string OS_APPLICATION = nameof(OS_APPLICATION);
        public const string ACTION = nameof(ACTION);
    }
}
