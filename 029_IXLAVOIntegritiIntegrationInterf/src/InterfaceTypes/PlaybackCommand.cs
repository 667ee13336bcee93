using System;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Each playback command holds its own bit, so supported sets combine by OR.
    /// </summary>
    [Flags]
    public enum PlaybackCommand
    {
        None = 0,
        ReversePlay = 1,
        Pause = 2,
        Play = 4,
        Rewind = 8,
        Live = 16, // 0x00000010
        FastFwd = 32, // 0x00000020
        StepBack = 64, // 0x00000040
        Stop = 128, // 0x00000080
        StepFwd = 256, // 0x00000100
        STARTVIDEO = 512, // 0x00000200
        ENDVIDEO = 1024, // 0x00000400
        PREVIUOS = 2048, // 0x00000800
        SetTime = 4096, // 0x00001000
        Seek = 8192, // 0x00002000
        PreLoaded = 16384, // 0x00004000

        // Names that plugins use for the same values.
        FastForward = FastFwd,
        StepForward = StepFwd,
        StepBackward = StepBack,
        StepBackwards = StepBack,
        Reverse = ReversePlay,
        GoLive = Live,
        StartPlaying = Live,
        PausePlayback = Pause,

        // The IR video recorder plug-in (069): free bits (nothing gives their numbers; 32768 is
        // left to the VMS plug-in's Clip).
        AllowAccess = 65536,
        SlowForward = 131072,
        SlowReverse = 262144,
        FastRewind = Rewind,
        GotoStart = STARTVIDEO,
    }
}
