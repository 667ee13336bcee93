/*
 * Drives one firmware update for a controller as a state machine kept in the state field. It turns
 * the request into upload, file-action and follow-up messages, and turns the controller's replies
 * into progress status messages and controller events. Start picks the path: a direct file action
 * first asks the controller to install and falls back to uploading if that fails while Starting;
 * otherwise the file is uploaded and then committed. HandleFileIOResult routes each reply by its
 * file action, after checking it against messageID, which every send replaces. A transferred file
 * is finished by ProceedAfterTransfer and then ValidateFileVersion, because the latter acts only
 * in Verifying.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.ORM;
using System;

namespace Holders
{
	/// <summary>
	/// Control the flow of the firmware update on the controller - this manages the DB and markers
	/// </summary>
	public sealed partial class FirmwareUpdateSession
	{
		/// <summary>
		/// The original request; every outgoing message, status message and controller event reuses
		/// its controller id, file info and related fields.
		/// </summary>
		private FirmwareUpdateRequestMessage request;
		/// <summary>
		/// PublishStatus derives both the percentage and the operation state from this field, so
		/// each method assigns the new state before it publishes.
		/// </summary>
		private FirmwareUpdateSession.UpdateState state;
		/// <summary>
		/// Set when an install reply reports FileExists; ProceedAfterTransfer chooses its status
		/// text from it.
		/// </summary>
		private bool fileExisted;
		private Guid operationID;
		/// <summary>
		/// Id of the most recent outgoing message, replaced by SendUploadFile, SendFileAction and
		/// PublishFollowUpRequest; each reply is checked against it through Holder0732 before it is
		/// handled.
		/// </summary>
		private Guid messageID;

		/// <summary>
		/// The states of the class
		/// </summary>
		internal enum UpdateState
		{
			/// <summary>
			/// Initial State
			/// </summary>
			Idle,
			/// <summary>
			/// Update has been initiated, will send update status
			/// </summary>
			Starting,
			/// <summary>
			/// File being sent to the controller and status updates being sent to the client.
			/// </summary>
			Uploading,
			/// <summary>
			/// File action requested on the controller after the transfer
			/// </summary>
			Installing,
			/// <summary>
			/// File is on the controller, the follow-up request has been sent
			/// </summary>
			Transferred,
			/// <summary>
			/// Check if the file on the controller is the same as the file supplied
			/// </summary>
			Verifying,
			/// <summary>
			/// Follow-up request sent after the upload
			/// </summary>
			Finalizing,
			/// <summary>
			/// Update complete.
			/// </summary>
			Completed,
			/// <summary>
			/// Update failed
			/// </summary>
			Failed,
			/// <summary>
			/// Update cancelled
			/// </summary>
			Cancelled,
		}

		/// <summary>
		/// Control the flow of the firmware update on the controller - this manages the DB and markers
		/// </summary>
		/// <param name="request">The firmware update request</param>
		public FirmwareUpdateSession(FirmwareUpdateRequestMessage request)
		{
			// Passes this session together with the same request value that PublishFollowUpRequest
			// and PublishStatus send as the operation value.
			InstanceHolder139.InvokeStatic(this, InstanceHolder100.Invoke(request));
			this.request = request;
		}

		internal UpdateState State
		{
			get
			{
				return this.state;
			}
		}

		/// <summary>
		/// The operation ID being used to distinguish us.
		/// </summary>
		public Guid OperationID
		{
			get
			{
				return this.operationID;
			}
			private set
			{
				this.operationID = value;
			}
		}

		/// <summary>
		/// Perform some actions on a Firmware update request message
		/// </summary>
		internal void Start()
		{
			// The ORM session is opened only to load the controller for the start event and is
			// passed to SingletonHolder0124 in finally, even if raising the event throws.
			ISession session = ControllerCoordinator.Instance.CreateOrmSession();
			try
			{
				Controller controller = session.GetObject<IXLAVO.Integriti.DbObjects.Controller>(ControllerIdHolder.Invoke(this.request));
				ControllerCoordinator.Instance.GenerateControllerEvent(Transitions.FirmwareUpdate, Levels.Information, SingletonHolder105.InvokeStatic(), controller, SingletonHolder0053.InvokeStatic(StringResources.GetString(12559), new object[]
				{
					this.GetTargetDescription(),
					SingletonHolder16.Invoke(controller),
					Laurel.Invoke(controller),
					FileNameHolder.Invoke(FileInfoHolder.Invoke(this.request))
				}));
			}
			finally
			{
				if (session != null)
				{
					SingletonHolder0124.Invoke(session);
				}
			}
			// A direct file action first asks the controller to install the file; the upload only
			// happens later if that request fails while still Starting.
			if (DirectFileActionHolder.Invoke(this.request))
			{
				this.state = FirmwareUpdateSession.UpdateState.Starting;
				// In Starting the status reports 10 percent, and it is not halved because this
				// branch is a direct file action.
				this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(12701)), 0, 0);
				this.SendFileAction();
			}
			else
			{
				// No status is published here; the first Uploading status comes from the first
				// transfer update.
				this.state = FirmwareUpdateSession.UpdateState.Uploading;
				this.SendUploadFile();
			}
		}

		/// <summary>
		/// Cancel the firmware update
		/// </summary>
		internal void Cancel()
		{
			// A repeat Cancel returns without publishing a second status or event.
			if (this.state == FirmwareUpdateSession.UpdateState.Cancelled)
			{
				return;
			}
			this.state = FirmwareUpdateSession.UpdateState.Cancelled;
			// Cancelled reports 0 percent and the Cancelled operation state; later transfer
			// updates are ignored because HandleTransferStatus acts only in Uploading.
			this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(12764)), 0, 0);
			ISession session = ControllerCoordinator.Instance.CreateOrmSession();
			try
			{
				Controller controller = session.GetObject<IXLAVO.Integriti.DbObjects.Controller>(ControllerIdHolder.Invoke(this.request));
				ControllerCoordinator.Instance.GenerateControllerEvent(Transitions.FirmwareUpdate, Levels.Information, SingletonHolder105.InvokeStatic(), controller, SingletonHolder0053.InvokeStatic(StringResources.GetString(12847), new object[]
				{
					this.GetTargetDescription(),
					SingletonHolder16.Invoke(controller),
					Laurel.Invoke(controller)
				}));
			}
			finally
			{
				if (session != null)
				{
					SingletonHolder0124.Invoke(session);
				}
			}
		}

		/// <summary>
		/// Handle a controller file IO result message
		/// </summary>
		/// <param name="message">The file IO result</param>
		internal void HandleFileIOResult(ControllerFileIOResultMessage message)
		{
			// Only replies that pass the messageID check are dispatched; actions other than Upload
			// and Install are ignored.
			if (!Holder0732.InvokeStatic(this.messageID, Kelp.Invoke(message)))
			{
				switch (ProtectedSingletonHolder066.Invoke(message))
				{
				case FileAction.Upload:
					// The double cast compiles for any message but throws InvalidCastException at
					// run time if the object is not a FileTransferStatusUpdateMessage.
					this.HandleTransferStatus((FileTransferStatusUpdateMessage)(object)message);
					break;
				case FileAction.Install:
					this.HandleFileActionResult(message);
					break;
				}
			}
		}

		private void HandleFileActionResult(ControllerFileIOResultMessage message)
		{
			// FileExists counts as success so that a file already on the controller can be
			// committed as existing.
			if (SingletonHolder1422.Invoke(message) == FileIOError.None || SingletonHolder1422.Invoke(message) == FileIOError.FileExists)
			{
				// A success reply in any other state (Uploading, Transferred, Verifying and so on)
				// falls through to the return and changes nothing.
				if (this.state == FirmwareUpdateSession.UpdateState.Installing || this.state == FirmwareUpdateSession.UpdateState.Starting)
				{
					this.state = FirmwareUpdateSession.UpdateState.Transferred;
					this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(12966)), 0, 0);
					this.fileExisted = SingletonHolder1422.Invoke(message) == FileIOError.FileExists;
					// useExisting starts as whether the file existed, and can then be cleared by
					// the controller check and forced on by ForceExisting.
					bool useExisting = this.fileExisted;
					if (useExisting)
					{
						// Any exception while loading the controller or computing the value is
						// swallowed, so useExisting stays true.
						try
						{
							ISession session = ControllerCoordinator.Instance.CreateOrmSession();
							try
							{
								// When the value Holder019 computes from the controller record is
								// 2 or more, the existing file is not reused and a plain Commit is
								// requested.
								if (Holder019.Invoke(InstanceHolder0412.InvokeStatic(SharedHolder140.Invoke(session.GetObject<IXLAVO.Integriti.DbObjects.Controller>(Holder071.Invoke(message))))) >= 2)
								{
									useExisting = false;
								}
							}
							finally
							{
								if (session != null)
								{
									SingletonHolder0124.Invoke(session);
								}
							}
						}
						catch (Exception)
						{
						}
					}
					// ForceExisting in the request overrides both the FileExists result and the
					// controller check.
					if (SingletonHolder1134.Invoke(this.request) == FirmwareUpdateFunction.ForceExisting)
					{
						useExisting = true;
					}
					this.PublishFollowUpRequest(useExisting);
				}
				else if (this.state == FirmwareUpdateSession.UpdateState.Finalizing)
				{
					this.state = FirmwareUpdateSession.UpdateState.Completed;
					this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(13039)), 0, 0);
				}
				return;
			}
			// An install error outside Starting ends the update with the reply's reason; in
			// Starting it means the file must be uploaded first.
			if (this.state != FirmwareUpdateSession.UpdateState.Starting)
			{
				this.Fail(SingletonHolder0633.Invoke(message));
				return;
			}
			this.state = FirmwareUpdateSession.UpdateState.Uploading;
			this.SendUploadFile();
		}

		private void HandleTransferStatus(FileTransferStatusUpdateMessage message)
		{
			// This repeats the check from HandleFileIOResult, so a direct call with a stale reply
			// is also ignored.
			if (Holder0732.InvokeStatic(this.messageID, Kelp.Invoke(message)))
			{
				return;
			}
			if (this.state == FirmwareUpdateSession.UpdateState.Uploading)
			{
				// Progress is passed as done and total; for example 512 of 1024 gives 20 + 25 = 45
				// percent, halved to 22 when the request is not a direct file action.
				this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(13211)), ProtectedSingletonHolder084.Invoke(message), (int)Yellowhammer.Invoke(SingletonHolder0023.Invoke(message)));
				// Any state other than Completed or InProgress, such as Failed or Cancelled, ends
				// the update via Fail.
				if (SingletonHolder0793.Invoke(message) == AsyncOperationState.Completed)
				{
					// After an upload, a direct file action still needs the install request;
					// otherwise a Commit follow-up is sent, and a successful install-type reply in
					// Finalizing completes the update.
					if (DirectFileActionHolder.Invoke(this.request))
					{
						this.state = FirmwareUpdateSession.UpdateState.Installing;
						this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(12701)), 0, 0);
						this.SendFileAction();
					}
					else
					{
						this.state = FirmwareUpdateSession.UpdateState.Finalizing;
						this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(13240)), 0, 0);
						this.PublishFollowUpRequest(false);
					}
				}
				else if (SingletonHolder0793.Invoke(message) != AsyncOperationState.InProgress)
				{
					this.Fail(SingletonHolder0633.Invoke(message));
				}
			}
		}

		/// <summary>
		/// Move on to verifying the file once it has been transferred
		/// </summary>
		internal void ProceedAfterTransfer()
		{
			// Called from outside once the file is on the controller; in any state other than
			// Transferred it does nothing.
			if (this.state == FirmwareUpdateSession.UpdateState.Transferred)
			{
				this.state = FirmwareUpdateSession.UpdateState.Verifying;
				// The two branches differ only in which resource text is published at 90 percent.
				if (this.fileExisted)
				{
					this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(13293)), 0, 0);
					return;
				}
				this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(13418)), 0, 0);
			}
		}

		/// <summary>
		/// Check the file version reported by the controller against the supplied file
		/// </summary>
		/// <param name="panelInfo">The information reported by the controller</param>
		internal void ValidateFileVersion(IXLAVO.Integriti.WELLEVIO.PanelInfoCommand panelInfo)
		{
			// Acts only after ProceedAfterTransfer, so repeated panel-info reports after
			// completion or failure are ignored.
			if (this.state != FirmwareUpdateSession.UpdateState.Verifying)
			{
				return;
			}
			ISession session = ControllerCoordinator.Instance.CreateOrmSession();
			try
			{
				ControllerFileDataObject controllerFileDataObject = session.GetObject<ControllerFileDataObject>(Redstart.Invoke(this.request));
				Version version = default(Version);
				// With no file record, a resource string is parsed instead; if parsing fails, no
				// comparison is made and the update completes.
				if (SingletonHolder69.InvokeStatic((controllerFileDataObject == null) ? StringResources.GetString(13491) : SingletonHolder011.Invoke(controllerFileDataObject), ref version))
				{
					// All four version components must match the controller's reported version;
					// one mismatch fails the update.
					if (Holder019.Invoke(version) != MajorVersionHolder.Invoke(panelInfo.PanelVersionNumber.GetVersion()) || Holder0152.Invoke(version) != Holder1312.Invoke(panelInfo.PanelVersionNumber.GetVersion()) || SharedHolder124.Invoke(version) != ProtectedSingletonHolder060.Invoke(panelInfo.PanelVersionNumber.GetVersion()) || SingletonHolder058.Invoke(version) != SingletonHolder32.Invoke(panelInfo.PanelVersionNumber.GetVersion()))
					{
						this.Fail(TranslateHolder.InvokeStatic(StringResources.GetString(13536)));
						return;
					}
				}
				// Completed also makes PublishStatus queue the module update with the firmware
				// tracker.
				this.state = FirmwareUpdateSession.UpdateState.Completed;
				this.PublishStatus(TranslateHolder.InvokeStatic(StringResources.GetString(13605)), 0, 0);
				Controller controller = session.GetObject<IXLAVO.Integriti.DbObjects.Controller>(ControllerIdHolder.Invoke(this.request));
				ControllerCoordinator.Instance.GenerateControllerEvent(Transitions.FirmwareUpdate, Levels.Information, SingletonHolder105.InvokeStatic(), controller, SingletonHolder0053.InvokeStatic(StringResources.GetString(13624), new object[]
				{
					this.GetTargetDescription(),
					SingletonHolder16.Invoke(controller),
					Laurel.Invoke(controller),
					FileNameHolder.Invoke(FileInfoHolder.Invoke(this.request))
				}));
			}
			finally
			{
				if (session != null)
				{
					SingletonHolder0124.Invoke(session);
				}
			}
		}

		private void SendUploadFile()
		{
			// A fresh id is taken before building the message so the transfer updates for this
			// upload pass the messageID check.
			this.messageID = SingletonHolder1024.InvokeStatic();
			UploadFileMessage uploadFileMessage = InstanceHolder115.InvokeStatic(this.messageID, ControllerIdHolder.Invoke(this.request));
			SingletonHolder022.Invoke(uploadFileMessage, FileInfoHolder.Invoke(this.request));
			FileDataIdSetterHolder.Invoke(uploadFileMessage, Redstart.Invoke(this.request));
			ControllerCoordinator.Instance.PublishMessage(uploadFileMessage);
		}

		private void PublishFollowUpRequest(bool useExisting = false)
		{
			Guid operation = InstanceHolder100.Invoke(this.request);
			int controllerId = ControllerIdHolder.Invoke(this.request);
			ControllerFileInfo fileInfo = FileInfoHolder.Invoke(this.request);
			FirmwareUpdateFunction function;
			// Commit installs the transferred file; CommitExisting is chosen when the controller
			// already had it.
			if (!useExisting)
			{
				function = FirmwareUpdateFunction.Commit;
			}
			else
			{
				function = FirmwareUpdateFunction.CommitExisting;
			}
			FirmwareUpdateRequestMessage message = UpdateRequestFactoryHolder.InvokeStatic(operation, controllerId, fileInfo, function);
			// The new id is stored in messageID in the same expression, so the reply to this
			// follow-up is the one that is handled.
			SingletonHolder0912.Invoke(message, this.messageID = SingletonHolder1024.InvokeStatic());
			// Copies the remaining request fields so the follow-up targets the same module and
			// target as the original request.
			Holder0982.Invoke(message, Holder013.Invoke(this.request));
			ModuleTypeSetterHolder.Invoke(message, SingletonHolder0264.Invoke(this.request));
			TargetSetterHolder.Invoke(message, SingletonHolder1223.Invoke(this.request));
			ProtectedSingletonHolder028.Invoke(message, Brarozo.Invoke(this.request));
			ControllerCoordinator.Instance.PublishMessage(message);
		}

		private void SendFileAction()
		{
			// Replacing messageID means replies to any earlier upload no longer match.
			this.messageID = SingletonHolder1024.InvokeStatic();
			ControllerFileIOMessage controllerFileIOMessage = Holder0212.InvokeStatic(this.messageID, ControllerIdHolder.Invoke(this.request), FileAction.Install);
			SingletonHolder022.Invoke(controllerFileIOMessage, FileInfoHolder.Invoke(this.request));
			ControllerCoordinator.Instance.PublishMessage(controllerFileIOMessage);
		}

		private void Fail(string reason)
		{
			// Failed reports 100 percent with the Failed operation state, and the reason is used
			// both as status text and as the event argument.
			this.state = FirmwareUpdateSession.UpdateState.Failed;
			this.PublishStatus(reason, 0, 0);
			ISession session = ControllerCoordinator.Instance.CreateOrmSession();
			try
			{
				Controller controller = session.GetObject<IXLAVO.Integriti.DbObjects.Controller>(ControllerIdHolder.Invoke(this.request));
				ControllerCoordinator.Instance.GenerateControllerEvent(Transitions.FirmwareUpdate, Levels.Information, SingletonHolder105.InvokeStatic(), controller, SingletonHolder0053.InvokeStatic(StringResources.GetString(13798), new object[]
				{
					this.GetTargetDescription(),
					SingletonHolder16.Invoke(controller),
					Laurel.Invoke(controller),
					reason
				}));
			}
			finally
			{
				if (session != null)
				{
					SingletonHolder0124.Invoke(session);
				}
			}
		}

		private string GetTargetDescription()
		{
			// The description comes from the translated direct-action text, else from
			// SingletonHolder1223 when no module type is set, else from the module type.
			if (DirectFileActionHolder.Invoke(this.request))
			{
				return TranslateHolder.InvokeStatic(StringResources.GetString(13919));
			}
			if (SingletonHolder0264.Invoke(this.request) == ModuleType.None)
			{
				return SingletonHolder0054.InvokeStatic(SingletonHolder1223.Invoke(this.request));
			}
			return SingletonHolder0054.InvokeStatic(SingletonHolder0264.Invoke(this.request));
		}

		private void PublishStatus(string status, int done = 0, int total = 0)
		{
			// Idle has no case, so it reports 0 percent and NotStarted.
			int progress = 0;
			switch (this.state)
			{
			case FirmwareUpdateSession.UpdateState.Starting:
				progress = 10;
				break;
			case FirmwareUpdateSession.UpdateState.Uploading:
				// Uploading spans 20 to 70 percent: done equal to total gives 20 + 50 = 70.
				progress = 20 + (int)((double)done / (double)total * 50.0);
				break;
			case FirmwareUpdateSession.UpdateState.Installing:
				progress = 70;
				break;
			case FirmwareUpdateSession.UpdateState.Finalizing:
				progress = 75;
				break;
			case FirmwareUpdateSession.UpdateState.Transferred:
				progress = 80;
				break;
			case FirmwareUpdateSession.UpdateState.Verifying:
				progress = 90;
				break;
			case FirmwareUpdateSession.UpdateState.Cancelled:
				progress = 0;
				break;
			case FirmwareUpdateSession.UpdateState.Completed:
			case FirmwareUpdateSession.UpdateState.Failed:
				progress = 100;
				break;
			}
			AsyncOperationState operationState = AsyncOperationState.NotStarted;
			switch (this.state)
			{
			case FirmwareUpdateSession.UpdateState.Starting:
			case FirmwareUpdateSession.UpdateState.Uploading:
			case FirmwareUpdateSession.UpdateState.Installing:
			case FirmwareUpdateSession.UpdateState.Transferred:
			case FirmwareUpdateSession.UpdateState.Verifying:
			case FirmwareUpdateSession.UpdateState.Finalizing:
				operationState = AsyncOperationState.InProgress;
				break;
			case FirmwareUpdateSession.UpdateState.Completed:
				operationState = AsyncOperationState.Completed;
				break;
			case FirmwareUpdateSession.UpdateState.Cancelled:
				operationState = AsyncOperationState.Cancelled;
				break;
			case FirmwareUpdateSession.UpdateState.Failed:
				operationState = AsyncOperationState.Failed;
				break;
			}
			// Queuing happens on every Completed status, whether it is reached through Finalizing
			// or through verification.
			if (operationState == AsyncOperationState.Completed)
			{
				FirmwareTrackerHolder.Invoke(ControllerCoordinator.Instance).QueueModuleUpdate(ControllerIdHolder.Invoke(this.request), SingletonHolder017.Invoke(FileInfoHolder.Invoke(this.request)), Holder013.Invoke(this.request), SingletonHolder1223.Invoke(this.request));
			}
			// This exact done value overrides the state-based percentage with 70 before the
			// halving below.
			if (done == 67107840)
			{
				progress = 70;
			}
			// Requests that are not direct file actions report half the percentage, so Completed
			// shows 50 and Finalizing shows 37 through integer division.
			progress = DirectFileActionHolder.Invoke(this.request) ? progress : progress / 2;
			FirmwareUpdateStatusMessage statusMessage = SingletonHolder0534.InvokeStatic(InstanceHolder100.Invoke(this.request), operationState, ControllerIdHolder.Invoke(this.request), FileInfoHolder.Invoke(this.request), progress, status);
			ControllerCoordinator.Instance.PublishMessage(statusMessage);
		}
	}
}
