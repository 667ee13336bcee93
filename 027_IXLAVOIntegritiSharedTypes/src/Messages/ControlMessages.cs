using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>The outcome of an action sent to a controller, reported back to its originator.</summary>
    public class InvokeActionStatusMessage
    {
        public enum ActionErrors
        {
            None, NoError, OK, Success, Error, InvalidAction, AuthenticationError, NoPermission,
            ControllerReject, ServerError, Timedout, Unsupported, UnsealedInputs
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

    /// <summary>An operation the server asks one controller (or all, ControllerID 0) to perform.</summary>
    public class ControllerOperationMessage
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
    }

    /// <summary>Moves a controller's review (event upload) pointer.</summary>
    public class ReviewPointerManipulationMessage
    {
        public bool IsManual { get; set; }
        public int ControllerID { get; set; }
        public DateTime StartTimeUTC { get; set; }
        public int NumberOfEvents { get; set; }
        public Controller.ReviewSyncModes ReviewMode { get; set; }
    }

    /// <summary>A control-workstation action pushed to the client workstations it names.</summary>
    public class PuppetMasterMessage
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
        public bool EnterLockDownMode { get; set; }
    }

    /// <summary>A command sent to client sessions (for example a logout).</summary>
    public class ClientControlCommand
    {
    }

    /// <summary>An action with no programmable form, such as a virtual card read.</summary>
    public class InvokeNonProgrammableActionMessage
    {
        public enum NonProgrammableActionTypes
        {
            VirtualCardRead
        }

        public NonProgrammableActionTypes ActionType { get; set; }
    }
}
