using System;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Flags enum: each command is its own bit, so a set of supported commands can be OR'ed
    /// together.
    /// </summary>
    [Flags]
    public enum AudioCommand
    {
        None = 0,
        PTT = 1,
        AudioOn = 2,
        AudioOff = 4,
        VolumeUp = 8,
        VolumeDown = 16, // 0x00000010
        SetVolumePercentage = 32, // 0x00000020

        // Names that plugins use for the same values.
        On = AudioOn,
        Off = AudioOff,
        Volume = SetVolumePercentage,

        // Names the client's CCTV viewer and plugins use for the same values: the microphone
        // button sends PTT with 1/0, the volume up/down buttons send VolumeUp/VolumeDown, mute
        // turns the received audio off and unmute on again.
        Listen = PTT,
        TransmitMute = PTT,
        Talk = VolumeUp,
        TransmitConnect = VolumeUp,
        TransmitDisconnect = VolumeDown,
        Mute = AudioOff,
        ReceiveMute = AudioOff,
        UnMute = AudioOn,
        ReceiveUnMute = AudioOn,
        SetVolume = SetVolumePercentage,
        // The intercom station viewer (065): mute on turns the received audio off, mute off on again.
        MuteOn = AudioOff,
        MuteOff = AudioOn,
        VoiceDirect = SetVolumePercentage,
        // The VMS plug-in (053): absolute volume, volume up and down, and the microphone.
        VolumeSetAbsolute = SetVolumePercentage,
        VolumeIncrease = VolumeUp,
        VolumeDescrease = VolumeDown,
        MicOn = PTT,

        // The IR video recorder plug-in (069): AllowAccess is the next free bit (nothing gives its
        // number); listening is receiving audio, talking is push-to-talk.
        AllowAccess = 64,
        StartListen = AudioOn,
        StopListen = AudioOff,
        StartTalk = PTT,
        StopTalk = PTT,
    }
}
