namespace IXLAVO.Integriti.DbObjects.Messages
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Security.Policy;

    using IXLAVO.Integriti.DbObjects.GuardTour;
    using IXLAVO.Integriti.DbObjects.Integrations;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// The values are powers of two, so one update can carry several kinds of change. Zero matches
    /// no member.
    /// </summary>
    [Flags]
    public enum AlertUpdateChangeType
    {
        AffectedEntities = 1,
        State = 2,
        Location = 4,

        // Names the server's alert service and monitors use: claiming, finalizing and clearing change the state; a raised alert brings its affected entities.
        StateChanged = State,
        Claimed = State,
        Finalized = State,
        Cleared = State,
        RunningAlertsChanged = State,
        Raised = AffectedEntities
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AsyncOperationState
    {
         /// <summary>
         /// None is 0, so the default value means no operation. Warning comes before DoneFail, so
         /// the Done* members do not form one block.
         /// </summary>
         [IRDescription("(None)")]
        None,
        
        [IRDescription("Running")]
        Running,
        
        [IRDescription("OK")]
        DoneOK,

        [IRDescription("Cancelled")]
        DoneCancelled,

        [IRDescription("Warning")]
        Warning,
        
        [IRDescription("Failed")]
        DoneFail,

        [IRDescription("Unavailable")]
        UnavailableAllDevices,

         // Names the server's enrolment and firmware services use.
         Waiting = Running,
         InProgress = Running,
         Success = DoneOK,
         Completed = DoneOK,
         Aborted = DoneCancelled,
         // Names the integration server's action replies use.
         FinishedOk = DoneOK,
         FinishedError = DoneFail,

         // names the controller server (015) reports progress under
         NotStarted = None,
         Operating = Running,
         Sent = Running,
         IN_PROGRESS = Running,
         In_Progress = Running,
         COMPLETED = DoneOK,
         Cancelled = DoneCancelled,
         Failed = DoneFail,
         FAILED = DoneFail,
         Error = DoneFail,
         AsyncError = DoneFail,
         TimedOut = DoneFail,

         // The controller file browser's blocked operation (shows the error text like Error)
         [IRDescription("Blocked")] Blocked = UnavailableAllDevices + 1
    }

    public enum ChangeType
    {
        None,
        Create,
        Update,
        Delete
    }

    /// <summary>
    /// Flags enum in which ShowOnMapAndSchowCCTV is the OR of the two single bits, 1 | 2 = 3. It is
    /// declared first, before the bits it refers to, which C# allows. There is no zero member, so a
    /// value of 0 has no name.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [Flags]
    public enum ClientControlContextItemShowMode
    {
        
        
    
        [IRDescription("Show on Map and Show Video")]
        ShowOnMapAndSchowCCTV = (ShowOnMap | ShowCCTV),
         [IRDescription("Show On Map")]
        ShowOnMap = (1 << 0),
        [IRDescription("Show CCTV")]
        ShowCCTV = (1 << 1),
        [IRDescription("Play Context Camera For Duration")]
        ContextCameraPlayForDuration = (1 << 2),

        // The workstation-control action's names for the two single modes.
        ActivatedSchematicMapItem = ShowOnMap,
        ActivatedCCTVCamera = ShowCCTV,

        // The client's names of the two single modes.
        Schematic = ShowOnMap,
        CCTV = ShowCCTV
        
        
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ClientControlItemSelectMode
    {
        [IRDescription("None")]
        None,
        [IRDescription("Use Selected Item/s")]
        UseSelected,
        [IRDescription("Use Item From Context")]
        UseFromContext,

        // The client's names: Disabled shows nothing; FindExisting finds the context's item.
        Disabled = None,
        FindExisting = UseFromContext,

        // The workstation-control action's names.
        NoItemToShow = None,
        SelectItemsToShow = UseSelected,
        UseContextItem = UseFromContext
    };


    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ClientControlSchematicMapZoomMode
    {
        [IRDescription("None")]
        None,
        
        [IRDescription("Reset Zoom For Displayed Maps")]
        AllMaps,
        
        [IRDescription("Reset Zoom For Default Maps")]
        DefaultMaps
    
    };

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ClientControlWindowOpenMode
    {
        [IRDescription("Use/Create Default Window For Type")]
        UseDefaultWindow,
        [IRDescription("Any Open Window Of Type")]
        OpenWindowOfType,
        [IRDescription("Open In New Tab if Not Already Open")]
        OpenNewTab,

        // The client's names: the default window and the one open window of the type are reused,
        // a new tab is opened otherwise.
        ModelessTdWindow = UseDefaultWindow,
        ModelessSingleTab = OpenWindowOfType,
        ModelessMultiTab = OpenNewTab,

        // The workstation-control message's names: any open window of the type has its content
        // replaced; a new tab opens a new window.
        Replace = OpenWindowOfType,
        Popup = OpenNewTab
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ClientControlCCTVPlayMode
    {
        [IRDescription("Show Live CCTV")]
        ShowLiveCCTV,
        [IRDescription("Show Playback CCTV (Created)")]
        ShowPlaybackCCTVCreated,
        [IRDescription("Show Playback CCTV (Last Modified/Triggered)")]
        ShowPlaybackCCTVLastChanged,

        // The client's name of the live mode.
        [IRDescription("Show Live CCTV")]
        Live = ShowLiveCCTV
    }

    /// <summary>
    /// Unknown is 0 and so is the default value of the type.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DriveType
    {
        [IRDescription("Unknown")]
        Unknown,
        [IRDescription("USB")]
        USB,
        [IRDescription("Serial Flash")]
        SFlash,
        [IRDescription("SD-Card")]
        SDCard,
        [IRDescription("User Expansion Kit")]
        UserExpansionKit,
        Flash = SFlash
    }
}
