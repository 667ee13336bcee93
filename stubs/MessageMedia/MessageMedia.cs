// Stand-in for the MessageMedia SMS gateway SDK (a vendor cloud service). There is no gateway here:
// Connect reports failure, and every send completes as failed with the reason. Only the members that
// Security calls.
using System;
using System.Collections.Generic;
using MessageMedia.Common;
using MessageMedia.Events;
using MessageMedia.SMS;

namespace MessageMedia
{
    public class Account
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class MessageMediaClient
    {
        private static readonly Exception NoGateway = new InvalidOperationException("No MessageMedia SMS gateway is available in this build.");
        private int _nextListId;

        public static MessageMediaClient Instance { get; } = new MessageMediaClient();

        public Account Account { get; set; }

        public event SendMessagesCompleteEventHandler SendMessagesCompleted;
        public event CheckCreditCompleteEventHandler CheckCreditCompleted;
        public event ErrorThrownEventHandler ErrorThrown;

        public bool Connect()
        {
            ErrorThrown?.Invoke(this, new ErrorThrownEventArgs(NoGateway));
            return false;
        }

        public bool VerifyAccount(Account account)
        {
            return false;
        }

        public int SendMessages(SMSMessage message)
        {
            var queue = new MessageQueue();
            queue.AddMessage(message);
            return SendMessages(queue);
        }

        /// <summary>Gives the batch a list id and reports it as failed: there is no gateway to take it.</summary>
        public int SendMessages(MessageQueue messages)
        {
            int listId = ++_nextListId;
            foreach (var message in messages.Messages) message.ListId = listId;
            SendMessagesCompleted?.Invoke(this, new SendMessagesCompleteEventArgs(false, messages.Messages, NoGateway));
            return listId;
        }

        public void GetMessageReports()
        {
        }

        public AccountBalance GetAccountBalance()
        {
            CheckCreditCompleted?.Invoke(this, new CheckCreditCompleteEventArgs(false));
            return new AccountBalance();
        }
    }
}

namespace MessageMedia.Common
{
    public class AccountBalance
    {
        public decimal Balance { get; set; }
    }
}

namespace MessageMedia.SMS
{
    public class SMSMessage
    {
        public SMSMessage(string destinationNumber, string content, int validityPeriod = 0, int messageId = 0)
        {
            DestinationNumber = destinationNumber;
            Content = content;
            ValidityPeriod = validityPeriod;
            MessageID = messageId;
        }

        public string DestinationNumber { get; }
        public string Content { get; }
        public int ValidityPeriod { get; }
        public int MessageID { get; }
        public int ListId { get; set; }
    }

    public class MessageQueue
    {
        private readonly List<SMSMessage> _messages = new List<SMSMessage>();
        public IReadOnlyList<SMSMessage> Messages => _messages;
        public void AddMessage(SMSMessage message) => _messages.Add(message ?? throw new ArgumentNullException(nameof(message)));
    }
}

namespace MessageMedia.Events
{
    public delegate void SendMessagesCompleteEventHandler(object sender, SendMessagesCompleteEventArgs e);
    public delegate void CheckCreditCompleteEventHandler(object sender, CheckCreditCompleteEventArgs e);
    public delegate void ErrorThrownEventHandler(object sender, ErrorThrownEventArgs e);

    public class SendMessagesCompleteEventArgs : EventArgs
    {
        public SendMessagesCompleteEventArgs(bool succeeded, IEnumerable<SMSMessage> messages, Exception failureReason)
        {
            Succeeded = succeeded;
            Messages = messages;
            FailureReason = failureReason;
        }

        public bool Succeeded { get; }
        public IEnumerable<SMSMessage> Messages { get; }
        public Exception FailureReason { get; }
    }

    public class CheckCreditCompleteEventArgs : EventArgs
    {
        public CheckCreditCompleteEventArgs(bool succeeded) { Succeeded = succeeded; }
        public bool Succeeded { get; }
    }

    public class ErrorThrownEventArgs : EventArgs
    {
        public ErrorThrownEventArgs(Exception error) { Error = error; }
        public Exception Error { get; }
    }
}
