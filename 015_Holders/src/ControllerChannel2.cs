/*
 * Translates server-side requests into protocol commands for one controller on the A_NET channel,
 * and turns the controller's replies back into status messages for the requests that caused them.
 * Outgoing requests that expect an answer are stored in a MessageStore keyed by the command's
 * sequence id. HandleMessage later routes action replies and card-data replies to handlers that
 * look the request up again by that sequence and reply to it. Misc-info commands from the
 * controller are not matched to any request; they are raised as controller events. Static helpers
 * choose which controller connections an action concerns and turn numeric result codes into
 * display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IR.ServiceCommon;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.WELLEVIO;
using Action = IXLAVO.Integriti.DbObjects.Action;
using Message = IXLAVO.ORM.Message;

namespace Holders
{
    /// <summary>
    /// Channel handler bound to the A_NET channel type; every command it builds is created with
    /// that same channel type.
    /// </summary>
    public sealed class ControllerChannel2 : ChannelHandlerBase
    {
        /// <summary>
        /// Holds pending request messages keyed by command sequence number, so that an asynchronous
        /// reply can be routed back to the request that caused it.
        /// </summary>
        private MessageStore m_osdpConverter;

        /// <summary>
        /// Text resource ids indexed by the numeric value of ACTION_PRESULT_T; DescribeActionResult
        /// reads position N for value N, so the order here must follow the enum's values. It holds
        /// 42 entries, so values 0 to 41 have text.
        /// </summary>
        private static readonly int[] s_actionResultTextIds =
        {
            40084, 15005, 40097, 40142, 40157, 40184, 40213, 40240, 40277, 40312,
            40341, 40370, 40399, 40424, 40459, 40494, 40521, 40558, 40595, 40634,
            40655, 40686, 40713, 40736, 40757, 40806, 40827, 40856, 40911, 40932,
            40963, 40998, 41025, 41050, 41077, 41102, 41137, 41162, 41187, 41216,
            41249, 41288
        };

        /// <summary>
        /// Text resource ids indexed by the numeric value of WELLEVIO_MISC_RESULT; its 5 entries
        /// cover values 0 to 4, read by DescribeMiscResult.
        /// </summary>
        private static readonly int[] s_miscResultTextIds =
        {
            41364, 15005, 34751, 41383, 41394
        };

        #region Disposable Constructor   

        public ControllerChannel2(ControllerConnection3 p_parent)
            : base(p_parent, WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_TYPE_A_NET)
        {
            // The store is created for this controller's ID and lives as long as the channel.
            m_osdpConverter = new MessageStore(p_parent.Controller.ID);
        }

        public override void Shutdown()
        {
            // Runs the store's processing before base.Shutdown, so it happens while the base
            // channel has not yet been shut down.
            m_osdpConverter.ProcessMessages();

            base.Shutdown();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds every door and area on this controller and sends a lock action for each door that
        /// is Unlocked and each area that is Unset. Items whose State is null are skipped. The
        /// commands go through the private HandleInvokeAction, so no status reply is tracked for
        /// them.
        /// </summary>
        internal void ResetUnlockedDoorsAndAreas()
        {
            // The ORM session is disposed at the end of the block; the entities are read and the
            // commands sent while it is still open.
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                // Check Doors
                var doors = session.CreateQuery<Door>()
                    .Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(13919), Connection.Controller.ID))
                    .List();

                foreach (Door door in doors)
                {
                    DoorState state = door.State;
                    if (state != null)
                    {
                        // Only Unlocked doors are acted on; doors in any other state are left as
                        // they are.
                        if (state.State == DoorState.DState.Unlocked)
                        {
                            DoorAction doorAction = new DoorAction();
                            doorAction.Entity = door;
                            doorAction.Predicate = ActionPredicate.Lock;

                            HandleInvokeAction(doorAction);
                        }
                    }
                }

                // Check Areas
                var areas = session.CreateQuery<Area>()
                    .Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(13919), Connection.Controller.ID))
                    .List();

                foreach (Area area in areas)
                {
                    AreaState state = area.State;
                    if (state != null)
                    {
                        // Only areas in the Unset state get an action; its predicate is set to
                        // Lock, the same predicate used for doors.
                        if (state.State == AreaState.AState.Unset)
                        {
                            AreaAction areaAction = new AreaAction();
                            areaAction.Entity = area;
                            areaAction.Predicate = ActionPredicate.Lock;

                            HandleInvokeAction(areaAction);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the connections from the given list that an action concerns. The checks run in
        /// order: a controller-owned entity, then a list entity, then special cases by action type;
        /// anything else gives an empty sequence. The Where results are deferred, so they filter
        /// the list at the time the caller enumerates them.
        /// </summary>
        public static IEnumerable<ControllerConnection3> SelectAffectedControllers(Action action, List<ControllerConnection3> connections)
        {
            EntityAction entityAction = action as EntityAction;

            // A controller-owned target matches only the connection whose controller ID equals the
            // entity's controller ID.
            if (entityAction != null && entityAction.Entity is IControllerEntity)
            {
                return connections.Where(c => c.Controller.ID == ((IControllerEntity)entityAction.Entity).Controller.ID);
            }

            if (entityAction != null && entityAction.Entity is IListEntity)
            {
                // For a list target, the controller IDs are gathered up front from members that
                // are controller-owned; other member types are ignored. For example, members on
                // controllers 3, 3 and 7 select the connections for 3 and 7.
                List<int> controllerIds = ((IListEntity)entityAction.Entity).Members
                    .OfType<IControllerEntity>()
                    .Select(m => m.Controller.Id)
                    .ToList();

                return connections.Where(c => controllerIds.Contains(c.Controller.ID));
            }

            switch (action.ActionType)
            {
                case ActionType.GlobalOperation:
                    // A global operation with no target entity goes to every connection; one with
                    // an entity falls through to the empty result.
                    if (entityAction.Entity == null)
                    {
                        return connections;
                    }
                    break;
                case ActionType.SetUserArea:
                    SetUserAreaAction setUserAreaAction = (SetUserAreaAction)action;

                    // A controller-owned area or location goes to its own controller. A null
                    // target or a Location goes to all connections. Any other kind of target gives
                    // no connections.
                    if (setUserAreaAction.AreaOrLocation is IControllerEntity)
                    {
                        return connections.Where(c => c.Controller.ID == ((IControllerEntity)setUserAreaAction.AreaOrLocation).Controller.ID);
                    }

                    if (setUserAreaAction.AreaOrLocation != null && !(setUserAreaAction.AreaOrLocation is Location))
                    {
                        break;
                    }

                    return connections;
                case ActionType.FloorLiftUnlock:
                case ActionType.FloorLiftLock:
                case ActionType.FloorLiftSecure:
                case ActionType.FloorLiftFree:
                case ActionType.FloorLiftTimedUnlock:
                case ActionType.FloorLiftSetOutput:
                    FloorLiftActionBase floorLiftAction = (FloorLiftActionBase)action;

                    if (floorLiftAction != null)
                    {
                        // The lift entity takes precedence. If it is not a ControllerEntity, the
                        // floor entity is tried as a ControllerEntity and then as a list, whose
                        // controller-owned members are checked for each connection.
                        ControllerEntity liftController = floorLiftAction.LiftEntity as ControllerEntity;
                        if (liftController != null)
                        {
                            return connections.Where(c => c.Controller.ID == liftController.Controller.ID);
                        }

                        ControllerEntity doorController = floorLiftAction.FloorEntity as ControllerEntity;
                        if (doorController != null)
                        {
                            return connections.Where(c => c.Controller.ID == doorController.Controller.ID);
                        }

                        IListEntity listEntity = floorLiftAction.FloorEntity as IListEntity;
                        if (listEntity != null)
                        {
                            return connections.Where(c => listEntity.Members
                                .OfType<IControllerEntity>()
                                .Select(m => m.Controller.Id)
                                .Contains(c.Controller.ID));
                        }
                    }
                    break;
            }

            return Enumerable.Empty<ControllerConnection3>();
        }

        internal void HandleVirtualCardRead(InvokeVirtualCardReadMessage invokeVirtualCardReadMessage)
        {
            // Builds a card-data command that simulates a read at one reader. The module type and
            // number come from the message's entity, and the reader number from the message; both
            // numbers are narrowed to a byte.
            WELLEVIO_CARD_DATA_CMD_T payload = new WELLEVIO_CARD_DATA_CMD_T
            {
                m_mod_type = CONVERT.ListDataType_IRDB_To_WELLEVIO(invokeVirtualCardReadMessage.Entity.ListEntityType).ListDataType,
                m_mod_num = (byte)invokeVirtualCardReadMessage.Entity.ControllerIndex,
                m_rdr_num = (byte)invokeVirtualCardReadMessage.ReaderNumber
            };

            byte[] localCardData = invokeVirtualCardReadMessage.CardData;

            // The card data is normalised to exactly 11 bytes. Longer input keeps its last 11
            // bytes; shorter input is left-padded with zeros. For example, 8 bytes get 3 leading
            // zeros, and 14 bytes lose their first 3.
            byte[] cardData = localCardData.Length >= 11
                ? localCardData.Skip(localCardData.Length - 11).ToArray()
                : Enumerable.Concat(new byte[11 - localCardData.Length], localCardData).ToArray();

            byte numBits = (byte)invokeVirtualCardReadMessage.FacilityCodeBits;

            // A zero facility-code bit count means the count is derived. Twelve bytes of data are
            // read as a leading count byte followed by 11 data bytes, so byte 0 becomes the count
            // and the normalising step has already dropped it. Any other length uses 8 bits per
            // byte; for example, 5 bytes give 40.
            if (numBits == 0)
            {
                if (localCardData.Length == 12)
                {
                    numBits = localCardData[0];
                }
                else
                {
                    numBits = (byte)(localCardData.Length * 8);
                }
            }

            payload.m_card_data.m_num_bits = numBits;
            IXLAVO.Integriti.ServerCommon.Model.External.Integriti_CONVERT.CopyTo(ref payload.m_card_data, cardData);

            PayloadMessage<WELLEVIO_CARD_DATA_CMD_T> request = new PayloadMessage<WELLEVIO_CARD_DATA_CMD_T>(WELLEVIO_COMMAND_T.WELLEVIO_IM_EX_CMD_CARD_DATA, payload);
            request.Session = CurrentSession;

            // The caller is told the request was Sent before SendMessage runs; the final outcome
            // arrives later through the stored message.
            invokeVirtualCardReadMessage.Reply(new InvokeActionStatusMessage(invokeVirtualCardReadMessage.OperationId,
                Connection.Controller.ID, AsyncOperationState.Sent,
                InvokeActionStatusMessage.ActionErrors.Success, StringResources.GetString(39325)));

            // The request is stored under the SequenceId it holds when SendMessage invokes the
            // callback. A reply whose sequence matches this is then answered in
            // Handle_CMD_Card_Data_Reply or Handle_CMD_Action_Reply.
            SendMessage(request, () =>
                {
                    m_osdpConverter.SetMessage(request.SequenceId, invokeVirtualCardReadMessage);
                });
        }

        /// <summary>
        /// Sends an action issued internally, with no requester waiting. A conversion failure drops
        /// the action silently, the edge is always Activate, and the null callback stores nothing.
        /// A later reply therefore has no stored request to match here.
        /// </summary>
        private void HandleInvokeAction(Action action)
        {
            ACTION_T act = default(ACTION_T);

            if (!new ActionValidator(Connection.Controller, new ActionRules()).TryConvert(action, ref act))
            {
                return;
            }

            ActionCommand command = new ActionCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_TYPE_A_NET);
            command.Action = act;
            command.RequiresReply = true;
            command.Activate = true;

            EntityAction entityAction = action as EntityAction;
            if (entityAction != null)
            {
                // Only entity actions carry a target; other actions are sent with the command's
                // default target.
                command.Target = CONVERT.EntityReference_IRDB_TO_WELLEVIO(entityAction.Entity);
            }

            SendMessage(command, null);
        }

        /// <summary>
        /// Handles an action request from a client. It validates and converts the action, checks
        /// partition access for both the message entity and the action entity, and sets the edge.
        /// It then replies Sent and sends the command, keeping the request for the final reply.
        /// </summary>
        public void HandleInvokeAction(InvokeActionMessage message)
        {
            ACTION_T action = default(ACTION_T);

            if (!new ActionValidator(Connection.Controller, new ActionRules()).TryConvert(message.Action, ref action))
            {
                message.Reply(new InvokeActionStatusMessage(message.ActionId, Connection.Controller.ID,
                    AsyncOperationState.Failed, InvokeActionStatusMessage.ActionErrors.InvalidAction,
                    IXLAVO.Util.TS.Translate(StringResources.GetString(39362))));
                return;
            }

            GlobalEntity globalEntity = message.Entity as GlobalEntity;

            // A GlobalEntity restricts access when PartitionOrControllerID is nonzero: it must
            // then equal this controller's PartitionID, otherwise the request fails with
            // AuthenticationError. Zero means no restriction.
            if (globalEntity != null && globalEntity.PartitionOrControllerID != 0
                && globalEntity.PartitionOrControllerID != Connection.Controller.PartitionID)
            {
                message.Reply(new InvokeActionStatusMessage(message.ActionId, Connection.Controller.ID,
                    AsyncOperationState.Failed, InvokeActionStatusMessage.ActionErrors.AuthenticationError,
                    IXLAVO.Util.TS.Translate(StringResources.GetString(39421))));
                return;
            }

            EntityAction entityAction = message.Action as EntityAction;

            if (entityAction != null)
            {
                GlobalEntity actionGlobalEntity = entityAction.Entity as GlobalEntity;

                if (actionGlobalEntity != null && actionGlobalEntity.PartitionOrControllerID != 0
                    && actionGlobalEntity.PartitionOrControllerID != Connection.Controller.PartitionID)
                {
                    message.Reply(new InvokeActionStatusMessage(message.ActionId, Connection.Controller.ID,
                        AsyncOperationState.Failed, InvokeActionStatusMessage.ActionErrors.AuthenticationError,
                        IXLAVO.Util.TS.Translate(StringResources.GetString(39494))));
                    return;
                }
            }

            ActionCommand command = new ActionCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_TYPE_A_NET);
            command.Action = action;
            command.RequiresReply = true;
            command.Target = CONVERT.EntityReference_IRDB_TO_WELLEVIO(message.Entity);

            // Only Activate and Deactivate are sent. Any other edge type is logged and returns
            // without sending and without any reply to the message.
            switch (message.EdgeType)
            {
                case ActionEdgeType.Activate:
                    command.Activate = true;
                    break;
                case ActionEdgeType.Deactivate:
                    command.Activate = false;
                    break;
                default:
                    Logger.Log(LogLevel.WARNING, StringResources.GetString(39575), this.ToString(), message.EdgeType);
                    return;
            }

            // The Sent status goes out before the command is sent, so the requester always sees
            // Sent before any Success or Failed reply for the same ActionId.
            message.Reply(new InvokeActionStatusMessage(message.ActionId, Connection.Controller.ID,
                AsyncOperationState.Sent, InvokeActionStatusMessage.ActionErrors.Success, StringResources.GetString(39325)));

            int seq = SendMessage(command, () =>
                {
                    m_osdpConverter.SetMessage(command.SequenceId, message);
                });

            Logger.Log(LogLevel.DEBUG2, StringResources.GetString(39783),
                action.m_type.ToString(), Connection.Controller.Name, seq);
        }

        /// <summary>
        /// Sends a receipt or result acknowledgement to a module on the controller. The operation
        /// selects the misc control type; VirtualCardRead and every unlisted operation return
        /// without sending anything.
        /// </summary>
        internal void HandleControllerOperation(ControllerOperationMessage message)
        {
            ControllerOperationCommand command = new ControllerOperationCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_TYPE_A_NET);

            switch (message.Action)
            {
                case ControllerOperationMessage.Operation.ReceiptResponse:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_CARD_READER_ACTION_RESULT;
                    break;
                case ControllerOperationMessage.Operation.ReceiptSwipeResponse:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_SWIPE_ACTION_RESULT;
                    break;
                case ControllerOperationMessage.Operation.ReceiptDualSwipeResponse:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_DUAL_SWIPE_ACTION_RESULT;
                    break;
                case ControllerOperationMessage.Operation.ReceiptSwipeAndSmartResponse:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_SWIPE_EXPECT_SMART_ACTION_RESULT;
                    break;
                case ControllerOperationMessage.Operation.ReceiptAddCardResponse:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_ADD_CARD_ACTION_RESULT;
                    break;
                case ControllerOperationMessage.Operation.ReceiptUnlockCredentials:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_UNLOCK_CREDENTIALS_ACTION_RESULT;
                    // Only the unlock-credentials result carries the current and destination OSDP
                    // addresses from the message.
                    command.Payload.m_current_osdp_addr = message.OSDPFromAddress;
                    command.Payload.m_dest_ospd_addr = message.OSDPToAddress;
                    break;
                case ControllerOperationMessage.Operation.VirtualCardRead:
                    return;
                default:
                    return;
            }

            // The doer is always marked as coming from the user interface. With no DoerUser, a
            // null-offline key with index 0 is used instead of a user reference.
            command.Payload.m_doer.m_context = DOER_CONTEXT_T.DOER_CONTEXT_USER_INTERFACE;

            EntityKey doer = message.DoerUser != null ? CONVERT.EntityReference_IRDB_TO_WELLEVIO((Entity)message.DoerUser) : new EntityKey(STRUCT_TYPE_T.STRUCT_TYPE_NULL_OFFLINE, 0);
            command.Payload.m_doer.m_entity = doer.m_doer_entity;

            // The target module's type and number are looked up from the message's ContainerId
            // through MemberMappings; the index is narrowed to a byte.
            command.Payload.m_module.m_mod_type = CONVERT.ListDataType_IRDB_To_WELLEVIO(MemberMappings.GetController(message.ContainerId)).ListDataType;
            command.Payload.m_module.m_mod_num = (byte)MemberMappings.GetControllerIndex(message.ContainerId);

            // The null callback means no reply from the controller is matched back to this
            // message.
            int seq = SendMessage(command, null);

            Logger.Log(LogLevel.DEBUG2, StringResources.GetString(39783),
                message.Action.ToString(), Connection.Controller.Name, seq);
        }

        /// <summary>
        /// Asks the controller to process a user's card digest. When force is true the _BB variant
        /// of the digest operation is sent instead of the plain one. A null user is sent as the
        /// null-offline key.
        /// </summary>
        internal void SendUserCardUpdate(User user, bool force = false)
        {
            ControllerOperationCommand command = new ControllerOperationCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_TYPE_A_NET);

            command.MiscControlType = force == false ? WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_DIGEST_USER_OP : WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_DIGEST_USER_OP_BB;

            EntityKey doer = user != null ? CONVERT.EntityReference_IRDB_TO_WELLEVIO(user) : new EntityKey(STRUCT_TYPE_T.STRUCT_TYPE_NULL_OFFLINE, 0);
            command.Payload.m_doer.m_entity = doer.m_doer_entity;

            int seq = SendMessage(command, null);

            Logger.Log(LogLevel.DEBUG2, StringResources.GetString(39874),
               Connection.Controller.Name, seq);
        }

        /// <summary>
        /// Sends one of seven user or database maintenance operations, with the user as doer or the
        /// null-offline key when user is null. Any other operation returns without sending.
        /// </summary>
        internal void HandleUserOperation(ControllerOperationMessage.Operation action, User user)
        {
            ControllerOperationCommand command = new ControllerOperationCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_TYPE_A_NET);

            switch (action)
            {
                case ControllerOperationMessage.Operation.DigestTagVerification:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_DIGEST_TAG_VERIFICATION;
                    break;
                case ControllerOperationMessage.Operation.DigestUpdateUserCodes:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_DIGEST_UPDATE_USER_CODE;
                    break;
                case ControllerOperationMessage.Operation.RecoverUserDatabase:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_RECOVER_USER_DATABASE;
                    break;
                case ControllerOperationMessage.Operation.DigestReloadDatabase:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_DIGEST_RELOAD_DATABASE;
                    break;
                case ControllerOperationMessage.Operation.DigestGlobalFlag:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_CONFIRM_GLOBAL_FLAG_CONFIGS;
                    break;
                case ControllerOperationMessage.Operation.DigestGlobalCounter:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_CONFIRM_GLOBAL_COUNTER_CONFIGS;
                    break;
                case ControllerOperationMessage.Operation.DigestLocalAreas:
                    command.MiscControlType = WELLEVIO_MISC_CONTROL_TYPE.WELLEVIO_MISC_CONTROL_TYPE_DIGEST_LOCAL_AREAS;
                    break;
                default:
                    return;
            }

            EntityKey doer = user != null ? CONVERT.EntityReference_IRDB_TO_WELLEVIO(user) : new EntityKey(STRUCT_TYPE_T.STRUCT_TYPE_NULL_OFFLINE, 0);
            command.Payload.m_doer.m_entity = doer.m_doer_entity;

            int seq = SendMessage(command, null);

            Logger.Log(LogLevel.DEBUG2, StringResources.GetString(39783),
               action.ToString(), Connection.Controller.Name, seq);
        }
        #endregion

        #region Abstract Implementation

        /// <summary>
        /// Routes inbound protocol messages by command code. Each cast assumes the message object
        /// matches its command code; other commands are ignored.
        /// </summary>
        internal override void HandleMessage(ProtocolMessage message)
        {
            switch (message.Command)
            {
                case WELLEVIO_COMMAND_T.WELLEVIO_CMD_ACTION:
                    Handle_CMD_Action_Reply((ActionResultReply)message);
                    break;
                case WELLEVIO_COMMAND_T.WELLEVIO_IM_EX_CMD_MISC_INFO:
                    On_Misc_Info_CMD_Received((ControllerOperationCommand)message);
                    break;
                case WELLEVIO_COMMAND_T.WELLEVIO_IM_EX_CMD_CARD_DATA_REPLY:
                    Handle_CMD_Card_Data_Reply((PayloadMessage<WELLEVIO_CARD_DATA_REPLY_CMD_T>)message);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Completes a virtual card read from its card-data reply. The stored request is found by
        /// m_action_seq and the post result becomes an action status. On success the access result
        /// refines the detail, and a failed access becomes AuthenticationError.
        /// </summary>
        private void Handle_CMD_Card_Data_Reply(PayloadMessage<WELLEVIO_CARD_DATA_REPLY_CMD_T> reply)
        {
            Message message = m_osdpConverter.GetMessage(reply.Payload.m_action_seq);

            // With no stored request for that sequence there is nobody to reply to, so the reply
            // is only logged as a warning.
            if (message == null)
            {
                Logger.Log(LogLevel.WARNING, StringResources.GetString(39991),
                    this.ToString(), reply.SequenceRef);
                return;
            }

            InvokeActionStatusMessage.ActionErrors actionStatus;

            // SUCCESS and OK_7 count as success; NO_CHANGE_2, NOT_PROGD_43 and ERR_NO_CHANGE_1551
            // count as a controller rejection; every other code is a generic error.
            // Handle_CMD_Action_Reply repeats the same mapping for virtual card reads.
            switch (reply.Payload.m_post_result)
            {
                case GEN_RET_T.GEN_RET_SUCCESS:
                case GEN_RET_T.GEN_RET_OK_7:
                    actionStatus = InvokeActionStatusMessage.ActionErrors.Success;
                    break;
                case GEN_RET_T.GEN_RET_NO_CHANGE_2:
                case GEN_RET_T.GEN_RET_NOT_PROGD_43:
                case GEN_RET_T.GEN_RET_ERR_NO_CHANGE_1551:
                    actionStatus = InvokeActionStatusMessage.ActionErrors.ControllerReject;
                    break;
                default:
                    actionStatus = InvokeActionStatusMessage.ActionErrors.Error;
                    break;
            }

            InvokeActionStatusMessage.ResponseDetail responseDetail = InvokeActionStatusMessage.ResponseDetail.None;

            // The access detail is set only when posting succeeded; otherwise it stays None. An OK
            // access gives Access, FL gives AccessFail and turns the status into
            // AuthenticationError, and any other value gives Unknown.
            if (actionStatus == InvokeActionStatusMessage.ActionErrors.Success)
            {
                if (CARD_VERIFY_SYNC_AUTH_T.CARD_VERIFY_SYNC_AUTH_OK.Equals(reply.Payload.m_access_result))
                {
                    responseDetail = InvokeActionStatusMessage.ResponseDetail.Access;
                }
                else if (CARD_VERIFY_SYNC_AUTH_T.CARD_VERIFY_SYNC_AUTH_FL.Equals(reply.Payload.m_access_result))
                {
                    responseDetail = InvokeActionStatusMessage.ResponseDetail.AccessFail;
                    if (actionStatus == InvokeActionStatusMessage.ActionErrors.Success)
                    {
                        actionStatus = InvokeActionStatusMessage.ActionErrors.AuthenticationError;
                    }
                }
                else
                {
                    responseDetail = InvokeActionStatusMessage.ResponseDetail.Unknown;
                }
            }

            Guid guidAction = GetActionMessageId(message);

            // Success state is used only for a Success status. The raw post result's enum name is
            // the result text, and the detail is attached through ReceivedResult before the reply
            // is sent.
            InvokeActionStatusMessage result = new InvokeActionStatusMessage(guidAction,
                Connection.Controller.ID,
                (actionStatus == InvokeActionStatusMessage.ActionErrors.Success)
                    ? AsyncOperationState.Success : AsyncOperationState.Failed,
                (actionStatus), reply.Payload.m_post_result.ToString());

            result.ReceivedResult(responseDetail);

            message.Reply(result);
        }

        /// <summary>
        /// Completes a stored request from an action reply found by ActionSequence. Normally the
        /// ACTION_PRESULT_T result gives the status and text. For a virtual card read the same
        /// numeric result is read as a GEN_RET_T code, and the status and text are both replaced.
        /// </summary>
        private void Handle_CMD_Action_Reply(ActionResultReply reply)
        {
            Message message = m_osdpConverter.GetMessage(reply.ActionSequence);

            if (message == null)
            {
                Logger.Log(LogLevel.WARNING, StringResources.GetString(39991),
                    this.ToString(), reply.ToString());
                return;
            }

            Guid guidAction = GetActionMessageId(message);

            InvokeActionStatusMessage.ActionErrors actionStatus = ActionPresultToIntegritiActionError(reply.Result);

            string resultText = DescribeActionResult(reply.Result);

            if (message is InvokeVirtualCardReadMessage)
            {
                // The cast reinterprets the raw result value under the other enum, so the text
                // becomes that GEN_RET_T member's name rather than the translated action-result
                // text.
                GEN_RET_T postResult = (GEN_RET_T)reply.Result;
                resultText = postResult.ToString();

                switch (postResult)
                {
                    case GEN_RET_T.GEN_RET_SUCCESS:
                    case GEN_RET_T.GEN_RET_OK_7:
                        actionStatus = InvokeActionStatusMessage.ActionErrors.Success;
                        break;
                    case GEN_RET_T.GEN_RET_NO_CHANGE_2:
                    case GEN_RET_T.GEN_RET_NOT_PROGD_43:
                    case GEN_RET_T.GEN_RET_ERR_NO_CHANGE_1551:
                        actionStatus = InvokeActionStatusMessage.ActionErrors.ControllerReject;
                        break;
                    default:
                        actionStatus = InvokeActionStatusMessage.ActionErrors.Error;
                        break;
                }
            }

            AsyncOperationState operationState = (actionStatus == InvokeActionStatusMessage.ActionErrors.Success)
                ? AsyncOperationState.Success : AsyncOperationState.Failed;

            InvokeActionStatusMessage result = new InvokeActionStatusMessage(guidAction,
                Connection.Controller.ID, operationState, actionStatus, resultText);

            message.Reply(result);
        }

        /// <summary>
        /// Returns the ActionId of an InvokeActionMessage, the OperationId of an
        /// InvokeNonProgrammableActionMessage, or Guid.Empty for any other message type.
        /// </summary>
        internal static Guid GetActionMessageId(Message message)
        {
            InvokeActionMessage actionMessage = message as InvokeActionMessage;

            if (actionMessage != null)
            {
                return actionMessage.ActionId;
            }

            InvokeNonProgrammableActionMessage nonProgMessage = message as InvokeNonProgrammableActionMessage;

            if (nonProgMessage != null)
            {
                return nonProgMessage.OperationId;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Only SUCCESS maps to Success, and ACCESS_DENIED and NOT_AUTHORISED map to
        /// AuthenticationError. Every other result, including unlisted values, is a generic Error.
        /// </summary>
        private InvokeActionStatusMessage.ActionErrors ActionPresultToIntegritiActionError(ACTION_PRESULT_T actionStatus)
        {
            switch (actionStatus)
            {
                case ACTION_PRESULT_T.ACTION_PRESULT_SUCCESS:
                    return InvokeActionStatusMessage.ActionErrors.Success;
                case ACTION_PRESULT_T.ACTION_PRESULT_ACCESS_DENIED:
                case ACTION_PRESULT_T.ACTION_PRESULT_NOT_AUTHORISED:
                    return InvokeActionStatusMessage.ActionErrors.AuthenticationError;
                default:
                    return InvokeActionStatusMessage.ActionErrors.Error;
            }
        }

        /// <summary>
        /// Uses the enum's numeric value as an index into s_actionResultTextIds and translates the
        /// resource found there. For example, value 1 reads the second entry. Negative values or
        /// values of 42 and above fall back to a formatted text that shows the number.
        /// </summary>
        public static string DescribeActionResult(ACTION_PRESULT_T actionStatus)
        {
            int index = (int)actionStatus;

            if (index >= 0 && index < s_actionResultTextIds.Length)
            {
                return IXLAVO.Util.TS.Translate(StringResources.GetString(s_actionResultTextIds[index]));
            }

            return string.Format(StringResources.GetString(41327), index);
        }

        /// <summary>
        /// Works like DescribeActionResult over the 5-entry misc table. Values outside 0 to 4 give
        /// the formatted fallback, which is not passed through Translate.
        /// </summary>
        public static string DescribeMiscResult(WELLEVIO_MISC_RESULT actionStatus)
        {
            int index = (int)actionStatus;

            if (index >= 0 && index < s_miscResultTextIds.Length)
            {
                return IXLAVO.Util.TS.Translate(StringResources.GetString(s_miscResultTextIds[index]));
            }

            return string.Format(StringResources.GetString(41417), index);
        }

        /// <summary>
        /// A misc-info command from the controller does not complete any stored request. It becomes
        /// an information-level controller event, stamped with local time, whose text holds the
        /// controller name and the described misc result.
        /// </summary>
        private void On_Misc_Info_CMD_Received(ControllerOperationCommand reply)
        {
            ControllerCoordinator.Instance.GenerateControllerEvent(ReviewBase.Transitions.ControllerMiscInfo, ReviewBase.Levels.Information,
                DateTime.Now,
                string.Format(StringResources.GetString(41458), Connection.Controller.Name, DescribeMiscResult(reply.MiscResult)));
        }

        #endregion
    }
}
