namespace ExacqPlugin
{
    /// <summary>
    /// The plug-in's commands: the numbers are those the command invoker switches on (1: the
    /// recorder's soft trigger, 2: a camera's PTZ preset).
    /// </summary>
    public enum ExacqCommandTypes : long
    {
        TriggerDVRAlarm = 1,
        MovePTZToPreset = 2,
    }
}
