using System;
using System.Collections.Generic;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>The outcome of an action sent to a controller, reported back to its originator.</summary>
    public class InvokeActionStatusMessage : Message
    {
        public enum ActionErrors
        {
            None, NoError, OK, Success, Error, InvalidAction, AuthenticationError, NoPermission,
            ControllerReject, ServerError, Timedout, Unsupported, UnsealedInputs
        }

        /// <summary>The first four follow InvokeActionStatusMessageDto.ResponseDetail by number.</summary>
        public enum ResponseDetail
        {
            None, Access, AccessFail, Request, Unknown
        }

        public InvokeActionStatusMessage() { }

        public InvokeActionStatusMessage(Guid originatorId, int controllerId, AsyncOperationState state, ActionErrors error, string description)
        {
            OriginatorID = originatorId;
            ControllerId = controllerId;
            State = state;
            Error = error;
            Description = description;
        }

        public Guid OriginatorID { get; set; }
        public int ControllerId { get; set; }
        public AsyncOperationState State { get; set; }
        public ActionErrors Error { get; set; }
        public string Description { get; set; }
    }

    /// <summary>Asks the controllers to perform an action (sent as XML) on behalf of a user, on the given edge.</summary>
    public class InvokeActionMessage : Message
    {
        public InvokeActionMessage() { }

        public InvokeActionMessage(Guid actionId, string actionXml, string userXml, ActionEdgeType edgeType)
        {
            ActionId = actionId;
            ActionXml = actionXml;
            UserXml = userXml;
            EdgeType = edgeType;
        }

        public Guid ActionId { get; set; }
        public string ActionXml { get; set; }
        public string UserXml { get; set; }
        public ActionEdgeType EdgeType { get; set; }

        /// <summary>The action ActionXml describes, as Refresh last read it through a session.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public Action Action { get; private set; }

        public void Refresh(ISession session)
        {
            Action = (Action)new IXLAVO.ORM.XML.DBObjectXMLSerializer(session as IDBObjectGetter).Deserialize(ActionXml);
        }
    }

    /// <summary>A batch of reviews was inserted; senders widen the time range as reviews are added.</summary>
    public class ReviewInsertedMessage : Message
    {
        public int Count { get; set; }
        public DateTimeOffset OldestReviewTime { get; set; } = DateTimeOffset.MaxValue;
        public DateTimeOffset NewestReviewTime { get; set; } = DateTimeOffset.MinValue;
    }

    /// <summary>An operation the server asks one controller (or all, ControllerID 0) to perform.</summary>
    public class ControllerOperationMessage : Message
    {
        public enum Operation
        {
            BulkModuleLock, BulkModuleUnlock, ClearAlarms, ClearEvents, ControllerReset, DigestGlobalCounter, DigestGlobalFlag,
            DigestLocalAreas, DigestReloadDatabase, DigestTagVerification, DigestUpdateUserCodes, Disable, DisableModules, Disconnect,
            DoorLocks, DownloadAll, Enable, EnableModules, FactoryReset, ForceSync, InvokeAction, LANUPDATE, Lock, LockLan, ModuleLock,
            ModuleUnlock, QueryDateTimeWithRetry, Reboot, ReceiptAddCardResponse, ReceiptDualSwipeResponse, ReceiptResponse,
            ReceiptSwipeAndSmartResponse, ReceiptSwipeResponse, ReceiptUnlockCredentials, RecoverUserDatabase, RemoveUser,
            RequestPanelInfo, Reset, ResetController, ResetState, Resync, ResynchroniseControllerToServer, ResynchroniseServerToController,
            SendTimeTemplates, SendUser, SetOSDPAddress, SyncTime, Unlock, UnlockLan, Update, UploadAll, VirtualCardRead, VirtualDoorLock,
            VirtualDoorUnlock, VirtualStateOff, VirtualStateOn
        }

        public Operation Action { get; set; }
        public int ControllerID { get; set; }

        /// <summary>The natural key of the hardware (controller or module) an operator's command is for.</summary>
        public long EntityKey { get; set; }

        /// <summary>The user of the operator who sent the command.</summary>
        public IXLAVO.Integriti.DbObjects.User DoerUser { get; set; }

        /// <summary>The user a user operation (SendUser, RemoveUser, the digests) is for.</summary>
        public new IXLAVO.Integriti.DbObjects.User Target { get; set; }

        /// <summary>SetOSDPAddress: the reader's current and new OSDP bus address.</summary>
        public byte OSDPFromAddress { get; set; }
        public byte OSDPToAddress { get; set; }
    }

    /// <summary>Moves a controller's review (event upload) pointer.</summary>
    public class ReviewPointerManipulationMessage : Message
    {
        public bool IsManual { get; set; }
        public int ControllerID { get; set; }
        public DateTime StartTimeUTC { get; set; }
        public int NumberOfEvents { get; set; }
        public Controller.ReviewSyncModes ReviewMode { get; set; }
    }

    /// <summary>A control-workstation action pushed to the client workstations it names.</summary>
    public class PuppetMasterMessage : Message
    {
        public PuppetMasterMessage() { }

        public PuppetMasterMessage(List<string> workstationsToShowOn, List<long> operatorsToShowOn, List<Guid> clientUidsToShowOn)
        {
            ActionWorkstationsToShowOn = workstationsToShowOn;
            ActionOperatorsToShowOn = operatorsToShowOn;
            ActionClientUidsToShowOn = clientUidsToShowOn;
        }

        public List<string> ActionWorkstationsToShowOn { get; set; }
        public List<long> ActionOperatorsToShowOn { get; set; }
        public List<Guid> ActionClientUidsToShowOn { get; set; }
        public List<Guid> ActionOperatorRolesToShowOn { get; set; }
        public bool EnterLockDownMode { get; set; }

        // What to show and how (ControlWorkstationTaskAction.Execute); the modes are the task
        // action's enums as bytes.
        public long ControlWorkstationTaskActionID { get; set; }
        public Guid ContextIDForContextItemShowMode { get; set; }
        public ushort ActionWhereToShow { get; set; }
        public List<TypedIdentifier> ActionItemsToShow { get; set; }
        public byte ActionItemsSelectMode { get; set; }
        public byte ActionItemShowMode { get; set; }
        public byte ActionCCTVPlayMode { get; set; }
        public DateTimeOffset? ActionCCTVPlayforDurationStopAt { get; set; }
        public byte ActionWindowOpenMode { get; set; }
        public byte ActionSchematicMapZoomMode { get; set; }
        public string ActionUrlToShow { get; set; }
        public uint ControlSchematicCenterPointPercent { get; set; }
        public bool ControlSlideshowStart { get; set; }
        public bool ControlSlideshowStop { get; set; }
        public bool ControlWorkstationNoMaximize { get; set; }
        public Guid ControlWorkstationPlaySound { get; set; }
        public byte ControlWorkstationPlaySoundRepetition { get; set; }
        public bool ControlWorkstationStopPlayingSound { get; set; }
        public Guid ControlWorkstationSystemLayoutID { get; set; }

        // The modes as the client reads them.
        public ClientControlWindowOpenMode WindowOpenMode => (ClientControlWindowOpenMode)ActionWindowOpenMode;
        public ClientControlCCTVPlayMode CCTVPlayMode => (ClientControlCCTVPlayMode)ActionCCTVPlayMode;
        public ClientControlContextItemShowMode ContextItemShowMode => (ClientControlContextItemShowMode)ActionItemShowMode;
        public uint SchematicPercentageOfScreen => ControlSchematicCenterPointPercent;

        /// <summary>The time CCTV plays back from (the task action does not send one yet).</summary>
        public DateTimeOffset? CCTVPlaybackTime { get; set; }
    }

    /// <summary>A command sent to client sessions (for example a logout).</summary>
    public class ClientControlCommand
    {
        /// <summary>The client sessions the command is meant for.</summary>
        public List<Guid> ToClientIds { get; set; }
    }

    /// <summary>An action with no programmable form, such as a virtual card read.</summary>
    public class InvokeNonProgrammableActionMessage : Message
    {
        public enum NonProgrammableActionTypes
        {
            VirtualCardRead
        }

        public NonProgrammableActionTypes ActionType { get; set; }
    }
}
