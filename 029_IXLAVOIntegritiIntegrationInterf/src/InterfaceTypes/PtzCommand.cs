using System;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    [Flags]
    public enum PtzCommand : long
    {
        None = 0,
        UpLeft = 1,
        Up = 2,
        UpRight = 4,
        Left = 8,
        Right = 16, // 0x00000010
        DownLeft = 32, // 0x00000020
        Down = 64, // 0x00000040
        DownRight = 128, // 0x00000080
        ZoomIn = 256, // 0x00000100
        ZoomOut = 512, // 0x00000200
        BrarozoOpen = 1024, // 0x00000400
        BrarozoClose = 2048, // 0x00000800
        FocusNear = 4096, // 0x00001000
        FocusFar = 8192, // 0x00002000
        Presets = 16384, // 0x00004000
        /// <summary>
        /// Kept marked obsolete so its bit, 32768, is never reused.
        /// </summary>
        [Obsolete]
        NamedPreset = 32768, // 0x00008000
        Tour = 65536, // 0x00010000
        Home = 131072, // 0x00020000
        Absolute = 262144, // 0x00040000
        AutoFocus = 524288, // 0x00080000
        AutoBrarozo = 1048576, // 0x00100000
        AddOrUpdatePreset = 2097152, // 0x00200000
        ClearPreset = 4194304, // 0x00400000
        AbsoluteFocus = 8388608, // 0x00800000
        /// <summary>
        /// 068: store the current position as home (next free bit; nothing gives its number).
        /// </summary>
        SetHome = 16777216, // 0x01000000
        /// <summary>
        /// Union of the eight direction bits, 1 through 128, giving 0xFF.
        /// </summary>
        PanTilt = UpLeft | Up | UpRight | Left | Right | DownLeft | Down | DownRight, // 0x000000FF
        Zoom = ZoomOut | ZoomIn, // 0x00000300
        /// <summary>
        /// Focus also holds AutoFocus, unlike Brarozo, which leaves out AutoBrarozo.
        /// </summary>
        Focus = FocusFar | FocusNear | AutoFocus, // 0x00083000
        Brarozo = BrarozoClose | BrarozoOpen, // 0x00000C00
        /// <summary>
        /// PanTilt 0xFF, plus zoom 0x300, plus Home 0x20000, makes 0x203FF.
        /// </summary>
        DigitalPtzOnly = UpLeft | Up | UpRight | Left | Right | DownLeft | Down | DownRight | ZoomIn | ZoomOut | Home, // 0x000203FF

        // Names that plugins and hosts use for the same values.
        Stop = None,
        Move = PanTilt,
        FOCUSIN = FocusNear,
        FOCUSOUT = FocusFar,
        // The client's digital PTZ panel: back to the home view (zoom 1, no pan).
        Reset = Home,
        // The client's capture form: tele zooms in, wide zooms out; its focus button asks for auto focus.
        ZoomTele = ZoomIn,
        ZoomWide = ZoomOut,
        PhysicalFocusAbsolute = AutoFocus,
        // The intercom station viewer (065): a move for as long as it is held, alone or with pan.
        ZoomTelePartial = ZoomIn,
        ZoomWidePartial = ZoomOut,
        TiltUpPartial = Up,
        TiltDownPartial = Down,
        PanLeftPartial = Left,
        PanRightPartial = Right,
        DiagonalUpLeftPartial = UpLeft,
        DiagonalUpRightPartial = UpRight,
        DiagonalDownLeftPartial = DownLeft,
        DiagonalDownRightPartial = DownRight,
        ZoomTelePartialWithPan = ZoomIn,
        ZoomWidePartialWithPan = ZoomOut,
        TiltUpPartialWithPan = Up,
        TiltDownPartialWithPan = Down,
        PanLeftPartialWithPan = Left,
        PanRightPartialWithPan = Right,
        DiagonalUpLeftPartialWithPan = UpLeft,
        DiagonalUpRightPartialWithPan = UpRight,
        DiagonalDownLeftPartialWithPan = DownLeft,
        DiagonalDownRightPartialWithPan = DownRight,
        StopWithPan = None,
        // The VMS plug-in (053): pan and tilt by direction, home, a numbered preset and absolute
        // pan/tilt/zoom, and every command.
        PanLeft = Left,
        PanRight = Right,
        PanUp = Up,
        PanDown = Down,
        PanUpLeft = UpLeft,
        PanUpRight = UpRight,
        PanDownLeft = DownLeft,
        PanDownRight = DownRight,
        HomePosition = Home,
        Preset = Presets,
        PTZControl = Absolute,
        All = PanTilt | Zoom | Focus | Brarozo | Presets | Tour | Home | Absolute | AutoBrarozo | AddOrUpdatePreset | ClearPreset | AbsoluteFocus,
        // The camera plug-in (068): lens, focus and preset commands, and the speed-driven moves.
        CameraBrarozoIncrease = BrarozoOpen,
        CameraBrarozoDecrease = BrarozoClose,
        CameraFocusIn = FocusNear,
        CameraFocusOut = FocusFar,
        GoToPreset = Presets,
        GotoPreset = Presets,
        SetPreset = AddOrUpdatePreset,
        SpeedDeviceMoveLeft = Left,
        SpeedDeviceMoveRight = Right,
        SpeedDeviceMoveUp = Up,
        SpeedDeviceMoveDown = Down,
        LensZoomNearDevice = ZoomOut,
        LensZoomFarDevice = ZoomIn,
        // The recorder plug-in (067): the diagonals by compass point.
        NorthEast = UpRight,
        NorthWest = UpLeft,
        SouthEast = DownRight,
        SouthWest = DownLeft,
        // The IR video recorder plug-in (069): its PTZ requests and the commands it offers. The
        // bits from 0x2000000 on are next free values (nothing gives their numbers); the type is
        // long, as int has too few free bits for the sixteen auxiliary outputs.
        AllowAccess = 0x2000000,
        PtzSetHome = 0x4000000,
        SetAutoPan = 0x8000000,
        ClearAutoPan = 0x10000000,
        Aux1 = 0x20000000,
        Aux2 = 0x40000000,
        Aux3 = 0x80000000,
        Aux4 = 0x100000000,
        Aux5 = 0x200000000,
        Aux6 = 0x400000000,
        Aux7 = 0x800000000,
        Aux8 = 0x1000000000,
        Aux9 = 0x2000000000,
        Aux10 = 0x4000000000,
        Aux11 = 0x8000000000,
        Aux12 = 0x10000000000,
        Aux13 = 0x20000000000,
        Aux14 = 0x40000000000,
        Aux15 = 0x80000000000,
        Aux16 = 0x100000000000,
        ArrowUpLeft = UpLeft,
        ArrowUp = Up,
        ArrowUpRight = UpRight,
        ArrowLeft = Left,
        ArrowRight = Right,
        ArrowDownLeft = DownLeft,
        ArrowDown = Down,
        ArrowDownRight = DownRight,
        BrarozoIncrease = BrarozoOpen,
        BrarozoDecrease = BrarozoClose,
        BrarozoAuto = AutoBrarozo,
        FocusInfinity = AutoFocus,
        PtzHome = Home,
        IntegritiPtzPresetInvoke = Presets,
        IntegritiPtzTourInvoke = Tour,
        PtzPresetAddUpdate = AddOrUpdatePreset,
        PtzPresetDelete = ClearPreset,
        SetBrarozo = Brarozo,
        SetLeftRight = PanTilt,
        SetLeftRightContinuous = PanTilt,
        SetZoom = Zoom,
        SetZoomContinuous = Zoom,
        SetFocus = Focus,
        SetFocusContinuous = Focus,
    }
}
