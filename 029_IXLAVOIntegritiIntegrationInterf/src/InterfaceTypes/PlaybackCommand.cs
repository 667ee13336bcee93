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
        // The VMS plug-in (053): hand the current clip to the viewer's host (next free bit).
        Clip = 32768, // 0x00008000
        // 068: slow play back and forth (next free bits; nothing gives their numbers).
        SlowReverse = 65536, // 0x00010000
        SlowForward = 131072, // 0x00020000
        // 067: stop playing and release the viewer's connection (next free bit).
        StopAndDisconnect = 262144, // 0x00040000

        // Names that plugins use for the same values.
        FastForward = FastFwd,
        StepForward = StepFwd,
        StepBackward = StepBack,
        StepBackwards = StepBack,
        Reverse = ReversePlay,
        GoLive = Live,
        StartPlaying = Live,
        PausePlayback = Pause,
        PlayForward = FastFwd,
        PlayRewind = Rewind,
        PlayBackward = ReversePlay,
        GoToTime = SetTime,
        FastReverse = Rewind,
        PlayReverse = ReversePlay,

        // The IR video recorder plug-in (069): the next free bit (nothing gives its number).
        AllowAccess = 524288,
        FastRewind = Rewind,
        GotoStart = STARTVIDEO,
    }
}
