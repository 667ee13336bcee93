namespace Ixdalin.Vms.SDK.Internal
{
	/// <summary>
	/// Interface for sender used to serialize data to ServeSystem.
	/// </summary>
	internal interface ISystemTimeInfoSerializer
	{
		/// <summary>
		/// Gets the utc offset of the server timezone as a String in format +HH:MM / -HH:MM.
		/// </summary>
		string ServerTimeZoneInfo { get; }

		/// <summary>
		/// Gets the utc offset of the local timezone as a String in format +HH:MM / -HH:MM.
		/// </summary>
		string ClientTimeZoneInfo { get; }
	}
}
