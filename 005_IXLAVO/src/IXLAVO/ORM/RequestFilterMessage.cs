/*
 * Serializable request message that can send back a reply linked to itself.
 */
using System;
using System.Xml.Serialization;

namespace IXLAVO.ORM
{
	[Serializable]
	public class RequestFilterMessage : Message
	{
		[XmlIgnore]
		private object m_sender;

		public RequestFilterMessage() : base() { }

		[XmlIgnore]
		public object RequestSender
		{
			get { return m_sender; }
			set { m_sender = value; }
		}

		public void AnswerRequest(Message replyMessage)
		{
			if(MessagingServices != null)
			{
				// Setting RequestID to this ID lets the requester match the reply.
				replyMessage.RequestID = this.ID;
				this.MessagingServices.AnswerRequest(this, replyMessage);
			}
		}
	}
}
