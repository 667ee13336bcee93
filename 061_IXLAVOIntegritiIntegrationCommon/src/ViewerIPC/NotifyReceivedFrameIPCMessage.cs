/*
 * Reports a received frame, storing its time as a tick count.
 */
using IXLAVO.ORM;
using System;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class NotifyReceivedFrameIPCMessage : NotificationIPCMessage
	{
        public long FrameTimeSerialized;

        /// <summary>
        /// Excluded from XML so only the tick field is written; reading it back yields a DateTime
        /// whose Kind is Unspecified.
        /// </summary>
        [XmlIgnore]
		public DateTime FrameTime
		{
			set{FrameTimeSerialized = value.Ticks;}
			get{return new DateTime(FrameTimeSerialized);}
		}

		public NotifyReceivedFrameIPCMessage()
		{
		}

        public override RequestType Type => RequestType.NotifyFrameReceive;
	}
}
