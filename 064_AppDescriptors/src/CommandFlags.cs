using System;

namespace App.Schematics
{
    /// <summary>
    /// Kind of a registered command; ClientLocal is the plain kind the registry gives by default.
    /// </summary>
    [Flags]
    public enum CommandFlags
    {
        ClientLocal = 0,
        ShowVideo = 1,
        ShowOnMap = 2,
        MultipleEntity = 4,
        AlertAction = 8,
        SaveEvidence = 16,
        EditSchematic = 32,
        Include = 64,
        Disable = 128,
    }
}
