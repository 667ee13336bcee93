namespace App.Instances
{
	/// <summary>
	/// The older log level names; LoggingOracle casts them to IXLAVO.Logging.LogLevel by number,
	/// so each keeps that enum's value.
	/// </summary>
	public enum LegacyLogLevel
	{
		Fatal = 1,
		Error = 2,
		Warning = 3,
		Message = 4,
		Trace = 5,
		Debug = 6
	}
}
