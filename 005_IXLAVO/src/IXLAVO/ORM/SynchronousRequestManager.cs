/*
 * Turns broadcast messaging into request-and-reply calls. Each request is registered under its ID
 * and broadcast, and the caller then waits on it until a reply arrives or the timeout passes.
 * Incoming messages whose RequestID matches a registered request are queued onto that request, and
 * its waiting caller reads them through WaitForMessage. The table of pending requests is shared by
 * callers and the event handler, and it is touched only under signalingObject. Dispose sets the
 * table to null, and any later request then throws ObjectDisposedException.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.ORM
{
	public class SynchronousRequestManager : IDisposable
	{
		private IMessagingServices m_MessagingServices;
		private object signalingObject = new object();
		/// <summary>
		/// All access goes through signalingObject.
		/// </summary>
		private volatile Dictionary<Guid, Message> messageDictionary = new Dictionary<Guid, Message>();

		public SynchronousRequestManager(IMessagingServices messagingServices)
		{
			m_MessagingServices = messagingServices;
			m_MessagingServices.MessageReceived += new EventHandler<MessageReceivedEventArgs>(MessageReceived);
		}

		public Message Transact(Message msg, int millisecondsTimeout)
		{
			return this.SendWaitForCondition<Message>(msg, millisecondsTimeout, (p) =>  true );
		}

		public REPLY_MESSAGE_TYPE Transact<REPLY_MESSAGE_TYPE>(Message msg, int millisecondsTimeout)
			where REPLY_MESSAGE_TYPE : Message
		{
			return this.SendWaitForCondition<REPLY_MESSAGE_TYPE>(msg, millisecondsTimeout, (p) => true );
		}

		public REPLY_MESSAGE_TYPE SendWaitForCondition<REPLY_MESSAGE_TYPE>(Message msg, int millisecondsTimeout, Predicate<REPLY_MESSAGE_TYPE> matchingFunction)
			where REPLY_MESSAGE_TYPE : Message
		{
			try
			{
				// Registering before broadcasting means a reply that arrives quickly is still
				// found. The finally block removes the request even after a timeout or an error.
				RegisterRequest(msg);
				m_MessagingServices.BroadcastMessage(msg);
				
				return msg.WaitForMessage<REPLY_MESSAGE_TYPE>(millisecondsTimeout, matchingFunction);
			}
			finally
			{
				UnregisterRequest(msg);
			}
		}

		/// <summary>
		/// Receive all broadcasted messages. 
		/// If the message has a corresponding subscription registered put the new value onto the queue of that subscription.
		/// </summary>
		void MessageReceived(object sender, MessageReceivedEventArgs e)
		{
			Message messageRequest = null;
			bool found;
			lock(signalingObject)
			{
				// Replies to unknown or already removed requests, or replies that arrive after
				// Dispose, are dropped.
				found = messageDictionary != null && messageDictionary.TryGetValue(e.Message.RequestID, out messageRequest);
			}
			if(found)
			{
				messageRequest.EnqueueMessage(e.Message);
			}
		}

		public void Dispose()
		{
			m_MessagingServices.MessageReceived -= new EventHandler<MessageReceivedEventArgs>(MessageReceived);

			lock(signalingObject)
			{
				foreach(var msg in messageDictionary.Values)
				{
					// Each pending request gets a null message queued before the table is
					// discarded.
					msg.EnqueueMessage(null);
				}

				messageDictionary = null;
			}
		}

		internal void RegisterRequest(Message msg)
		{
			lock(signalingObject)
			{
				if(messageDictionary == null)
					throw new ObjectDisposedException(this.GetType().Name);

				// Add throws if a request with the same ID is already pending.
				messageDictionary.Add(msg.ID, msg);
			}
		}
		internal void UnregisterRequest(Message msg)
		{
			lock(signalingObject)
			{
				if(messageDictionary != null)
				{
					messageDictionary.Remove(msg.ID);
				}
			}
		}
	}
}
