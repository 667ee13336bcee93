/*
 * Keeps a table of open messages keyed by a ushort id, so that any message still unanswered can be
 * replied to with a status. SetMessage records a message and GetMessage takes it back out, both
 * under the SyncObject lock. ProcessMessages replies once to every message still in the table and
 * then empties it. A ResetPanelAction whose entity type is 257 gets a Failed/Unsupported reply,
 * and every other message gets a TimedOut reply.
 */
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using IXLAVO.Logging;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    /// <summary>
    /// Tracks open messages so that those left unanswered can be replied to.
    /// </summary>
    internal sealed class MessageStore
    {
        /// <summary>
        /// Create
        /// </summary>
        public MessageStore(int openCount)
        {
            // Passed unchanged into every status reply that ProcessMessages builds.
            this.openCount = openCount;
            this.SyncObject = new object();
        }

        public object SyncObject { get; private set; }

        int openCount;
        Dictionary<ushort, Message> openMessageIds = new Dictionary<ushort, Message>();

        /// <summary>
        /// Track a new message
        /// </summary>
        public void SetMessage(ushort messageId, Message message)
        {
            lock (SyncObject)
            {
                // The indexer overwrites an entry with the same id instead of throwing, so the
                // later message replaces the earlier one.
                openMessageIds[messageId] = message;
            }
        }

        /// <summary>
        /// Removes a tracked message and returns it.
        /// </summary>
        public Message GetMessage(ushort messageId)
        {
            lock (SyncObject)
            {
                Message timedOutMessage;
                // For an unknown id, TryGetValue leaves the variable null and nothing is removed.
                // A known id is removed, so a second call with the same id returns null.
                if (openMessageIds.TryGetValue(messageId, out timedOutMessage))
                {
                    openMessageIds.Remove(messageId);
                }

                return timedOutMessage;
            }

        }

        internal void ProcessMessages()
        {
            var keyValuePairs = openMessageIds;
            foreach (var keyValuePair in keyValuePairs)
            {
                var messageId = keyValuePair.Key;
                var message = keyValuePair.Value;
                var guid = ControllerChannel2.GetActionMessageId(message);

                var invokeActionMessage = message as InvokeActionMessage;
                // A message that is not an InvokeActionMessage yields a null action, fails the
                // pattern below and gets the timed-out reply.
                var action = invokeActionMessage?.Action;
                if (action is ResetPanelAction resetPanelAction)
                {
                    if ((resetPanelAction.Entity != null)
                        && ((int) resetPanelAction.Entity.Type == 257))
                    {
                        message.Reply(new InvokeActionStatusMessage(guid, openCount, AsyncOperationState.Failed, InvokeActionStatusMessage.ActionErrors.Unsupported, "Response not received in time"));
                        // Skips the generic reply, so each message is answered exactly once.
                        continue;
                    }
                }
                message.Reply(new InvokeActionStatusMessage(guid, openCount, AsyncOperationState.TimedOut, InvokeActionStatusMessage.ActionErrors.Timedout, "Response not received in time"));
            }

            // Clean out the 'open' list
            openMessageIds.Clear();
        }
    }
}
