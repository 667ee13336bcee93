/*
 * Dispatches messages that arrive on one controller channel and sends requests on that channel.
 * For an access request, the handler first resolves the user. If the user is known, the request
 * goes to the challenge-response manager with a message id packed from the request's identifier
 * and queue index, and HandleChallengeResponse later unpacks that id to build the reply. If no
 * user resolves and the licence feature is present, the handler checks local card records and
 * replies directly. PIN mismatches are matched to one of the user's cards and counted in a static
 * per-card attempt window shared by every handler instance, which can suppress the card. Panel
 * info is saved, and load-balancer status changes are passed to the connection.
 */
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Holders
{
    /// <summary>
    /// Handles access requests, PIN mismatches and status traffic for a controller channel.
    /// </summary>
    public sealed class AccessRequestHandler : ChannelHandlerBase
    {
        /// <summary>
        /// Channel given to the base class and set on the outgoing requests built in this class;
        /// replies use the base's ChannelType instead.
        /// </summary>
        private const WELLEVIO_CHANNEL_TYPES_T HandlerChannel = (WELLEVIO_CHANNEL_TYPES_T)2;

        private const WELLEVIO_COMMAND_T AcknowledgeCommand = (WELLEVIO_COMMAND_T)18;
        private const WELLEVIO_COMMAND_T UserWriteCommand = (WELLEVIO_COMMAND_T)21;
        private const WELLEVIO_COMMAND_T AurmRequestCommand = (WELLEVIO_COMMAND_T)36;
        private const WELLEVIO_COMMAND_T AurmReplyCommand = (WELLEVIO_COMMAND_T)37;
        private const WELLEVIO_COMMAND_T PanelInfoCommand = (WELLEVIO_COMMAND_T)88;
        private const WELLEVIO_COMMAND_T ConnectionChangeCommand = (WELLEVIO_COMMAND_T)97;
        private const WELLEVIO_COMMAND_T PinMismatchCommand = (WELLEVIO_COMMAND_T)102;

        private const UACCESS_RESULT_T AccessGranted = (UACCESS_RESULT_T)0;
        private const UACCESS_RESULT_T InvalidCredential = (UACCESS_RESULT_T)23;
        private const UACCESS_RESULT_T UnknownCard = (UACCESS_RESULT_T)34;
        private const UACCESS_RESULT_T ChallengeRejected = (UACCESS_RESULT_T)72;

        private const LogLevel ErrorLevel = (LogLevel)2;
        private const LogLevel TraceLevel = (LogLevel)4;
        private const LogLevel DetailLevel = (LogLevel)6;

        private const CredentialState SuppressedState = (CredentialState)7;
        private const EntityType DoorEntityType = (EntityType)18;
        private const FeatureType LocalCardCheckFeature = (FeatureType)20;
        private const ReviewBase.Transitions UnknownUserTransition = (ReviewBase.Transitions)76;
        private const ReviewBase.Levels UnknownUserLevel = (ReviewBase.Levels)3;
        private const WELLEVIO_LB_CS_STATUS_T ConnectStatus = (WELLEVIO_LB_CS_STATUS_T)1;
        private const int ConnectPort = 4711;

        /// <summary>
        /// Keyed by card Guid and static, so one count per card is shared by all handlers in the
        /// process, whichever controller reports the failure.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, AttemptWindow> attemptWindows = new ConcurrentDictionary<Guid, AttemptWindow>();

        public AccessRequestHandler(ControllerConnection3 connection) : base(connection, HandlerChannel)
        {
        }

        /// <summary>
        /// Each case casts the message to the type expected for that command, so a message whose
        /// type does not match throws InvalidCastException. Commands not listed here are ignored.
        /// </summary>
        internal override void HandleMessage(ProtocolMessage message)
        {
            switch (message.Command)
            {
                case AcknowledgeCommand:
                    HandleAcknowledge((EmptyReply)message);
                    break;
                case AurmRequestCommand:
                    HandleAurmRequest((PayloadMessage<WELLEVIO_AURM_REQUEST_CMD_T>)message);
                    break;
                case PanelInfoCommand:
                    HandlePanelInfo((IXLAVO.Integriti.WELLEVIO.PanelInfoCommand)message);
                    break;
                case PinMismatchCommand:
                    HandlePinMismatch((PayloadMessage<WELLEVIO_PIN_MISMATCH_CMD_T>)message);
                    break;
                case ConnectionChangeCommand:
                    HandleConnectionChange((LoadBalancerStatusMessage)message);
                    break;
            }
        }

        /// <summary>
        /// Returns whatever SendMessage returns for the status request.
        /// </summary>
        public int SendStatusRequest()
        {
            var request = new ReviewCommandMessage(HandlerChannel, DateTimeOffset.Now);
            return SendMessage(request, null);
        }

        public void SendCardInfo()
        {
            var info = new IXLAVO.Integriti.WELLEVIO.PanelInfoCommand();
            info.Channel = HandlerChannel;
            info.SendEmpty = true;
            SendMessage(info, null);
        }

        public void SendExpiryRequest()
        {
            // The controller's time zone is read here in its own short session, because the
            // callback below runs after that session has been disposed and needs only the captured
            // zone.
            var request = new ExpiryRequest(HandlerChannel) { IsRequest = true };
            TimeZoneInfo localZone;
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                localZone = session.GetObject<Controller>(Connection.Controller.ID).TimeZone;
            }
            // ExpiryTime is set inside the callback given to SendMessage, not at construction, so
            // the time reflects the moment the callback runs.
            SendMessage(request, () =>
            {
                DateTimeOffset now = DateTimeOffset.Now;
                TimeSpan offset = Connection.ClockOffset;
                // The controller's clock offset is subtracted and the result is converted to the
                // controller zone. For example, with an offset of +30 s and now at 10:00:30, the
                // time becomes 10:00:00 before conversion.
                request.ExpiryTime = TimeZoneInfo.ConvertTime(now.AddSeconds(-1d * offset.TotalSeconds), localZone);
            });
        }

        internal void HandleChallengeResponse(OperatorChallengeResponseMessage response)
        {
            // Reverses the packing in ForwardChallenge: the high 32 bits give the identifier and
            // the low 8 bits give the queue index. For example, 0x0000000500000003 yields
            // identifier 5 and queue index 3.
            uint identifier = (uint)(response.MessageId >> 32);
            byte queueIndex = (byte)(response.MessageId & 255L);

            // A User with only its ID set is enough to build the platform identifier. The session
            // below is opened only to look up the last-seen location.
            var target = new User();
            target.ID = response.TargetObjectId;

            var reply = new WELLEVIO_AURM_REPLY_CMD_T();
            // Any response not marked Programmed is answered with ChallengeRejected.
            reply.m_access_result = response.Programmed ? AccessGranted : ChallengeRejected;
            reply.m_identifier = identifier;
            reply.m_queue_index = queueIndex;
            reply.m_user = ActionRules.ToPlatformIdentifier<USERID_T, User>(target);
            reply.m_aurm_reply_version = 1;

            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                User user = session.GetObject<User>(response.TargetObjectId);
                // The location field is set only when the user exists and its last-seen entity is
                // a Location; otherwise it keeps its default value.
                if (user != null)
                {
                    var location = user.LastSeen.Entity as Location;
                    if (location != null)
                    {
                        reply.m_v1_user_location = ActionRules.ToPlatformIdentifier<LOCATION_T, Location>(location).m_number;
                    }
                }
            }

            var envelope = new PayloadMessage<WELLEVIO_AURM_REPLY_CMD_T>(AurmReplyCommand, reply);
            envelope.Channel = ChannelType;
            SendMessage(envelope, null);
        }

        internal void SendConnectCommand(IPAddress address)
        {
            var command = new LoadBalancerStatusMessage(HandlerChannel);
            // The address comes from the caller, and the port is always the fixed ConnectPort. The
            // command is logged twice before it is sent, once as a formatted line and once as its
            // Description.
            command.TargetEndPoint = new IPEndPoint(address, ConnectPort);
            command.Status = ConnectStatus;
            Log.WriteNamed(DetailLevel, StringResources.GetString(4295), string.Format(StringResources.GetString(41567), Connection.Controller.Name, address));
            Log.WriteNamed(DetailLevel, StringResources.GetString(4295), command.Description);
            SendMessage(command, null);
        }

        /// <summary>
        /// Logs the reporting address and hands the info to the connection to save.
        /// </summary>
        private void HandlePanelInfo(IXLAVO.Integriti.WELLEVIO.PanelInfoCommand info)
        {
            Logger.Log(DetailLevel, StringResources.GetString(41727), info.Address, "");
            Connection.SavePanelInfo(info);
        }

        private void HandleAcknowledge(EmptyReply reply)
        {
        }

        private void HandlePinMismatch(PayloadMessage<WELLEVIO_PIN_MISMATCH_CMD_T> mismatch)
        {
            // An id of 0 means the identifier in the mismatch did not resolve to a user on this
            // controller, so nothing is counted.
            long userId = FindUserId(mismatch.Payload.m_user);
            if (userId == 0L)
            {
                Logger.Log(DetailLevel, StringResources.GetString(41842));
                return;
            }

            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                User user = session.GetObject<User>(userId);
                if (user == null)
                {
                    Logger.Log(DetailLevel, string.Format(StringResources.GetString(41891), userId));
                    return;
                }

                // Only cards in an active state with a card type and format are eligible. The
                // query is lazy and is re-evaluated by each FirstOrDefault below.
                IEnumerable<Card> cards = user.Cards.Where(c =>
                    CredentialBase.ActiveCredentialStates.Contains(c.State)
                    && c.CardType != null
                    && c.CardType.Format != null);
                CARD_DATA_T credential = mismatch.Payload.m_credential;

                // Matching falls back in order: site-coded fields first, then the 12-byte raw
                // keys, then any active card of the user. A mismatch therefore always counts
                // against some card whenever the user has at least one eligible card.
                Card card = cards.FirstOrDefault(c =>
                        c.CardType.Format.HasSiteCode
                        && c.CardNumber == credential.m_site.m_card_num.ToString()
                        && c.CardType.SiteCode == (long)credential.m_site.m_site_num
                        && c.IssueLevel == credential.m_site.m_issue)
                    ?? cards.FirstOrDefault(c => c.CardData.SequenceEqual(new byte[] { credential.m_raw.m_num_bits }.Concat(credential.m_raw.GetData(0, 11)))
                        || c.CardData.SequenceEqual(new byte[1].Concat(credential.m_raw.GetData(0, 11))))
                    ?? cards.FirstOrDefault();
                // Null here only when the user has no eligible card at all.
                if (card == null)
                {
                    Logger.Log(DetailLevel, string.Format(StringResources.GetString(41956), user));
                    return;
                }

                RecordFailedAttempt(session, user, card);
            }
        }

        /// <summary>
        /// Counts a failed attempt for the card and suppresses the card once the
        /// configured number of failures falls within the reset window.
        /// </summary>
        private static void RecordFailedAttempt(ISession session, User user, Card card)
        {
            SystemSettings settings = session.CreateQuery<SystemSettings>().FirstResult();
            // Counting needs all three settings to be positive. If settings are missing or any
            // value is zero or negative, the attempt is only logged.
            if (settings == null || settings.FailedBadgesMax <= 0 || settings.SuppressBadgeHours <= 0 || settings.ResetCountHours <= 0)
            {
                Logger.Log(DetailLevel, string.Format(StringResources.GetString(42063), user));
                return;
            }

            TimeSpan resetWindow = TimeSpan.FromHours(settings.ResetCountHours);
            int maxAttempts = settings.FailedBadgesMax;
            TimeSpan suppressedTimeSpan = TimeSpan.FromHours(settings.SuppressBadgeHours);

            // The window is created on the first failure for a card and kept between calls.
            AttemptWindow attempts = attemptWindows.GetOrAdd(card.Guid, key => new AttemptWindow());
            // WindowStart is moved to now on every failure, so the window measures the gap since
            // the previous failure, not since the first. With ResetCountHours 1, failures at
            // 10:00, 10:50 and 11:40 count 1, 2 and 3. A failure at 12:45 would start again at 1.
            if (attempts.WindowStart < DateTime.Now.Subtract(resetWindow))
            {
                attempts.AttemptCount = 0;
            }
            attempts.WindowStart = DateTime.Now;
            attempts.AttemptCount++;

            string log = string.Format(StringResources.GetString(42140), attempts.AttemptCount, user, card);
            // On reaching the maximum, the card gets a SuppressedUntil time. Its state changes
            // only if it is currently active. The card is saved, and the count restarts at 0 for
            // the next window.
            if (attempts.AttemptCount >= maxAttempts)
            {
                log = string.Concat(log, StringResources.GetString(42239));
                card.SuppressedUntil = DateTime.Now.Add(suppressedTimeSpan);
                card.MarkModified();
                if (CredentialBase.ActiveCredentialStates.Contains(card.State))
                {
                    card.State = SuppressedState;
                }
                session.Update(card);
                attempts.AttemptCount = 0;
            }

            Logger.Log(DetailLevel, log);
        }

        private void HandleAurmRequest(PayloadMessage<WELLEVIO_AURM_REQUEST_CMD_T> request)
        {
            // A user id of 0 sends the request down the local card-check path instead of the
            // challenge path.
            long userId = FindUserId(request.Payload.m_user);
            if (userId == 0L)
            {
                HandleUnknownUser(request);
                return;
            }
            ForwardChallenge(request, userId);
        }

        private long FindUserId(USERID_T userIdentifier)
        {
            // The identifier is wrapped in an entity to obtain an EntityKey. An item number of 0
            // is treated as no user; otherwise the id is looked up for this controller.
            ENTITY_T entity = default(ENTITY_T);
            entity.SetUser(userIdentifier);
            var reference = new EntityKey(entity);
            if (reference.ItemNumber == 0)
            {
                return 0L;
            }
            return EntityLookup.FindId(typeof(User), reference.ItemNumber, Connection.Controller);
        }

        private void ForwardChallenge(PayloadMessage<WELLEVIO_AURM_REQUEST_CMD_T> request, long userId)
        {
            try
            {
                // The identifier fills the upper 32 bits and the queue index the low bits. For
                // example, identifier 5 and queue index 3 give 0x500000003.
                // HandleChallengeResponse unpacks this value when the operator answers.
                long messageId = (long)request.Payload.m_identifier << 32 | request.Payload.m_queue_index;
                int doorNumber = DoorNumbers.FromDoor(request.Payload.m_door);

                // Arguments for the log line. The controller part of the user id is shown with a
                // suffix only when it is non-zero; otherwise an empty string is used.
                object[] args = new object[7];
                args[0] = doorNumber;
                if (SystemIds.ControllerPart(userId) != 0)
                {
                    ushort controllerPart = SystemIds.ControllerPart(userId);
                    args[1] = string.Concat(controllerPart.ToString(), StringResources.GetString(1597));
                }
                else
                {
                    args[1] = "";
                }
                args[2] = SystemIds.RecordPart(userId);
                args[3] = Connection.Controller.ID;
                args[4] = messageId;
                args[5] = request.Payload.m_card_info.m_flags.IsUserOffline() ? StringResources.GetString(42522) : "";
                args[6] = request.Payload.m_card_info.m_flags.IsAccessCheck() ? StringResources.GetString(42547) : "";
                Logger.Log(DetailLevel, string.Format(StringResources.GetString(42280), args));

                // The door id is composed from the controller ID cast to ushort, the door entity
                // type and the door number taken from the request.
                long doorId = SystemIds.Compose((ushort)Connection.Controller.ID, DoorEntityType, (uint)doorNumber);
                ChallengeDefinition.DoorDirection direction = ChallengeDirections.FromEmode(request.Payload.m_emode);
                ControllerCoordinator.Instance.ChallengeResponseManager.RequestChallenge(Connection.Controller, messageId, userId, doorId, direction);
            }
            catch (Exception ex)
            {
                // A failure is logged with the user id and controller name and is not rethrown. No
                // challenge is requested in that case.
                Logger.Log(ErrorLevel, ex, StringResources.GetString(42570), userId, Connection.Controller.Name);
            }
        }

        private void HandleUnknownUser(PayloadMessage<WELLEVIO_AURM_REQUEST_CMD_T> request)
        {
            string cardDescription = null;
            try
            {
                // Without the local card-check feature, a controller event is raised and the
                // method returns without sending any reply.
                if (!ControllerCoordinator.Instance.LicenseManager.HasFeature(LocalCardCheckFeature))
                {
                    ControllerCoordinator coordinator = ControllerCoordinator.Instance;
                    DateTimeOffset now = DateTimeOffset.Now;
                    ControllerConnection3 connection = Connection;
                    Controller controller = connection == null ? null : connection.Controller;
                    coordinator.GenerateControllerEvent(UnknownUserTransition, UnknownUserLevel, now, controller, StringResources.GetString(42726));
                    return;
                }

                using (AutoLog autoLog = new AutoLog(TraceLevel, StringResources.GetString(42825), Connection.Controller.Name, request.Source, request.Payload.m_door))
                {
                    autoLog.IgnoreIfShorterThanMS(2500L);
                    using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
                    {
                        // FindCard also fills cardDescription, which the log messages below and
                        // the error handler use.
                        Card card = FindCard(session, request.Payload.m_card_info.m_flags.GetCardType(), request.Payload.m_card_info.m_card, out cardDescription);
                        if (card == null)
                        {
                            // Three outcomes: no matching card gives UnknownCard; no user, a
                            // disabled user or an inactive state gives InvalidCredential;
                            // otherwise AccessGranted with the user's data.
                            SendAccessReply(UnknownCard, session, request, null);
                            autoLog.SetMessage(StringResources.GetString(42876), cardDescription);
                            return;
                        }

                        if (card.User == null || card.User.Disabled || !CredentialBase.ActiveCredentialStates.Contains(card.State))
                        {
                            SendAccessReply(InvalidCredential, session, request, null);
                            autoLog.SetMessage(StringResources.GetString(42917),
                                card.User == null ? StringResources.GetString(43032) : card.User.Name,
                                card.State.ToString(),
                                cardDescription);
                            return;
                        }

                        SendAccessReply(AccessGranted, session, request, card.User);
                        autoLog.SetMessage(StringResources.GetString(43041), card.User.Name, cardDescription);
                    }
                }
            }
            catch (Exception ex)
            {
                // cardDescription is still null if the exception came before FindCard, so a
                // fallback text is logged.
                Logger.Log(ErrorLevel, ex, StringResources.GetString(43102), Connection.Controller.Name, cardDescription ?? StringResources.GetString(34751));
            }
        }

        private void SendAccessReply(UACCESS_RESULT_T result, ISession session, PayloadMessage<WELLEVIO_AURM_REQUEST_CMD_T> request, User user = null)
        {
            // The reply echoes the request's identifier and queue index, which tie it back to the
            // controller's pending request.
            var reply = new WELLEVIO_AURM_REPLY_CMD_T()
            {
                m_access_result = result,
                m_identifier = request.Payload.m_identifier,
                m_queue_index = request.Payload.m_queue_index,
                m_aurm_reply_version = 1,
            };
            // User details, the user record and the write command are included only when a user is
            // passed, which happens on a grant.
            if (user != null)
            {
                reply.m_user = ActionRules.ToPlatformIdentifier<USERID_T, User>(user);
                // The built record command is serialized and its bytes are read back from offset 0
                // as the reply's fixed-data structure.
                reply.m_write_data = CommonCodebase.FromBytes<WELLEVIO_NORLE_FDATA_T>(BuildUserRecord(session, user).ToBytes(), 0);
                reply.m_write_command = UserWriteCommand;
                var location = user.LastSeen.Entity as Location;
                if (location != null)
                {
                    reply.m_v1_user_location = ActionRules.ToPlatformIdentifier<LOCATION_T, Location>(location).m_number;
                }
            }

            var envelope = new PayloadMessage<WELLEVIO_AURM_REPLY_CMD_T>(AurmReplyCommand, reply);
            envelope.Channel = ChannelType;
            SendMessage(envelope, null);
        }

        private ChannelDataCommand BuildUserRecord(ISession session, User user)
        {
            var builder = new ControllerRecordBuilder(session, (ControllerStateWriter)null);
            builder.Add(user, new Controller[] { Connection.Controller });
            // Only the first record built for the user on this controller is sent. First throws if
            // the builder returns no records.
            ControllerRecord record = builder.GetRecords().First();

            var command = new ChannelDataCommand(ChannelType, Connection.Identity);
            // One uncompressed entry carries the record's address, size and data.
            command.IsCompressed = false;
            var entry = new ChannelDataCommand.Entry() { Address = record.Address };
            entry.Size = record.Size;
            entry.Data = record.Data;
            command.Entries.Add(entry);
            return command;
        }

        /// <summary>
        /// Finds the card matching the reported card data, preferring cards with a user
        /// and an active credential state.
        /// </summary>
        private Card FindCard(ISession session, CTYPE_TABLE_T cardType, CARD_DATA_T cardData, out string cardDescription)
        {
            List<Card> cards;
            CardTypes decodedType = (CardTypes)0;
            EnumHelpers.SafelyConvert<CardTypes>(cardType, ref decodedType);
            bool isStandardCardType = EnumHelpers.IsStandardType(decodedType);
            // Standard card types are looked up by site number, card number and issue level for
            // this controller. Other types are matched on raw key bytes.
            if (isStandardCardType)
            {
                cardDescription = string.Format(StringResources.GetString(43244), cardData.m_site.m_num_bits, cardData.m_site.m_card_num, cardData.m_site.m_site_num, cardData.m_site.m_issue);
                cards = ControllerRecordBuilder.FindCards(session, (long)cardData.m_site.m_site_num, (long)cardData.m_site.m_card_num, (short)cardData.m_site.m_issue, Connection.Controller.ID);
            }
            else
            {
                cardDescription = string.Format(StringResources.GetString(43361), cardData.m_raw.m_num_bits, BitConverter.ToString(cardData.m_raw.GetData(0, 11)));
                // Two key forms are tried: the raw bit count followed by the data bytes, or a zero
                // byte followed by the same bytes. This is the same pair HandlePinMismatch
                // compares.
                byte[] siteKey = new byte[] { cardData.m_raw.m_num_bits }.Concat(cardData.m_raw.GetData(0, 11)).ToArray();
                byte[] rawKey = new byte[1].Concat(cardData.m_raw.GetData(0, 11)).ToArray();

                // The key match runs in the query. The list is then materialized, cards of
                // standard format types are dropped in memory, and cards excluded for this
                // controller are removed.
                cards = session.CreateLinqQuery<Card>()
                    .Where(c => c.CardType != null && (c.CardData == siteKey || c.CardData == rawKey))
                    .ToList()
                    .Where(c => !EnumHelpers.IsStandardType(c.CardType.Format.Type))
                    .ToList();
                cards.RemoveAll(IsExcludedFromController);
            }

            // Cards with a user sort before cards without one, and active cards before inactive
            // ones. For example, A (no user, active), B (user, inactive) and C (user, active) sort
            // as C, B, A, so C is returned.
            return cards
                .OrderBy(c => c.User == null ? 1 : 0)
                .ThenBy(c => !CredentialBase.ActiveCredentialStates.Contains(c.State) ? 1 : 0)
                .FirstOrDefault();
        }

        private void HandleConnectionChange(LoadBalancerStatusMessage change)
        {
            // The status is logged, then raised to the connection's message subscribers.
            Log.WriteNamed(DetailLevel, StringResources.GetString(4295), change.Description);
            Connection.RaiseMessageReceived(change);
        }

        private bool IsExcludedFromController(Card card)
        {
            // Used as the RemoveAll predicate in FindCard for the raw-key matches.
            return card.IsExcludedFor(Connection.Controller.ID);
        }

        /// <summary>
        /// Per-card failure state: the time of the most recent counted failure and the number of
        /// failures since the count last restarted.
        /// </summary>
        private sealed class AttemptWindow
        {
            public DateTime WindowStart;
            public int AttemptCount;
        }
    }
}
