namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Stored as a byte. Fault is 255, the highest byte value, kept apart from the running states 0
	/// to 5.
	/// </summary>
	public enum CommunicationMessageStatus : byte
	{
		New = 0,
		Processing = 1,
		Sent = 2,
		Delivered = 3,
		Failed = 4,
		Received = 5,
		Fault = 255,
		// Names the server's message services use for the same states.
		Sending = Processing, Unacknowledged = Sent, SentUnReceipted = Sent, Completed = Sent, Error = Fault,
	};
}
