/*
 * Sends queued communication messages as SMS through the shared MessageMediaClient instance and
 * turns its asynchronous completion events into message status changes and recorded transitions.
 * Start hooks this service's handlers onto the shared client and gives it an account built from
 * the settings, and Dispose unhooks those handlers. IsStartAllowed then checks the connection and
 * that account before any sending is allowed. ProcessMessage drains the inherited messageQueue in
 * batches of up to 100 and marks each message as Sending as it is taken. The send-completed
 * handler later marks every message in the reported batch as Unacknowledged or Failed.
 */
namespace Singletons
{
	using MessageMedia;
	using MessageMedia.Common;
	using MessageMedia.Events;
	using MessageMedia.SMS;
	using IXLAVO.Integriti.Common;
	using IXLAVO.Integriti.Common.Communication;
	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.Integriti.DbObjects.Communication;
	using static IXLAVO.Integriti.DbObjects.ReviewBase;
	using static IXLAVO.Util.Extensions;

	public sealed class MessageMediaSmsService : ThreadedMessageService
	{
		/// <summary>
		/// One account object is kept per service: Start fills in its credentials and installs it
		/// on the shared client, and IsStartAllowed verifies this same object.
		/// </summary>
		private Account account = new MessageMedia.Account();
		/// <summary>
		/// The as cast yields null for settings of any other type, so Start, which reads UserName
		/// through this property, needs MessageMedia text message settings.
		/// </summary>
		public IXLAVO.Integriti.Common.Communication.MessageMediaTextMessageServiceSettings Settings =>
			settings as IXLAVO.Integriti.Common.Communication.MessageMediaTextMessageServiceSettings;


		public override void Start(CommunicationServiceSettings newSettings, DatabaseManager database)
		{
			base.Start(newSettings, database);

			// These handlers attach to the shared client instance on Start and are detached in
			// Dispose, so a stopped service no longer handles the completions of the next one.
			MessageMediaClient.Instance.SendMessagesCompleted += new
				MessageMedia.Events.SendMessagesCompleteEventHandler(sendSMSMessage_SendMessagesCompleted);
			MessageMediaClient.Instance.CheckCreditCompleted += new
				MessageMedia.Events.CheckCreditCompleteEventHandler(checkCredit_CheckCreditCompleted);
			MessageMediaClient.Instance.ErrorThrown += new
				MessageMedia.Events.ErrorThrownEventHandler(account_ErrorThrown);

			account.UserName = Settings.UserName;
			account.Password = Settings.Password;
			MessageMediaClient.Instance.Account = account;
		}

		public override void Dispose()
		{
			// Removal works with freshly created delegates because delegates with the same target
			// and method compare equal.
			MessageMediaClient.Instance.SendMessagesCompleted -= new
				MessageMedia.Events.SendMessagesCompleteEventHandler(sendSMSMessage_SendMessagesCompleted);
			MessageMediaClient.Instance.CheckCreditCompleted -= new
				MessageMedia.Events.CheckCreditCompleteEventHandler(checkCredit_CheckCreditCompleted);
			MessageMediaClient.Instance.ErrorThrown -= new
				MessageMedia.Events.ErrorThrownEventHandler(account_ErrorThrown);
			base.Dispose();
		}

		public override CommonMessageServiceSettings GetSettings() => Settings.CommonMessageSettings;

		protected override bool IsStartAllowed()
		{
			// The connection is checked before the account, so a failed connection is reported
			// without trying verification; either failure raises Faulted with its reason text and
			// refuses the start.
			if (!MessageMediaClient.Instance.Connect())
			{
				RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Faulted
					, Strings.ConnectionFailedWithReasons), true);
				
				return false;
			}
			
			if (!MessageMediaClient.Instance.VerifyAccount(account))
			{
				RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Faulted
					, Strings.AccountVerificationFailedWithReasons), true);
                
				return false;

			}
			return true;
		}

		void sendSMSMessage(IXLAVO.Integriti.DbObjects.CommunicationMessage msg)
		{
			var number = msg.Destination;
			var body = msg.Content;
			var newMessage = new SMSMessage(number, body);
			MessageMediaClient.Instance.SendMessages(newMessage);
			MessageMediaClient.Instance.GetMessageReports();
		}

		SMSMessage populateInternetMessage()
		{
			IXLAVO.Integriti.DbObjects.CommunicationMessage msg;
			// The queue is shared with code that fills it, so the dequeue happens under its lock;
			// the Sending status is raised only after the lock is released.
			lock (messageQueue)
				msg = messageQueue.Dequeue();
			OnStatusChanged(new MessageStatusEventArgs(msg.ID, CommunicationMessageStatus.Sending, ResourceStrings.FromMilliseconds(132140)));
			return new SMSMessage(msg.Destination, msg.Content, 0, (int)msg.ID);
		}

		protected override void ProcessMessage()
		{
			MessageQueue messagesQueue = new MessageQueue();
			int maxMessages = 100;
			// Each pass takes one message and only then checks the queue, so a batch holds between
			// 1 and 100 messages and at least one message must be queued when the loop starts.
			for (int i = 1; i <= maxMessages; i++)
			{
				var msg = populateInternetMessage();
				messagesQueue.AddMessage(msg);
				if (messageQueue.Count == 0)
				{
					break;
				}
			}

			// The whole batch goes out in one call and no result is read here; per-message
			// outcomes are handled in sendSMSMessage_SendMessagesCompleted.
			MessageMediaClient.Instance.SendMessages(messagesQueue);

		}

		private void sendSMSMessage_SendMessagesCompleted(object sender, SendMessagesCompleteEventArgs e)
		{
			// Success or failure applies to the whole reported batch, so every message gets the
			// same status: Unacknowledged with a fixed resource text on success, or Failed with
			// the detailed failure reason otherwise.
			if (e.Succeeded)
			{
				foreach (var msg in e.Messages)
				{
					OnStatusChanged(new MessageStatusEventArgs(msg.MessageID, CommunicationMessageStatus.Unacknowledged, ResourceStrings.FromMilliseconds(132161)));

					RecordTransition(string.Format(@"Communication Sent and Acknowledged. [{0}]"
						, new object[] {msg.ListId}), Transitions.Transmission_Sender_9, Levels.Critical);

                    // A report request is issued once per acknowledged message, so a batch of 100
                    // triggers 100 requests.
                    MessageMediaClient.Instance.GetMessageReports();
				}
			}
			else
			{
				foreach (var msg in e.Messages)
				{
					OnStatusChanged(new MessageStatusEventArgs(msg.MessageID,
						CommunicationMessageStatus.Failed, e.FailureReason.ToDetailedString()));
					RecordTransition(string.Format(@"Message on list [{0}] failed to send because [{1}]"
						, new object[] {msg.ListId, e.FailureReason.ToDetailedString()}), Transitions.Transmission_Sender_9, Levels.Critical);
				}
			}
		}

		void checkCredit_CheckCreditCompleted(object sender, CheckCreditCompleteEventArgs e)
		{
			// Failed credit checks are ignored; on success the balance is fetched again from the
			// client rather than taken from the event arguments.
			if (e.Succeeded)
			{
				RecordTransition(string.Format(@"SMS credit balance is [{0}]"
					, new object[] {MessageMediaClient.Instance.GetAccountBalance().Balance}), Transitions.Transmission_Sender_9, Levels.Critical);
			}
		}

		private void account_ErrorThrown(object sender, ErrorThrownEventArgs e)
		{
			return;
		}
	}
}
